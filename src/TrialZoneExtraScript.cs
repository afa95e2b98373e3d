/*
 * Plays the same typed dialogue as TrialZoneCScript, but with its own static Unlock and OnText. A
 * Player entering the trigger while Unlock is zero sets TrialPlayerScript.ToEvent to 1 and starts
 * typing lines[0]. NextText advances through the strings, and the final complete string triggers
 * ClearText, which resets ToEvent to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TrialZoneExtraScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public static float Unlock;
    public float Unlockfloat;
    public GameObject imageText;
    public Text zoneText;
    [TextArea(5, 10)]
    public string[] lines;
    public float typingSpeed = 0.05f;
    private int index;
    private static float OnText;

    void Start()
    {
        zoneText.text = string.Empty;
    }

    void FixedUpdate()
    {
        // This check repeats every physics step while the last string stays complete, so Invoke
        // can be called more than once before the text clears.
        if (index == lines.Length -1)
        {
            if (zoneText.text == lines[index])
            {
                Invoke("ClearText", 0.5f);
            }

        }
    }

    void OnTriggerEnter2D(Collider2D zoneCol)
    {
        if (zoneCol.CompareTag("Player"))
        {
            if (Unlock == 0)
            {
                TrialPlayerScript.ToEvent = 1;
                OnText = 1;
                StartDialogue ();
            }
        }
    }

    public void StartDialogue()
    {
        zoneText.text = string.Empty;
        index = 0;
        CancelInvoke("ClearText");
        StopAllCoroutines();
        StartCoroutine(WriteText());
    }

    public void NextText()
    {
        // On the last string this does nothing, so index never goes past lines.Length - 1.
        if (index < lines.Length - 1)
        {
            index++;
            zoneText.text = string.Empty;
            StopAllCoroutines();
            StartCoroutine(WriteText());
        }
    }

    public void ClearText()
    {
        zoneText.text = string.Empty;
        TrialPlayerScript.ToEvent = 0;
        OnText = 0;
    }

    IEnumerator WriteText()
    {
        foreach (char letter in lines[index].ToCharArray())
        {
            zoneText.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }
    }
}
