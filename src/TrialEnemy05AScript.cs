/*
 * Runs one enemy that chases the player, stops when close, fires a projectile within rangeAttack,
 * and takes damage from tagged bullets. Each physics step, FixedUpdate measures the distance to
 * the player and uses it to set speed, movement, animation, attacks and facing. OnTriggerEnter2D
 * subtracts damage, starts a one-second knockback that blocks further hits, and fades the sprite.
 * At zero HP, EnemyDefeat runs 0.1 s later, destroys the enemy, awards 15 experience, and drops an
 * orb if the i timer is 2. Some flags are static, so every instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialEnemy05AScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public Rigidbody2D rb2D;
    public BoxCollider2D colaider;
    public Transform player;
    /// <summary>
    /// Timer step written by RandomizeDrop (0, 1 or 2). EnemyDefeat drops an orb only when it is 2.
    /// </summary>
    int i;

    /// <summary>
    /// Holds the distance to the player, not a position. It is refreshed each FixedUpdate.
    /// </summary>
    public float playerPos;
    /// <summary>
    /// Static, so every instance of this class shares one facing; the last instance to update
    /// wins.
    /// </summary>
    public static bool faceLeft;

    public static bool OnRange;

    /// <summary>
    /// FixedUpdate rewrites this to 0 or 1 every step, so a value set in the Inspector does not
    /// last.
    /// </summary>
    public float enemySpeed = 1f;
    public float rangeVision = 7f;
    public float rangeClose = 1f;
    public float rangeAttack = 2f;
    public float rangePersecution = 6f;
    public bool Attack;

    public float MaxHP = 10;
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
        // Applies to the whole 2D physics setup: contacts between layers 9 and 10 stop for every
        // collider, and each instance repeats the call.
        Physics2D.IgnoreLayerCollision(9,10,true);
        actualHP = MaxHP;
        rb2D = GetComponent<Rigidbody2D>();
        // Rebuilding the position from a Vector2 sets z to 0.
        transform.position = new Vector2(transform.position.x, transform.position.y);
        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;

        // Needs an object tagged Player when Start runs. Otherwise FindGameObjectWithTag returns
        // null and .transform throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void FixedUpdate()
    {
        playerPos = Vector2.Distance(player.position, rb2D.position);

        if (EnemyOnKnockBack) 
        {
            enemySpeed = 0;

        } else if (!EnemyOnKnockBack && playerPos >= rangeClose) 
        {
            enemySpeed = 1f;

        }

        
        // In FixedUpdate, Time.deltaTime is the fixed step. At speed 1 and a 0.02 s step, the
        // enemy moves 0.02 units toward the player per step.
        if (playerPos <= rangePersecution && !EnemyOnKnockBack && TrialPlayerScript.ToEvent == 0) 
        {
            Vector2 targetPos = new Vector2(player.position.x, player.position.y);
            Vector2 movePos = Vector2.MoveTowards(rb2D.position, targetPos, enemySpeed * Time.deltaTime);
            rb2D.MovePosition(movePos);
            animator.SetBool("Move", true);
        }

        if (playerPos > rangePersecution) 
        {
            animator.SetBool("Move", false);
        }


        // This runs after the move, so it sets the speed used on the next step. On the first step
        // inside rangeClose the enemy still moves at 1, and from then on at 0. The else restores 1
        // even during knockback, but movement also checks EnemyOnKnockBack.
        if (playerPos < rangeClose) 
        {
            enemySpeed = 0f;
            animator.SetBool("Move", false);
        }
        else 
        {
            enemySpeed = 1f;
        }


        // Attack stays true until CanAttack clears it 3.5 s later, so this fires at most one
        // projectile per 3.5 s.
        if (playerPos < rangeAttack && !Attack && TrialPlayerScript.ToEvent == 0) 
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
        // Starts a RandomizeDrop run every physics step. Runs that begin while i is not 0 end at
        // once.
        StartCoroutine(RandomizeDrop());
    }

    void Attacking() 
    {
        Attack = true;
        Instantiate(ProjectilPrefab, SpawnProjectil.position, SpawnProjectil.rotation);
        StartCoroutine(CanAttack());
    }

    IEnumerator CanAttack() 
    {
        yield return new WaitForSeconds(3.5f);
        Attack = false;
    }

    /// <summary>
    /// A run that starts with i at 0 sets i to 1 after 1 s, to 2 after 2 s, and back to 0 after 4
    /// s. Runs started on later steps overlap and repeat this sequence shifted in time.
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
    /// Every bullet branch requires no knockback, so at most one bullet branch applies per contact.
    /// EnemyKnocbak must run before OutOfKnockBack starts, because that coroutine ends at once if
    /// the flag is still false.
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
        
        // Touching the player writes 6 into TrialPlayerScript.cgType, but only while OnHG is 0.
        // Knockback does not block this.
        if (col.tag == "Player" && TrialPlayerScript.OnHG == 0) 
        {
            TrialPlayerScript.cgType = 6;
        }

    }

    /// <summary>
    /// Damage per tag is Bullet 1, BulletB 2, BulletC 5, BulletD 3 and BulletE 8, against MaxHP 10.
    /// For example, BulletE then BulletB gives 10 - 8 - 2 = 0, which is a defeat.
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

        actualHP = actualHP - 5f;
        
    }

    public void DownHPd() 
    {

        actualHP = actualHP - 3f;
        
    }

    public void DownHPe() 
    {

        actualHP = actualHP - 8f;
        
    }
     
        
    /// <summary>
    /// Defeat is delayed 0.1 s. A hit in that gap is already blocked by the knockback set right
    /// after this call. The damage sound plays only when the enemy survives.
    /// </summary>
    public void CheckHP() 
    {
        enemyDefeated = false;

        if(actualHP <= 0)
        {    
            Invoke("EnemyDefeat", 0.1f);
        }

        else {
            audioSource.clip = soundDamage;
            audioSource.Play();


        }
    
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the Instantiate calls and the read of i
    /// below still run.
    /// </summary>
    public void EnemyDefeat() 
    {
        Destroy(gameObject);
        Instantiate(EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);

        if(i == 2) 
        {
            Instantiate(OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        TrialPlayerScript.PlayerExp += 15;

        
    }

    void EnemyKnocbak() 
    {
        if (!enemyDefeated && !EnemyOnKnockBack) 
        {
            EnemyOnKnockBack = true;
            
        }

    }

    IEnumerator OutOfKnockBack() 
    {
        if (EnemyOnKnockBack) 
        {
            yield return new WaitForSeconds(1f);
            EnemyOnKnockBack = false;
        }
    }

    /// <summary>
    /// The sprite fades for 2 s while knockback lasts 1 s, so the enemy can be hit again while it
    /// is still faded.
    /// </summary>
    IEnumerator ChangeColorEnemy() 
    {
        spriteRenderer.color = new Color(1f, 1f, 1f, 0.29411765f);
        yield return new WaitForSeconds(2f);
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);

    }
    
     /// <summary>
     /// Draws each range radius as a green wire sphere in the editor.
     /// </summary>
     private void OnDrawGizmos()
     {
         Gizmos.color = Color.green;
         Gizmos.DrawWireSphere (transform.position, rangeVision);
         Gizmos.DrawWireSphere(transform.position, rangeClose);
         Gizmos.DrawWireSphere(transform.position, rangeAttack);
         Gizmos.DrawWireSphere(transform.position, rangePersecution);
     }

}
