/*
 * Runs one ranged enemy from the physics tick. FixedUpdate measures the player distance, moves the
 * body toward the player when chasing is allowed, updates the shared OnRange flag and the facing,
 * then calls Attacking, which spawns a projectile and starts a cooldown. A trigger hit picks a
 * damage amount from the bullet tag, then runs CheckHP, knockback and a fade, in that order. The
 * field i cycles through 0, 1 and 2 via RandomizeDrop, and EnemyDefeat drops an orb only when i is
 * 2 at death. Chasing and attacking both pause while TrialPlayerScript.ToEvent is nonzero, which
 * the dialogue boxes set to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;
using UnityEngine.SceneManagement;
using static EnemyBasicScript;

/// <summary>
/// Chases the player inside rangePersecution, fires a projectile every 2.5 seconds while in range,
/// and loses HP by bullet tag. The flags faceLeft, OnRange and enemyDefeated are static, so every
/// instance of this script shares them.
/// </summary>
public class TrialEnemy11BScript : MonoBehaviour
{
    /// <summary>
    /// FixedUpdate overwrites this every tick with 0 or 1.5, so any other Inspector value lasts
    /// only until the first tick.
    /// </summary>
    public float enemySpeed = 1.5f;
    public float rangeVision = 6f;
    public float rangeClose = 1f;
    public float rangeAttack = 3f;
    public float rangePersecution = 5f;

    public Transform player;
    public Rigidbody2D rb2D;
    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Drop phase from 0 to 2, advanced by RandomizeDrop and read by EnemyDefeat.
    /// </summary>
    private int i;

    /// <summary>
    /// Holds the player distance in world units, not a position, and is recomputed every tick.
    /// </summary>
    public float playerPos;
    public static bool faceLeft;
    public static bool OnRange;
    /// <summary>
    /// Set by a shot and cleared by CanAttack 2.5 seconds later; while it is set the enemy neither
    /// fires nor chases.
    /// </summary>
    public bool Attack;

    public float MaxHP = 14;
    /// <summary>
    /// Starts at MaxHP and can drop below zero: with 2 left, a BulletE's 7 gives -5, and CheckHP
    /// still treats that as a defeat.
    /// </summary>
    public float actualHP;

    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;
    public Transform PointImpact;
    public GameObject HitParticlesPrefab;
    public GameObject ProjectilPrefab;
    public Transform ProjectilSpawn;

    public static bool enemyDefeated;
    /// <summary>
    /// Set by EnemyKnocbak on a hit and cleared by OutOfKnockBack 1 second later; while it is set,
    /// hits are ignored and speed is forced to 0.
    /// </summary>
    public bool EnemyOnKnockBack;

    public GameObject OrbePrefab;
    public Transform SpawnOrbe;

    public Animator animator;

    public AudioSource audioSource;
    public AudioClip soundDamage;

    void Start()
    {
        // This setting applies to the whole 2D physics world, not only to this object, so
        // colliders on these two layers stop colliding everywhere.
        Physics2D.IgnoreLayerCollision(9, 10);
        actualHP = MaxHP;
        rb2D = GetComponent<Rigidbody2D>();
        // Assigning a Vector2 to the Vector3 position sets z to 0, which places the object on the
        // z = 0 plane.
        transform.position = new Vector2(transform.position.x, transform.position.y);
        // The static enemyDefeated keeps its value across scene loads, so it is reset here.
        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;
    }

    private void FixedUpdate()
    {
        // Measured from the Rigidbody position, while the facing check below compares
        // transform.position.
        playerPos = Vector2.Distance(player.position, rb2D.position);

        if (EnemyOnKnockBack == true)
        {
            enemySpeed = 0;
        }
        else if (EnemyOnKnockBack == false && playerPos > rangeClose)
        {
            enemySpeed = 1.5f;
        }

        if (playerPos <= rangePersecution && EnemyOnKnockBack == false && Attack == false && TrialPlayerScript.ToEvent == 0)
        {
            Vector2 PlayerPosi = new Vector2(player.position.x, player.position.y);
            // MoveTowards never overshoots. With speed 1.5 and a 0.02 second fixed step the body
            // moves 0.03 units per tick, and it stops exactly on the player when closer than that.
            Vector2 posi = Vector2.MoveTowards(rb2D.position, PlayerPosi, enemySpeed * Time.deltaTime);
            rb2D.MovePosition(posi);

        }
        // This runs after the move, so a zero speed here only affects the next tick's check. The
        // knockback block above keeps it while the player stays inside rangeClose.
        if (playerPos <= rangeClose)
        {
            enemySpeed = 0;
        }
        else
        {
            enemySpeed = 1.5f;
        }

        // Worked cases with the defaults (rangeClose 1, rangeAttack 3): a distance of 2 outside an
        // event sets true, 4 sets false, 0.5 during an event sets false, and 2 during an event or
        // exactly 3 leaves the previous value.
        if (playerPos < rangeAttack && TrialPlayerScript.ToEvent == 0)
        {
            OnRange = true;
        }
        else if (playerPos > rangeAttack)
        {
            OnRange = false;
        }
        else if (playerPos < rangeClose)
        {
            OnRange = false;
        }

        // A scale x of 1 shows the sprite unflipped when the player is to the left; equal x
        // positions leave both the scale and faceLeft unchanged.
        if (player.position.x < transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
            faceLeft = true;
        }
        else if (player.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            faceLeft = false;
        }

        Attacking();
        // A new coroutine starts on every tick, but RandomizeDrop only waits when i is 0, so a run
        // started while i is 1 or 2 ends at once.
        StartCoroutine(RandomizeDrop());
    }

    void Attacking()
    {
        // Attack guards the cooldown, so each instance spawns at most one projectile per 2.5
        // seconds even though OnRange is shared.
        if (OnRange == true && Attack == false && TrialPlayerScript.ToEvent == 0)
        {
            Attack = true;
            animator.SetBool("E011", true);
            Instantiate(ProjectilPrefab, ProjectilSpawn.position, ProjectilSpawn.rotation);
            StartCoroutine(CanAttack());
        }
    }

    IEnumerator CanAttack()
    {
        yield return new WaitForSeconds(2.5f);
        Attack = false;
        animator.SetBool("E011", false);
    }

    public void SpawnProjectil()
    {
        
    }

    void CheckMoving()
    {
        if (i != 0)
        {
            if (i != 1)
            {

            }
        }
    }

    /// <summary>
    /// Each run that starts with i at 0 sets i to 1 after 1 second, to 2 after another second, and
    /// back to 0 after 2 more.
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
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Damage per tag is Bullet 1, BulletB 3, BulletC 5, BulletD 4 and BulletE 7. Against MaxHP
        // 14, two BulletE hits or fourteen Bullet hits defeat the enemy, and each hit starts a 1
        // second window in which further hits are ignored.
        if (col.tag == "Bullet")
        {
            if (EnemyOnKnockBack == false)
            {
                Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
                DownHP();
                CheckHP();
                // EnemyKnocbak must run before OutOfKnockBack starts, because that coroutine reads
                // the flag only once and ends at once if it is still false.
                EnemyKnocbak();
                StartCoroutine(OutOfKnockBack());
                StartCoroutine(ChangeColorEnemy());
            }
        }

        if (col.tag == "BulletB")
        {
            if (EnemyOnKnockBack == false)
            {
                Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
                DownHPb();
                CheckHP();
                EnemyKnocbak();
                StartCoroutine(OutOfKnockBack());
                StartCoroutine(ChangeColorEnemy());
            }
        }

        if (col.tag == "BulletC")
        {
            if (EnemyOnKnockBack == false)
            {
                Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
                DownHPc();
                CheckHP();
                EnemyKnocbak();
                StartCoroutine(OutOfKnockBack());
                StartCoroutine(ChangeColorEnemy());
            }
        }

        if (col.tag == "BulletD")
        {
            if (EnemyOnKnockBack == false)
            {
                Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
                DownHPd();
                CheckHP();
                EnemyKnocbak();
                StartCoroutine(OutOfKnockBack());
                StartCoroutine(ChangeColorEnemy());
            }
        }

        if (col.tag == "BulletE")
        {
            if (EnemyOnKnockBack == false)
            {
                Instantiate(HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
                DownHPe();
                CheckHP();
                EnemyKnocbak();
                StartCoroutine(OutOfKnockBack());
                StartCoroutine(ChangeColorEnemy());
            }
        }

        if (col.tag == "Player")
        {
            if (TrialPlayerScript.OnHG == 0)
            {
                TrialPlayerScript.cgType = 2;
            }
        }
    }

    public void DownHP()
    {
        actualHP--;
    }

    public void DownHPb()
    {
        actualHP = actualHP - 3;
    }

    public void DownHPc()
    {
        actualHP = actualHP - 5;
    }

    public void DownHPd()
    {
        actualHP = actualHP - 4;
    }

    public void DownHPe()
    {
        actualHP = actualHP - 7;
    }

    public void CheckHP()
    {
        // Clearing the shared flag here means EnemyKnocbak, which runs right after in the same
        // hit, always sees it as false.
        enemyDefeated = false;
        if (actualHP <= 0)
        {
            // Invoke finds the method by name, so renaming EnemyDefeat stops defeats without a
            // compile error. A second lethal hit within the 0.1 seconds is ignored because of
            // knockback, so only one call is queued.
            Invoke("EnemyDefeat", 0.1f);
        }
    }

    public void EnemyDefeat()
    {
        // Destroy takes effect at the end of the frame, so the particle, orb and experience lines
        // below still run.
        Destroy(gameObject);
        Instantiate(EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);
        if (i == 2)
        {
            Instantiate(OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        TrialPlayerScript.PlayerExp = TrialPlayerScript.PlayerExp + 15; // Exp a sumar
    }

    void EnemyKnocbak()
    {
        if (enemyDefeated == false)
        {
            if (EnemyOnKnockBack == false)
            {
                EnemyOnKnockBack = true;
            }
        }
    }

    IEnumerator OutOfKnockBack()
    {
        // The flag is read once at the start; if it is false, the coroutine ends without waiting.
        if (EnemyOnKnockBack == true)
        {
            yield return new WaitForSeconds(1f);
            EnemyOnKnockBack = false;
        }
    }

    IEnumerator ChangeColorEnemy()
    {
        // The fade lasts 2 seconds but knockback only 1. A hit at 1.5 seconds restarts the fade,
        // yet the first coroutine restores full alpha at 2 seconds.
        spriteRenderer.color = new Color(1f, 1f, 1f, 0.294117647058824f);
        yield return new WaitForSeconds(2f);
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
    }

    void OnDrawGizmos()
    {
        // Editor-only wire circles for the four ranges, centred on the transform.
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeVision);
        Gizmos.DrawWireSphere(transform.position, rangeClose);
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
        Gizmos.DrawWireSphere(transform.position, rangePersecution);
    }
}
