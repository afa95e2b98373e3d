/*
 * Moves a projectile at a fixed velocity, plays its sound once on spawn, and destroys it one
 * second after it starts.
 */
using UnityEngine;

public class TrialEnemy03BulletScript : MonoBehaviour {
    public BoxCollider2D colaider;
    public Rigidbody2D rb2D;
    public float bulletSpeed;
    public float bulletUp = 3;

    public AudioSource audioSource;
    public AudioClip projectilSound;

    // Start is called before the first frame update
    void Start () {
        Destroy (gameObject, 1f);
        audioSource.clip = projectilSound;
        audioSource.Play ();

    }

    void FixedUpdate () {

        // Reassigned every physics step, so gravity or bumps never bend the path away from
        // bulletSpeed and bulletUp.
        rb2D.velocity = new Vector2 (bulletSpeed, bulletUp);
    }

    void OnTriggerEnter2D (Collider2D bulletCol) {
    }
}
