/*
 * Ends the demo when the Player-tagged object enters this trigger: it sets
 * TrialPlayerScript.ToEvent to 1, hides CanvasPrefab, shows the completion object and quits the
 * application 3 seconds later.
 */
using UnityEngine;

public class TrialDemoCompletedScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public GameObject TrialCompletedPrefab;
    public GameObject CanvasPrefab;

    // Start is called before the first frame update
    void Start()
    {
        TrialCompletedPrefab.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            DemoComplete();
        }
    }
    public void DemoComplete()
    {
        TrialPlayerScript.ToEvent = 1;
        CanvasPrefab.SetActive(false);
        TrialCompletedPrefab.SetActive(true);
        Invoke("ExitGame", 3);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
