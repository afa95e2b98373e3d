/*
 * Runs the trial level's opening sequence and keeps level-wide state in step with the key flags.
 * Start hides the UI and completion screen, sets TrialPlayerScript.ToEvent to 1 and starts
 * StartTrial. StartTrial steps through the intro, transition and title screens, then sets ToEvent
 * back to 0 and shows the canvas. Each fixed step after that copies the four key flags into the
 * static Unlock fields, tints the gates whose key is 1 and disables the matching zones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialSceneScript : MonoBehaviour
{
    //Control variables

    public static float UnlockA;
    public float UnlockAfloat;
    public static float UnlockB;
    public float UnlockBfloat;
    public static float UnlockC;
    public float UnlockCfloat;
    public static float UnlockD;
    public float UnlockDfloat;
    public static float OnStage;
    public float OnStagefloat;
    public static float EventStage;
    public float EventStagefloat;
    public SpriteRenderer GateAPrefab;
    public SpriteRenderer GateBPrefab;
    public SpriteRenderer GateCPrefab;
    public SpriteRenderer GateExtraPrefab;
    public GameObject Transition;
    public GameObject Intro;
    public GameObject TrialCompletedPrefab;
    public GameObject CanvasPrefab;
    public GameObject ZoneA;
    public GameObject ZoneB;
    public GameObject ZoneC;
    public GameObject ZoneD;
    public GameObject MenuTitleImage;

      void Start()
    {
            TrialCompletedPrefab.SetActive (false);
            MenuTitleImage.SetActive (false);
            CanvasPrefab.SetActive(false);
            TrialPlayerScript.ToEvent = 1;
            EventStage = 0;
            EventStagefloat = EventStage;
            // OnStage is set to 5 here, and this class only mirrors it afterwards. EventStage
            // starts at 0 and moves to 1 in FixedUpdate.
            OnStage = 5;
            OnStagefloat = OnStage;
            StartCoroutine(StartTrial());
      
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // These public copies let the static stage values be seen in the Inspector.
        EventStagefloat = EventStage;
        OnStagefloat = OnStage;

        // These copies must run before ZoneController below, which reads the Unlock fields rather
        // than the keys, so a key set during this step disables its zone in the same step.
        UnlockA = GameStatusTrialScript.keyA;
        UnlockB = GameStatusTrialScript.keyB;
        UnlockC = GameStatusTrialScript.keyC;
        UnlockD = GameStatusTrialScript.keyD;

        // While OnHG is 1, every fixed step sets EventStage and ToEvent to 1 again.
        if(TrialPlayerScript.OnHG == 1){
            EventStage = 1;
            TrialPlayerScript.ToEvent = 1;
        }

        ChangeColorGate();
        
        ZoneController();
        
    }
    /// <summary>
    /// The timeline is 3 s intro, 1 s transition, 3 s title and a 0.1 s pause, so ToEvent returns
    /// to 0 about 7.1 s after Start.
    /// </summary>
    IEnumerator StartTrial(){
        Intro.SetActive (true);
        Transition.SetActive (false);
        yield return new WaitForSeconds(3f);
        Intro.SetActive(false);
        Transition.SetActive(true);
        yield return new WaitForSeconds(1f);
        Intro.SetActive (false);
        MenuTitleImage.SetActive(true);
        yield return new WaitForSeconds(3f);
        MenuTitleImage.SetActive (false);
        Transition.SetActive (false);
        yield return new WaitForSeconds(0.1f);
        TrialPlayerScript.ToEvent = 0;
        CanvasPrefab.SetActive(true);
    }

    void ChangeColorGate(){
            //GateA
            if(GameStatusTrialScript.keyA == 1){
                // The tint is set only while a key is 1. Nothing in this method restores the
                // colour if the key goes back to 0.
                GateAPrefab.color = new Color(0,1,0.4f,1);
            }
            //GateB
            if(GameStatusTrialScript.keyB == 1){
                GateBPrefab.color = new Color(0,1,0.4f,1);
            }
             if(GameStatusTrialScript.keyC == 1){
                GateCPrefab.color = new Color(0,1,0.4f,1);
            }
            if(GameStatusTrialScript.keyD == 1){
                GateExtraPrefab.color = new Color(0,1,0.4f,1);
            }
            
    }

    /// <summary>
    /// Disabling a zone turns off that GameObject and its components, so its trigger no longer
    /// responds.
    /// </summary>
    void ZoneController(){
        if(UnlockA == 1){
            ZoneA.SetActive(false);
        }
        if(UnlockB == 1){
            ZoneB.SetActive(false);
        }
        if(UnlockC == 1){
            ZoneC.SetActive(false);
        }
          if(UnlockD == 1){
            ZoneD.SetActive(false);
        }
    }

}
