/*
 * Fires a projectile at 15 units per second in the player's facing direction and plays its sound
 * at spawn. It is removed after 1 second, or 0.1 seconds after touching an Enemy-tagged collider.
 */
using UnityEngine;


public class TrialBulletCScript : MonoBehaviour
{
    public BoxCollider2D colaider;
    public Rigidbody2D rb2D;
    public float bulletSpeed;
    public float bulletUp;
    public AudioSource audioSource;
    public AudioClip bulletC;

    // Start is called before the first frame update
    void Start()
    {
        audioSource.clip = bulletC;
        audioSource.Play();
        Destroy(gameObject, 1);
        LockSideSpawn();
    }

    void FixedUpdate()
    {
        // Velocity is rewritten every step, so gravity or collisions cannot change the bullet's
        // course.
        rb2D.velocity = new Vector2(bulletSpeed,bulletUp);
        
        
    }

    void OnTriggerEnter2D(Collider2D bulletCol)
    {
        if(bulletCol.CompareTag("Enemy"))
        {
            Destroy(gameObject, 0.1f);  
        }
    }

    private void LockSideSpawn()
    {
        // Left wins over right, up and down when several facing flags are true. If none is true,
        // the Inspector values of bulletSpeed and bulletUp stay.
        if (TrialPlayerScript.faceLeft == true)
        {
            bulletSpeed = -15f;
            bulletUp = 0;
        }

        else if (TrialPlayerScript.faceRight == true)
        {
            bulletSpeed = 15f;
            bulletUp = 0;
        }
        else if (TrialPlayerScript.faceUp == true)
        {
            bulletSpeed = 0;
            bulletUp = 15f;
        }
        else if (TrialPlayerScript.faceDown == true)
        {
            bulletSpeed = 0;
            bulletUp = -15f;
        }
    }
}
