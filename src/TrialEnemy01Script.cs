/*
 * Drives one enemy that chases the player within a band of distances, turns toward the player, and
 * takes damage from five bullet tags that each deal a different amount. A hit starts a 1 second
 * knockback, during which the enemy stops moving and ignores further bullet hits. At 0 HP the
 * enemy is destroyed with particles, adds 12 experience and may drop an orb depending on a timed
 * counter. Several flags are static and so shared by every enemy that uses this script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialEnemy01Script : MonoBehaviour
{
    public Transform player;
    public Rigidbody2D rb2D;
    public SpriteRenderer spriteRenderer;
    public float enemySpeed = 0.5f;
    public float rangeVision = 6f;
    public float rangeClose = 0.5f;
    public float rangeAttack = 1;
    public float rangePersecution = 3.5f;
    public float playerPos;
    public Animator animator;
    /// <summary>
    /// Static, so with several enemies these hold whichever value the last enemy to update wrote.
    /// </summary>
    public static bool faceLeft;
    public static bool OnRange;
    public static bool Attack;
    /// <summary>
    /// Counter stepped 0, 1, 2 and back to 0 by RandomizeDrop; EnemyDefeat drops an orb only when
    /// it is 2.
    /// </summary>
    private int i;
    public float MaxHP = 12;
    public float actualHP;

    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;

    public Transform PointImpact;
    public GameObject HitParticlesPrefab;

    public GameObject ProjectilE01aPrefab;
    public Transform ProjectilSpawn;
    public static bool enemyDefeated;
    public bool EnemyOnKnockBack;

    public GameObject OrbePrefab;
    public Transform SpawnOrbe;
    public AudioSource audioSource;
    public AudioClip soundDamage;


    // Start is called before the first frame update
    void Start()
    {
        // Applies to Physics2D as a whole, turning off collisions between layers 9 and 10 for
        // every object, not only this enemy.
        Physics2D.IgnoreLayerCollision(9,10, true);
        actualHP = MaxHP;
        rb2D = GetComponent<Rigidbody2D>();
        transform.position = new Vector2(transform.position.x, transform.position.y);
        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;
    }

    void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position,rb2D.position);
   
        // Knockback freezes movement by setting speed to 0; otherwise speed is 1 unit per second.
        if(EnemyOnKnockBack == true)
        {
            enemySpeed = 0f;
        }
        else if(EnemyOnKnockBack == false)
        {
            enemySpeed = 1f;
        }

        // Chases only between the two radii. With the defaults, a player 2 units away is followed,
        // while one 0.8 units away (inside rangeAttack 1) or 4 units away is not.
        if(playerPos <= rangePersecution && playerPos > rangeAttack
        && EnemyOnKnockBack == false && Attack == false && TrialPlayerScript.ToEvent == 0)
        {
            animator.SetBool("Move", true);
            Vector2 targetPos = new Vector2(player.position.x, player.position.y);
            // Time.deltaTime inside FixedUpdate is the fixed step, so at speed 1 and the default
            // 0.02 s step the enemy moves 0.02 units per step.
            Vector2 movePos = Vector2.MoveTowards(rb2D.position, targetPos, enemySpeed * Time.deltaTime);
            rb2D.MovePosition(movePos);  
        }
        if (EnemyOnKnockBack == true)
        {
            animator.SetBool("Move", false);
        }
        if (Attack == true)
        {
            animator.SetBool("Move", false);
        }
        
        
        if(playerPos <= rangeClose)
        {
            enemySpeed = 0f;
        }
        else
        {
            enemySpeed = 1f;
        }

        

        // While ToEvent is not 0 and the player is in range, OnRange keeps its previous value.
        if(playerPos <= rangeAttack && TrialPlayerScript.ToEvent == 0)
        {
            OnRange = true;
        }
        else if(playerPos > rangeAttack)
        {
            OnRange = false;
        }

        // Equal x positions change neither the scale nor faceLeft.
        if (player.position.x < transform.position.x)
        {
            transform.localScale = new Vector3(1f,1f,1f);
            faceLeft = true;
            
        }
        else if (player.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(-1f,1f,1f);
            faceLeft = false;
        }
        // A new RandomizeDrop coroutine starts on every physics step; each one acts only if i is 0
        // when it begins.
        StartCoroutine(RandomizeDrop());
    }

    IEnumerator RandomizeDrop()
    {
        if (i == 0)
        {
            yield return new WaitForSeconds(1);
            i = 1;
            if (i == 1)
            {
                yield return new WaitForSeconds(1);
                i = 2;
                 if (i == 2)
                {
                    yield return new WaitForSeconds(2);
                    i = 0;
                }
            }
        }
    }    

    void OnTriggerEnter2D(Collider2D col)
    {   
        // While knocked back, hits of any bullet tag are ignored.
        if(col.tag == "Bullet" && EnemyOnKnockBack == false)
        {
            // While knockback is active any of these hits is skipped. This also stops the 0.1 s
            // defeat delay from being scheduled twice, because the hit sets knockback through
            // EnemyKnocbak.
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHP();
            CheckHP();
            EnemyKnocbak();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }
        if(col.tag == "BulletB" && EnemyOnKnockBack == false)
        {
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPb();
            CheckHP();
            EnemyKnocbak();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }
        if(col.tag == "BulletC" && EnemyOnKnockBack == false)
        {
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPc();
            CheckHP();
            EnemyKnocbak();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }
        if(col.tag == "BulletD" && EnemyOnKnockBack == false)
        {
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPd();
            CheckHP();
            EnemyKnocbak();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }   
        if(col.tag == "BulletE" && EnemyOnKnockBack == false)
        {
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPe();
            CheckHP();
            EnemyKnocbak();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }   

        if(col.tag == "Player" && TrialPlayerScript.OnHG == 0)
        {
            TrialPlayerScript.cgType = 1;
        }
    }

    /// <summary>
    /// Damage per tag is Bullet 2, BulletB 3, BulletC 5, BulletD 7 and BulletE 12. Against the
    /// default 12 HP that takes 6 Bullet hits, 3 BulletC hits (15 damage) or 1 BulletE hit.
    /// </summary>
    public void DownHP()
    {
        actualHP = actualHP -2;    
    }
     public void DownHPb()
    {
        actualHP = actualHP -3;
    }
     public void DownHPc()
    {
        actualHP = actualHP -5;
    }
     public void DownHPd()
    {
        actualHP = actualHP -7;
    }
     public  void DownHPe()
    {
        actualHP = actualHP -12;
    }
     public void CheckHP()
    {
        enemyDefeated = false;
        // The killing hit plays no damage sound; defeat happens 0.1 s later through Invoke.
        if(actualHP <= 0)
        {
            Invoke("EnemyDefeat", 0.1f);
        }
        else
        {
            audioSource.clip = soundDamage;
            audioSource.Play();
        }
    }
    
    public void EnemyDefeat()
    {
        // Destroy takes effect at the end of the frame, so the particles, orb drop and experience
        // below still run.
        Destroy(gameObject);
        Instantiate(EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);

        if(i == 2)
        {
            Instantiate(OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }

        TrialPlayerScript.PlayerExp += 12;
    }
    private void EnemyKnocbak()
    {
        if(enemyDefeated == false 
        && EnemyOnKnockBack == false)
        {
            EnemyOnKnockBack = true;
        }
    }
    IEnumerator OutOfKnockBack()
    {
        // Waits 1 s and then clears the knockback flag. If the flag was already false at
        // the start, nothing happens.
        if(EnemyOnKnockBack == true)
        {
            yield return new WaitForSeconds(1);
            EnemyOnKnockBack = false;
        }
    }

     IEnumerator ChangeColorEnemy()
    {
        // Makes the sprite semi-transparent for 2 seconds, longer than the 1 second knockback, and
        // then fully opaque again.
        spriteRenderer.color = new Color(1, 1, 1, 0.294117647058824f);
        yield return new WaitForSeconds(2);
        spriteRenderer.color = new Color(1, 1, 1, 1);
    }




    private void OnDrawGizmos()
    {
        // Draws the four ranges in the editor Scene view for tuning.
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position,rangeVision);
        Gizmos.DrawWireSphere(transform.position,rangeClose);
        Gizmos.DrawWireSphere(transform.position,rangeAttack);
        Gizmos.DrawWireSphere(transform.position,rangePersecution);
    }
}
