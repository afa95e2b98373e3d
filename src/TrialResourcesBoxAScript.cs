/*
 * Gives the player one bundle of munitions when they stand within OnRange and hold x, then types a
 * dialogue line by line. FixedUpdate checks range and key, calls PickResources, which adds to the
 * player's static counters and starts the dialogue, and then handles advancing and closing. Picked
 * and OnText are static and shared by every instance of this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrialResourcesBoxAScript : MonoBehaviour
{
    public BoxCollider2D ColaiderBox;
    public Animator animator;
    public static float Picked;
    public float Pickedfloat;
    public Transform player;
    public float playerPos;
    public float OnRange = 1f;
    public GameObject imageText;
    public Text zoneText;
    [TextArea (5,10)]
    public string[] lines;
    private int index;
    public float typingSpeed = 0.05f;
    public static float OnText;
    public float OnTextfloat;
    public AudioSource audioSource;
    public AudioClip soundOpen;
    void Start()
    {
        zoneText.text = string.Empty;
        Picked = 0;
    }

    void FixedUpdate()
    {
        
        playerPos = Vector2.Distance(transform.position, player.position);
        // These public copies expose the static values in the Inspector.
        Pickedfloat = Picked;
        OnTextfloat = OnText;
        if(playerPos <= OnRange && Input.GetKey("x") && Picked == 0){
            animator.SetBool ("Picked",true);
            // Setting Picked to 2 before PickResources blocks a second pick on the next step;
            // PickResources finishes by setting it to 1.
            Picked = 2;
            PickResources();
        }
        // A press counts only once the current line is fully typed.
        if(Input.GetKeyDown ("x") && OnText == 1 && zoneText.text == lines[index]){
            NextText();
        }
       
        // While the last line stays fully shown, a ClearText call is scheduled 1.5 s ahead.
        if(index == lines.Length - 1 && zoneText.text == lines[index]){
            Invoke("ClearText",1.5f);
        }
         if(Input.GetKeyDown ("x") && index == lines.Length -1 && zoneText.text == lines[index]){
            // A press on the last line clears the text at once; NextText above does nothing at
            // that index.
            ClearText();
        }
    }

    public void PickResources(){
        // Adds 10, 3, 5 and 2 to the float counters and one to MunitionE, then sets boxArmor to 1.
        TrialPlayerScript.Munition += 10;
        TrialPlayerScript.MunitionB += 3f;
        TrialPlayerScript.MunitionC += 5f;
        TrialPlayerScript.MunitionD += 2f;
        TrialPlayerScript.MunitionE ++;
        TrialPlayerScript.boxArmor = 1;
        audioSource.clip = soundOpen;
        audioSource.Play();
        StartDialogue();
        Picked = 1;
    }
    public void StartDialogue (){
        zoneText.text = string.Empty;
        index = 0;
        StartCoroutine(WriteText());
        OnText = 1;
        TrialPlayerScript.ToEvent = 1;
        
    }
    public void NextText(){
        if(index < lines.Length-1){
            index ++;
            zoneText.text = string.Empty;
            StartCoroutine (WriteText());
        }

    }
    public void ClearText(){
        zoneText.text = string.Empty;
        TrialPlayerScript.ToEvent = 0;
        OnText = 0;

    }

    /// <summary>
    /// Types one character per typingSpeed seconds, so a 20-character line at 0.05 s takes about 1
    /// second.
    /// </summary>
    IEnumerator WriteText(){
        foreach(char y in lines[index].ToCharArray()){
            zoneText.text +=y;
            yield return new WaitForSeconds(typingSpeed);
            
        }
        

    }

     void OnDrawGizmos() {
         Gizmos.color = Color.green;
          Gizmos.DrawWireSphere(transform.position,OnRange);
     }

}
