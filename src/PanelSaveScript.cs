/*
 * Opens a save panel when the Player-tagged object is within rangeSave of this object and x is
 * held, setting TrialPlayerScript.ToEvent and OnSavePanel to 1. The save button raises
 * GameStatusTrialScript.SaveGame, which GameStatusTrialScript handles on its next physics step.
 */
using UnityEngine;
using JetBrains.Annotations;

public class PanelSaveScript : MonoBehaviour
{
    public GameObject PanelSave;
    private Transform player;
    public float playerPos;
    public float rangeSave = 2f;
    public static float playerPositionX;
    public float playerPositionXfloat;
    public static float playerPositionY;
    public float playerPositionYfloat;
    public static float OnStage;
    public float OnStagefloat;
    public static float OnSavePanel;
    public AudioSource audioSource;
    public AudioClip soundSave;
    public static float CanLoad;
    public float CanLoadfloat;

    private void Start()
    {
        OnSavePanel = 0;
        PanelSave.SetActive(false);
        // A Player-tagged object must exist when Start runs. Otherwise player stays null and the
        // distance check throws each step.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position, transform.position);

        // With the default rangeSave of 2, a player 1.5 units away can open the panel and one 2.5
        // units away cannot.
        if(playerPos <= rangeSave)
        {
            if(Input.GetKey("x"))
            {
                PanelSave.SetActive(true);
                TrialPlayerScript.ToEvent = 1;
                // While this is 1, PanelPauseScript ignores the space key.
                OnSavePanel = 1;
            }
        }
        
        CanLoadfloat = CanLoad;
    }

    public void SaveButton()
    {
        // Only this component's instance fields receive the position; the static playerPositionX
        // and playerPositionY are not written here.
        playerPositionXfloat = player.position.x;
        playerPositionYfloat = player.position.y;
        GameStatusTrialScript.SaveGame = 1;
        GameStatusTrialScript.MoveStages = 2;
        CanLoad = 1;
        audioSource.clip = soundSave;
        audioSource.Play();
    }
    public void ContinueButton()
    {
        PanelSave.SetActive(false);
        TrialPlayerScript.ToEvent = 0;
        OnSavePanel = 0;
    }
    public void ExitGameButton()
    {
        PanelSave.SetActive(false);
        TrialPlayerScript.ToEvent = 0;
        OnSavePanel = 0;
        Application.Quit();
    }

    void OnTriggerStay2D(Collider2D col)
    {   
        if(col.CompareTag("Player"))
        {
            if(Input.GetKey("x"))    
            {

            }
        }
    }

     private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // Shows the save range in the editor Scene view.
        Gizmos.DrawWireSphere(transform.position, rangeSave);
    }
}
