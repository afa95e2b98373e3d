/*
 * Pauses the game on the space key by stopping time, showing a panel and setting
 * TrialPlayerScript.ToEvent to 1, and resumes, returns to the menu or quits through its buttons.
 * It also swaps two map texts on m and v, and it respects PanelSaveScript.OnSavePanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelPauseScript : MonoBehaviour
{
    public GameObject PanelPause;
    public static bool Paused;
    public AudioSource audioSource;
    public AudioClip soundPause;
    public GameObject ClosedMapText;
    public GameObject OpenMapText;

    public static float OnMap;

    

    // Start is called before the first frame update
    void Start()
    {
        // Resets time to normal speed when the scene starts, so a scene loaded after a pause does
        // not stay frozen.
        Time.timeScale = 1;
        PanelPause.SetActive(false);
        Paused = false;
        OnMap = 0;
        OpenMapText.SetActive(false);
        ClosedMapText.SetActive(true);
    }

    void FixedUpdate()
    {
        // Space is ignored while the save panel is open. Once paused, timeScale 0 stops
        // FixedUpdate from running, so only the panel buttons can resume.
        if (Input.GetKey("space")&& Paused == false && PanelSaveScript.OnSavePanel == 0)
        {
            Paused = true;
            PanelPause.SetActive(true);
            PausedGame();
        }
        if (Input.GetKey("m")&& OnMap == 0)
        {
            OnMap =1;
            OpenMapText.SetActive(true);
            ClosedMapText.SetActive(false);
        }
        if (Input.GetKey("v")&& OnMap == 1)
        {
            OnMap =0;
            OpenMapText.SetActive(false);
            ClosedMapText.SetActive(true);
        }
    }

    public void PausedGame()
    {
        TrialPlayerScript.ToEvent = 1;
        Time.timeScale = 0;
        audioSource.clip = soundPause;
        audioSource.Play();
    }
    public void ContinueButton()
    {
        Time.timeScale = 1;
        PanelPause.SetActive(false);
        TrialPlayerScript.ToEvent = 0;
        Paused = false;
        
    }
    public void ToMainMenu()
    {
        // Time must run again before the Invoke, because Invoke waits in scaled time and would
        // never fire at timeScale 0.
        Time.timeScale = 1;
        PanelPause.SetActive(false);
        TrialPlayerScript.ToEvent = 0;
        Paused = false;
        Invoke("LoadMainMenu",0.1f);   
        
    }
    public void ExitGameButton()
    {
        Time.timeScale = 1;
        TrialPlayerScript.ToEvent = 1;
        Paused = false;
        Application.Quit();
        
    }
    public void LoadMainMenu()
    {
        SceneManager.LoadScene(sceneName:"MainMenu");
    }
}
