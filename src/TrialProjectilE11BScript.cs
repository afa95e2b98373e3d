/*
 * Sends a projectile at speed 5 toward the player's exact position at spawn, after copying its
 * enemy's facing into a shared static flag. It is destroyed on touching the player or a fence, or
 * after 3.5 seconds.
 */
using UnityEngine;

public class TrialProjectilE11BScript : MonoBehaviour
{

    private Transform player;
    private Vector2 Objetive;
    public static bool faceLeft;
    public float speed = 5f;
    void Start()
    {
        LockSide();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // The target is not updated after this, so a player who moves can leave the projectile's
        // path.
        Objetive = new Vector2(player.position.x, player.position.y);
        Destroy(gameObject,3.5f);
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
        if(TrialEnemy11BScript.faceLeft){
            faceLeft = true;
        }
        if(!TrialEnemy11BScript.faceLeft){
            faceLeft = false;
        }
    }
}
