/*
 * Works like the C bullet but at 20 units per second, so within its 1 second life it travels at
 * most 20 units.
 */
using UnityEngine;

public class TrialBulletScript : MonoBehaviour
{
    public BoxCollider2D colaider;
    public Rigidbody2D rb2D;
    public float bulletSpeed;
    public float bulletUp;
    public AudioSource audioSource;
    public AudioClip bulletSound;
    
    // Start is called before the first frame update
    void Start()
    {
        // Destroy only schedules removal, so calling it before LockSideSpawn does not stop the
        // direction and sound setup that follow.
        Destroy(gameObject, 1);
        LockSideSpawn();
        audioSource.clip = bulletSound;
        audioSource.Play();
    }

    void FixedUpdate()
    {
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
        // The flags are checked in the order left, right, up, down; the first true flag picks the
        // direction and the rest are skipped.
        if (TrialPlayerScript.faceLeft == true)
        {
            bulletSpeed = -20f;
            bulletUp = 0;
        }

        else if (TrialPlayerScript.faceRight == true)
        {
            bulletSpeed = 20f;
            bulletUp = 0;
        }
        else if (TrialPlayerScript.faceUp == true)
        {
            bulletSpeed = 0;
            bulletUp = 20f;
        }
        else if (TrialPlayerScript.faceDown == true)
        {
            bulletSpeed = 0;
            bulletUp = -20f;
        }
    }
}
