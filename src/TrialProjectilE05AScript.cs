/*
 * Fires a projectile toward a point a little below where the player stood at spawn, after copying
 * its enemy's facing into a shared static flag. It is destroyed on touching the player or a fence,
 * or after 3 seconds.
 */
using UnityEngine;

public class TrialProjectilE05AScript : MonoBehaviour
{
    
    private Transform player;
    private Vector2 Objetive;
    public static bool faceLeft;
    public float speed = 3f;
    void Start()
    {
        LockSide();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // The target is fixed here, so the shot keeps flying to this point even if the player
        // moves. MoveTowards stops there without overshooting.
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
    private void LockSide(){
        if(TrialEnemy05AScript.faceLeft){
            faceLeft = true;
        }
        if(!TrialEnemy05AScript.faceLeft){
            faceLeft = false;
            speed = 3f;
        }
    }
}
