/*
 * Runs an enemy that does not move; it fires a projectile within rangeAttack every 2 s at most and
 * takes damage from tagged bullets. FixedUpdate measures the distance to the player, attacks,
 * updates the shared faceLeft flag, and starts the drop timer. OnTriggerEnter2D subtracts damage
 * per tag, starts a one-second knockback that blocks further hits, and fades the sprite. At zero
 * HP, EnemyDefeat runs 0.1 s later, destroys the enemy, adds 35 experience, and drops an orb if i
 * is 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialEnemy07Script : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public Rigidbody2D rb2D;
    public Collider2D colaider;
    public Transform player;
    /// <summary>
    /// Timer step from RandomizeDrop, checked for 2 on defeat.
    /// </summary>
    int i;

    public float playerPos;
    public static bool faceLeft;

    public static bool OnRange;
    public float rangeVision = 6f;
    public float rangeClose = 1f;
    public float rangeAttack = 2f;
    /// <summary>
    /// True while this enemy's attack cools down.
    /// </summary>
    public bool Attack;

    public float MaxHP = 18;
    public float actualHP;

    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;
    public Transform PointImpact;
    public GameObject HitParticlesPrefab;
    public GameObject ProjectilPrefab;
    public Transform SpawnProjectil;

    public static bool enemyDefeated;
    public bool EnemyOnKnockBack;


    public GameObject OrbePrefab;
    public Transform SpawnOrbe;
    public AudioSource audioSource;
    public AudioClip soundDamage;
    void Start()
    {
        // Turns off contacts between layers 9 and 10 for all of 2D physics.
        Physics2D.IgnoreLayerCollision(9,10,true);
        actualHP = MaxHP;
        rb2D = GetComponent<Rigidbody2D>();
        transform.position = new Vector2(transform.position.x, transform.position.y);
        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;
    }

    /// <summary>
    /// Start does not look up player, so it must be assigned on the component before the first
    /// physics step.
    /// </summary>
    void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position, rb2D.position);

        // Fires when the player is at or inside rangeAttack, no cooldown is active, and
        // TrialPlayerScript.ToEvent is 0.
        if (playerPos <= rangeAttack && !Attack && TrialPlayerScript.ToEvent == 0) 
        {
        Attacking();
        }

        // Only the static faceLeft changes, and it is shared by all instances. The sprite scale is
        // not flipped, and equal x keeps the last value.
        if (player.position.x < transform.position.x) 
        {
        faceLeft = true;
            
        } 

        if (player.position.x > transform.position.x) 
        {
        faceLeft = false;
        }
        // Starts a run every step. Runs that begin while i is not 0 end at once.
        StartCoroutine(RandomizeDrop());
    }

    void Attacking() 
    {
        Attack = true;
        animator.SetTrigger("E07ATrigger");
        Instantiate(ProjectilPrefab, SpawnProjectil.position, SpawnProjectil.rotation);
        StartCoroutine(CanAttack());
    }

    IEnumerator CanAttack() 
    {
        yield return new WaitForSeconds(2f);
        Attack = false;
    }
    void CheckMoving()
    { 
        if(i != 0 && i!=1)
        {
        }
    }

    /// <summary>
    /// Starting from 0, sets i to 1 after 1 s, to 2 after 2 s, and back to 0 after 4 s.
    /// </summary>
    IEnumerator RandomizeDrop()
    {
        if (i == 0) 
        {
            yield return new WaitForSeconds(1f);
            i = 1;
            if (i == 1) 
            {
                yield return new WaitForSeconds(1f);
                i = 2;
                if (i == 2) 
                {
                    yield return new WaitForSeconds(2f);
                    i = 0;
                }

            }
        }
    }

    /// <summary>
    /// One bullet branch at most per contact. EnemyKnocbak must run before OutOfKnockBack, which
    /// exits at once if the flag is still false.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.tag == "Bullet" && !EnemyOnKnockBack) 
        {   
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHP(); 
            CheckHP();
            EnemyKnocbak();   
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }

        if (col.tag == "BulletB" && !EnemyOnKnockBack) 
        {   
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPb(); 
            CheckHP();
            EnemyKnocbak();   
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }

        if (col.tag == "BulletC" && !EnemyOnKnockBack) 
        {   
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPc(); 
            CheckHP();
            EnemyKnocbak();   
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }

        if (col.tag == "BulletD" && !EnemyOnKnockBack) 
        {   
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPd(); 
            CheckHP();
            EnemyKnocbak();   
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }

        if (col.tag == "BulletE" && !EnemyOnKnockBack) 
        {   
            Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPe(); 
            CheckHP();
            EnemyKnocbak();   
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorEnemy());
        }
        // Touching the player writes 9 into TrialPlayerScript.cgType while OnHG is 0.
        if (col.tag == "Player" && TrialPlayerScript.OnHG == 0) 
        {
            TrialPlayerScript.cgType = 9;
        }

    }

    /// <summary>
    /// Damage per tag is 2, 6, 5, 9 and 12 against MaxHP 18. For example, BulletE then BulletB
    /// gives 18 - 12 - 6 = 0, which is a defeat.
    /// </summary>
    public void DownHP() 
    {

        actualHP = actualHP - 2f;
        
    }

    public void DownHPb() 
    {

        actualHP = actualHP - 6f;
        
    }

    public void DownHPc() 
    {

        actualHP = actualHP - 5f;
        
    }

    public void DownHPd() 
    {

        actualHP = actualHP - 9f;
        
    }

    public void DownHPe() 
    {

        actualHP = actualHP - 12f;
        
    }
     
        
    /// <summary>
    /// Delays defeat by 0.1 s. Knockback, set right after this call, blocks hits during the gap.
    /// </summary>
    public void CheckHP() 
    {
        enemyDefeated = false;

        if(actualHP <= 0)
        {    
            Invoke("EnemyDefeat", 0.1f);
        }
    
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the lines after it still run.
    /// </summary>
    public void EnemyDefeat() 
    {
        Destroy(gameObject);
        Instantiate(EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);

        if(i == 2) 
        {
            Instantiate(OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        TrialPlayerScript.PlayerExp += 35;

        
    }

    void EnemyKnocbak() 
    {
        if (!enemyDefeated && !EnemyOnKnockBack) 
        {
            EnemyOnKnockBack = true;
            
        }

    }

    /// <summary>
    /// Clears knockback 1 s later, but only if it was set when the coroutine started.
    /// </summary>
    IEnumerator OutOfKnockBack() 
    {
        if (EnemyOnKnockBack) 
        {
            yield return new WaitForSeconds(1f);
            EnemyOnKnockBack = false;
        }
    }

    /// <summary>
    /// The sprite stays faded for 2 s, a second longer than the knockback.
    /// </summary>
    IEnumerator ChangeColorEnemy() 
    {
        spriteRenderer.color = new Color(1f, 1f, 1f, 0.29411765f);
        yield return new WaitForSeconds(2f);
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);

    }
    
     /// <summary>
     /// Draws the range radii as green wire spheres in the editor.
     /// </summary>
     private void OnDrawGizmos()
     {
         Gizmos.color = Color.green;
         Gizmos.DrawWireSphere (transform.position, rangeVision);
         Gizmos.DrawWireSphere(transform.position, rangeClose);
         Gizmos.DrawWireSphere(transform.position, rangeAttack);
     }

}
