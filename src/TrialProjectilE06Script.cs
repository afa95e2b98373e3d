/*
 * Flips a short-lived effect to match its enemy's facing: x scale 1 when facing left, -1
 * otherwise. The effect is destroyed after 0.5 seconds.
 */
using UnityEngine;

public class TrialProjectilE06Script : MonoBehaviour
{
    void Start()
    {
        LockSide();
        Destroy(gameObject,0.5f);
    }
    void Update()
    {
        
    }

    private void LockSide(){
        if(TrialEnemy06Script.faceLeft){
            transform.localScale = new Vector3 (1,1,1);
        }
        if(!TrialEnemy06Script.faceLeft){
            transform.localScale = new Vector3 (-1,1,1);
        }
    }

}
