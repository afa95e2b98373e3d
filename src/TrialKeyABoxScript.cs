/*
 * Runs a pickup box. When the player is within OnRange and holds x while the static Picked is 0,
 * it plays the open animation and sound, sets GameStatusTrialScript.keyA to 1 and starts a typed
 * dialogue. StartDialogue sets TrialPlayerScript.ToEvent to 1, which pauses enemies such as
 * TrialEnemy11BScript, and ClearText sets it back to 0. Pressing x after a line is fully typed
 * shows the next line, and the last line clears one second after it completes or at once on x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class TrialKeyABoxScript : MonoBehaviour
{
    public float OnRange = 1f;

    public BoxCollider2D ColaiderBox;
    public Animator animator;

    /// <summary>
    /// Static, so it is shared by every box of this class and is not reset by Start; 0 means the
    /// box is unopened.
    /// </summary>
    public static float Picked;
    public float Pickedfloat;

    public Transform player;
    public float playerPos;

    public GameObject imageText;
    public Text zoneText;

    [TextArea(5, 10)]
    public string[] lines;
    public float typingSpeed = 0.05f;
    int index;

    public static float OnText;
    public float OnTextfloat;

    public AudioSource audioSource;
    public AudioClip soundOpen;

    // Start is called before the first frame update
    void Start()
    {
        zoneText.text = string.Empty;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Static fields are not shown in the Inspector, so both statics are copied into instance
        // fields every tick.
        OnTextfloat = OnText;

        playerPos = Vector2.Distance(transform.position, player.position);

        Pickedfloat = Picked;

        if (playerPos <= OnRange && Input.GetKey("x") && Picked == 0)
        {
            animator.SetBool("Picked", true);
            // Set to 2 before PickKeyA sets it to 1, so the Picked == 0 test fails on the next
            // tick even while x is still held.
            Picked = 2;
            PickKeyA();
        }

        if (Input.GetKeyDown("x") && OnText == 1)
        {
            // Comparing with the full line means x only advances once typing has finished; a press
            // mid-line does nothing.
            if (zoneText.text == lines[index])
            {
                NextText();
            }
        }

        if (index == lines.Length - 1 && zoneText.text == lines[index])
        {
            // This Invoke is queued every tick while the finished last line is shown; ClearText
            // then empties the text, so the condition stops matching.
            Invoke("ClearText",1);
        }

        if (Input.GetKeyDown("x") && index == lines.Length - 1 && zoneText.text == lines[index])
        {
            ClearText();
        }
    }

    public void PickKeyA()
    {
        GameStatusTrialScript.keyA = 1;

        audioSource.clip = soundOpen;
        audioSource.Play();

        Picked = 1;

        StartDialogue();
    }

    public void StartDialogue()
    {
        zoneText.text = string.Empty;
        // lines must hold at least one entry, because WriteText reads lines[0].
        index = 0;

        StartCoroutine(WriteText());
        OnText = 1;
        TrialPlayerScript.ToEvent = 1;
    }

    public void NextText()
    {
        if (index < lines.Length - 1)
        {         
            index++;
            zoneText.text = string.Empty;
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
        // Adds one character every typingSpeed seconds, so a 20-character line takes 1 second at
        // 0.05.
        foreach (char c in lines[index].ToCharArray())
        {
            zoneText.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, OnRange);
    }
}
