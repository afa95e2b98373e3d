/*
 * Opens the extra gate's animation when the player is near and GameStatusTrialScript.keyD is 1,
 * and closes it when the player moves away. It plays an opened sound on the first unlocked
 * approach and a closed sound on each locked approach. Both sound flags are static, so all
 * instances of this class share them.
 */
using UnityEngine;


// Debe de controlar las animaciones de los room con sus respectivas llaves
public class TrialRoomExtraScript : MonoBehaviour
{

    public Animator animator;
    private Transform player;
    private float playerPos;
    public float rangeZone = 2.3f;
    public AudioSource audioSource;
    public AudioClip gateClosed;
    public AudioClip gateOpened;
    public static float openSound;
    public static float closeSound;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position, transform.position);

        if(GameStatusTrialScript.keyD == 1){
            
            if(playerPos < rangeZone){
                animator.SetBool ("Unlock",true);
                // openSound goes to 1 after the first play and stays there, which limits the
                // opened clip to one play.
                if(openSound == 0){
                        audioSource.clip = gateOpened;
                        audioSource.Play();
                        openSound = 1;
                    }
            
            }else{
            animator.SetBool ("Unlock",false);
            
            }
        }

        // closeSound blocks repeats of the locked clip while the player remains within rangeZone.
        if(GameStatusTrialScript.keyD == 0 && playerPos < rangeZone && closeSound == 0){
            audioSource.clip = gateClosed;
            audioSource.Play();
            closeSound = 1;
        }
        // Leaving range while locked resets closeSound; leaving while unlocked sets it to 1 below.
        // A distance of exactly rangeZone matches neither case.
        if(playerPos > rangeZone && GameStatusTrialScript.keyD == 0){
            closeSound = 0;
        }
        if(playerPos > rangeZone && GameStatusTrialScript.keyD == 1){
            closeSound = 1;

        }
    }

     void OnDrawGizmos() {
         Gizmos.color = Color.green;
          Gizmos.DrawWireSphere(transform.position,rangeZone);
     }
}
