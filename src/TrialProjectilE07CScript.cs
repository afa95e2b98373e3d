/*
 * Plays a sound and moves a short-lived effect mostly leftward, then destroys it after 0.5
 * seconds.
 */
using UnityEngine;

public class TrialProjectilE07CScript : MonoBehaviour
{
    
    private float speed = 1f;
    private Vector2 Objetive;
    public AudioSource audioSource;
    public AudioClip projectilSound;

    void Start()
    {
        Destroy(gameObject,0.5f);
        
        audioSource.clip = projectilSound;
        audioSource.Play();

    }

    private void FixedUpdate() {
        
        // The target is rebuilt 3 units to the left on every step, so the effect never reaches it
        // and keeps moving.
        Objetive = new Vector2(transform.position.x - 3,transform.position.y + 2 * speed * Time.deltaTime);
        transform.position = Vector2.MoveTowards(transform.position, Objetive, speed * Time.deltaTime);
    }
}
