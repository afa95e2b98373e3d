/*
 * Shows typed text when the player walks into the trigger while the static Unlock is 0. It sets
 * TrialPlayerScript.ToEvent to 1, and ClearText sets it back to 0 after the last line. Each new
 * line stops running coroutines first, so only one WriteText writes to zoneText at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrialZoneBScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public static float Unlock;
    public float Unlockfloat;
    public GameObject imageText;
    public Text zoneText;
    [TextArea (5,10)]
    public string[] lines;
    private int index;
    public float typingSpeed = 0.05f;
    private static float OnText;
    
    void Start()
    {
        zoneText.text = string.Empty;
        
    }

    
    void FixedUpdate()
    {
        if(index == lines.Length - 1 && zoneText.text == lines[index]){
            Invoke("ClearText",0.5f);
        }
    }
    void OnTriggerEnter2D(Collider2D zoneCol){
        if(zoneCol.CompareTag("Player") && Unlock == 0){
            TrialPlayerScript.ToEvent = 1;
            OnText = 1;
            StartDialogue();
            
        }

    }
    public void StartDialogue (){
        zoneText.text = string.Empty;
        index = 0;
        CancelInvoke("ClearText");
        StopAllCoroutines();
        StartCoroutine(WriteText());
    }
    public void NextText(){
        if(index < lines.Length-1){
            index ++;
            zoneText.text = string.Empty;
            StopAllCoroutines ();
            StartCoroutine (WriteText());
        }

    }
    public void ClearText(){
        zoneText.text = string.Empty;
        TrialPlayerScript.ToEvent = 0;
        OnText = 0;

    }

    /// <summary>
    /// Appends one character per typingSpeed seconds; 20 characters at 0.05 s take about 1 second.
    /// </summary>
    IEnumerator WriteText(){
        foreach(char y in lines[index].ToCharArray()){
            zoneText.text +=y;
            yield return new WaitForSeconds(typingSpeed);
            
        }
        

    }
}
