/*
 * Runs an enemy that does not move; it fires a projectile whenever the player is within
 * rangeAttack, with a 2-second cooldown. FixedUpdate measures the distance to the player, triggers
 * attacks, flips facing, and starts the drop timer. OnTriggerEnter2D subtracts damage per bullet
 * tag, starts a one-second knockback that blocks further hits, and fades the sprite. At zero HP,
 * EnemyDefeat runs 0.1 s later, destroys the enemy, spawns particles, adds 30 experience, and
 * drops an orb if i is 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialEnemy06Script : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public Rigidbody2D rb2D;
    public Collider2D colaider;
    public Transform player;
    /// <summary>
    /// Timer step from RandomizeDrop. EnemyDefeat drops an orb only when it is 2.
    /// </summary>
    int i;

    /// <summary>
    /// Holds the distance to the player, refreshed each FixedUpdate.
    /// </summary>
    public float playerPos;
    public static bool faceLeft;

    public static bool OnRange;
    public float rangeVision = 3f;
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
        // Turns off contacts between layers 9 and 10 for all of 2D physics, not only this object.
        Physics2D.IgnoreLayerCollision(9,10,true);
        // Needs an object tagged Player when Start runs. Otherwise the lookup returns null and
        // .transform throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        actualHP = MaxHP;
        rb2D = GetComponent<Rigidbody2D>();
        transform.position = new Vector2(transform.position.x, transform.position.y);
        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;
    }

    void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position, rb2D.position);

        // Uses <=, so a player exactly at rangeAttack is attacked. Attacks also wait while
        // TrialPlayerScript.ToEvent is not 0.
        if (playerPos <= rangeAttack && !Attack && TrialPlayerScript.ToEvent == 0) 
        {
        Attacking();
        }

        // Faces by scale: x is 1 when the player is to the left and -1 when to the right. Equal x
        // keeps the last facing.
        if (player.position.x < transform.position.x) 
        {
        transform.localScale = new Vector3(1f, 1f, 1f);
        faceLeft = true;
            
        } 

        if (player.position.x > transform.position.x) 
        {
        transform.localScale = new Vector3(-1f, 1f, 1f);
        faceLeft = false;
        }
        // Starts a run every physics step. Only runs that begin while i is 0 do anything.
        StartCoroutine(RandomizeDrop());
    }

    void Attacking() 
    {
        Attack = true;
        animator.SetTrigger("E06aTrigger");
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
    /// A run that starts with i at 0 sets i to 1 after 1 s, to 2 after 2 s, and back to 0 after 4
    /// s. Overlapping runs repeat this sequence shifted in time.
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
    /// At most one bullet branch applies per contact. EnemyKnocbak must precede OutOfKnockBack,
    /// because that coroutine exits at once if the flag is not yet set.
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
        
        // Touching the player writes 7 into TrialPlayerScript.cgType, but only while OnHG is 0.
        if (col.tag == "Player" && TrialPlayerScript.OnHG == 0) 
        {
            TrialPlayerScript.cgType = 7;
        }


    }

    /// <summary>
    /// Damage per tag is 1, 2, 3, 4 and 9 against MaxHP 18. For example, two BulletE hits at least
    /// 1 s apart give 18 - 9 - 9 = 0, which is a defeat.
    /// </summary>
    public void DownHP() 
    {

        actualHP = actualHP - 1f;
        
    }

    public void DownHPb() 
    {

        actualHP = actualHP - 2f;
        
    }

    public void DownHPc() 
    {

        actualHP = actualHP - 3f;
        
    }

    public void DownHPd() 
    {

        actualHP = actualHP - 4f;
        
    }

    public void DownHPe() 
    {

        actualHP = actualHP - 9f;
        
    }
     
        
    /// <summary>
    /// Schedules defeat 0.1 s later. Unlike a surviving hit elsewhere, no damage sound plays here.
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
    /// Destroy is deferred to the end of the frame, so the particles, orb check and experience
    /// still run.
    /// </summary>
    public void EnemyDefeat() 
    {
        Destroy(gameObject);
        Instantiate(EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);

        if(i == 2) 
        {
            Instantiate(OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        TrialPlayerScript.PlayerExp += 30;

        
    }

    void EnemyKnocbak() 
    {
        if (!enemyDefeated && !EnemyOnKnockBack) 
        {
            EnemyOnKnockBack = true;
            
        }

    }

    /// <summary>
    /// Waits only if knockback is already set when it starts, then clears it after 1 s.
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
    /// The 2 s fade outlasts the 1 s knockback, so the enemy can be hit again while it is still
    /// faded.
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
