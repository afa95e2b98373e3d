/*
 * Runs an ammunition pickup box that sets TrialPlayerScript.BulletC and GameStatusTrialScript.keyC
 * to 1. When the player is within OnRange and holds x while the static Picked is 0, it plays the
 * animation and sound, then types out dialogue that holds TrialPlayerScript.ToEvent at 1 until
 * ClearText resets it. Unlike the key boxes, Start clears Picked, so the box can be opened again
 * each time the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class TrialMunitionnCBoxScript : MonoBehaviour
{
    public float OnRange = 1f;

    public BoxCollider2D ColaiderBox;
    public Animator animator;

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

    void Start()
    {
        zoneText.text = string.Empty;
        // Picked is static, so this reset also reopens every other box of this class that has
        // already started.
        Picked = 0;
    }

    void FixedUpdate()
    {
        playerPos = Vector2.Distance(transform.position, player.position);
        Pickedfloat = Picked;
        OnTextfloat = OnText;

        if (playerPos <= OnRange && Input.GetKey("x") && Picked == 0)
        {
            animator.SetBool("Picked", true);
            // The value 2, set before PickBulletC sets 1, stops a held x from picking up again on
            // the next tick.
            Picked = 2;
            PickBulletC();
        }

        if (Input.GetKeyDown("x") && OnText == 1)
        {
            // x only advances once the current line is fully typed.
            if (zoneText.text == lines[index])
            {
                NextText();
            }
        }

        if (index == lines.Length - 1 && zoneText.text == lines[index])
        {
            // Queued on every tick while the last line is complete, until ClearText empties the
            // text.
            Invoke("ClearText", 1);
        }

        if (Input.GetKeyDown("x") && index == lines.Length - 1 && zoneText.text == lines[index])
        {
            ClearText();
        }
    }

    public void PickBulletC()
    {
        TrialPlayerScript.BulletC = 1;
        GameStatusTrialScript.keyC = 1;

        audioSource.clip = soundOpen;
        audioSource.Play();

        Picked = 1;

        StartDialogue();
    }

    public void StartDialogue()
    {
        zoneText.text = string.Empty;
        // WriteText reads lines[0] at once, so lines must hold at least one entry.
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
        // One character per typingSpeed seconds; a 20-character line takes 1 second at 0.05.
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
