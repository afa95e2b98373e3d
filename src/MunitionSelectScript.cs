/*
 * Moves a selector marker onto one of five box positions according to
 * TrialPlayerScript.SetMunition, checked every physics step.
 */
using UnityEngine;

public class MunitionSelectScript : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public float speed = 2;
    public Transform boxA;
    public Transform boxB;
    public Transform boxC;
    public Transform boxD;
    public Transform boxE;
    
    public GameObject boxSelect;
    /// <summary>
    /// Local copy of the selected slot, 0 to 4, kept in step with TrialPlayerScript.SetMunition by
    /// SelectWayPoints.
    /// </summary>
    public int SetMunition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
    
        // Wraps a value above 4, for example 5 set in the Inspector, back to 0 before the
        // selection is read.
        if(SetMunition > 4)
        {
            SetMunition = 0;
        }
        SelectWayPoints();
    }
 
    void SelectWayPoints()
    {
        // Values 0 to 4 map to boxes A to E. Any other value matches no branch, so the marker
        // stays where it was and the local copy is not updated.
        if (TrialPlayerScript.SetMunition == 0)
                {
                    SetMunition = 0;
                    transform.position = boxA.transform.position;
                }
        if (TrialPlayerScript.SetMunition == 1)
                {
                    SetMunition = 1;
                    transform.position = boxB.transform.position;
                }
        if (TrialPlayerScript.SetMunition == 2)
                {
                    SetMunition = 2;
                    transform.position = boxC.transform.position;
                }
        if (TrialPlayerScript.SetMunition == 3)
                {
                    SetMunition = 3;
                    transform.position = boxD.transform.position;
                }
        if (TrialPlayerScript.SetMunition == 4)
                {
                    SetMunition = 4;
                    transform.position = boxE.transform.position;
                }
    }
}
