/*
 * Moves a projectile toward a point fixed at spawn near the player, after copying its enemy's
 * facing into a static flag that all these projectiles share. Touching the player or a fence
 * destroys it, and so do 3 seconds passing.
 */
using UnityEngine;

public class TrialProjectilE02BScript : MonoBehaviour
{
    
    private Transform player;
    private Vector2 Objetive;
    public static bool faceLeft;

    
    public float speed = 3f;

    
    void Start()
    {
        
        LockSide();

        player = GameObject.FindGameObjectWithTag("Player").transform;
        
        // The aim sits 3 × speed × Time.deltaTime below the player; with speed 3 and a 0.02 s
        // frame, that is 0.18 units below.
        Objetive = new Vector2(player.position.x, player.position.y - 3 * speed * Time.deltaTime);
        Destroy(gameObject,3);
    }
    private void FixedUpdate() {
        
        transform.position = Vector2.MoveTowards(transform.position, Objetive, speed * Time.deltaTime);
    }
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.CompareTag("Player")){
            Destroy(gameObject);
        }
        if(col.CompareTag("Fence")){
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// When the enemy faces right, speed is also reset to 3, which overrides any Inspector value.
    /// </summary>
    private void LockSide(){
        if(TrialEnemy02BScript.faceLeft){
            faceLeft = true;
        }
        if(!TrialEnemy02BScript.faceLeft){
            faceLeft = false;
            speed = 3f;
        }
    }


}
