using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chases the player inside rangePersecution, fires a projectile every 2.5 seconds while inside
/// rangeAttack, and takes damage by bullet tag.
/// </summary>
public class TrialEnemy02BScript : MonoBehaviour {

    public Transform player;
    public Rigidbody2D rb2D;
    public SpriteRenderer spriteRenderer;

    public float enemySpeed = 1;
    public float rangeVision = 6f;
    public float rangeClose = 1f;
    public float rangeAttack = 3f;
    public float rangePersecution = 4.5f;

    public Animator animator;
    int i = 0;

    public float playerPos;

    /// <summary>
    /// faceLeft and OnRange are static, so every instance of this enemy in the scene shares and
    /// overwrites the same values.
    /// </summary>
    public static bool faceLeft;
    public static bool OnRange;
    public bool Attack;

    //vida del enemigo
    public float actualHP;
    public float MaxHP = 12f;

    //Particula de explocion de enemigo
    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;
    public Transform PointImpact;

    //particulas de golpe
    public GameObject HitParticlesPrefab;
    public GameObject ProjectilPrefab;
    public Transform ProjectilSpawn;

    //Destruccion y finalizacion
    [HideInInspector]
    public static bool enemyDefeated;
    [HideInInspector]
    public bool EnemyOnKnockBack;

    public GameObject OrbePrefab;
    public Transform SpawnOrbe;

    //Audio
    public AudioSource audioSource;
    public AudioClip soundDamage;

    // Start is called before the first frame update
    void Start () {

        // Turns off collisions between layers 9 and 10 for the whole physics world, not just for
        // this object.
        Physics2D.IgnoreLayerCollision (9, 10, true);
        actualHP = MaxHP;

        rb2D = GetComponent<Rigidbody2D> ();
        transform.position = new Vector2 (transform.position.x, transform.position.y);

        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;
    }

    void FixedUpdate () {
        // Distance is measured from the body's physics position, so the chase and range checks use
        // where the Rigidbody is, not the interpolated transform.
        playerPos = Vector2.Distance (player.position, rb2D.position);

        // Speed drops to zero for the knockback period, so the enemy holds still while it flashes.
        if (EnemyOnKnockBack) {
            enemySpeed = 0;
        } else if (!EnemyOnKnockBack && playerPos > rangeClose) {
            enemySpeed = 1;
        }

        // The enemy only moves when the player is within rangePersecution, it is not in knockback,
        // it is not in an attack, and ToEvent is 0.
        if (playerPos <= rangePersecution && !EnemyOnKnockBack && !Attack && TrialPlayerScript.ToEvent == 0) {
            //movimient del enemigo
            Vector2 target = new Vector2 (player.position.x, player.position.y);
            // The step is speed times the frame time, so at speed 1 it covers 1 unit per second
            // toward the player.
            Vector2 newPos = Vector2.MoveTowards (rb2D.position, target, enemySpeed * Time.deltaTime);
            rb2D.MovePosition (newPos);
        }

        // This speed change comes after the move, so it only affects the step taken on the next
        // physics tick.
        if (playerPos <= rangeClose) {
            enemySpeed = 0;
        } else {
            enemySpeed = 1;
        }

        // With the defaults (close 1, attack 3), OnRange becomes true below 3. A distance of
        // exactly 3 matches no branch and leaves OnRange unchanged.
        if (playerPos < rangeAttack && TrialPlayerScript.ToEvent == 0) {
            OnRange = true;

        } else if (playerPos > rangeAttack) {
            OnRange = false;
        } else if (playerPos < rangeClose) {
            OnRange = false;
        }

        // The scale x sign flips the sprite to face the player. When the x positions are equal,
        // the scale from the previous tick is kept.
        if (player.position.x < transform.position.x) {
            transform.localScale = new Vector3 (1, 1, 1);
            faceLeft = true;

        } else if (player.position.x > transform.position.x) {
            transform.localScale = new Vector3 (-1, 1, 1);
            faceLeft = false;
        }

        Attacking ();
        // A new coroutine starts on every physics tick, so many of them run at once and race to
        // write i.
        StartCoroutine (RandomizeDrop ());
    }

    void Attacking () {

        // Attack stays true until CanAttack clears it, which limits firing to one projectile every
        // 2.5 seconds.
        if (OnRange && !Attack && TrialPlayerScript.ToEvent == 0) {
            Attack = true;
            animator.SetBool ("E02A", true);
            Instantiate (ProjectilPrefab, ProjectilSpawn.position, ProjectilSpawn.rotation);
            StartCoroutine (CanAttack ());
        }
    }

    IEnumerator CanAttack () {
        yield return new WaitForSeconds (2.5f);
        Attack = false;
        animator.SetBool ("E02A", false);
    }

    public void SpawnProjectil () {
    }

    void CheckMoving () {
    }

    IEnumerator RandomizeDrop () {
        // This cycles i through 0, 1 and 2 over about 4 seconds. The orb drops only if the defeat
        // happens while i is 2.
        if (i == 0) {
            yield return new WaitForSeconds (1);
            i = 1;
            if (i == 1) {
                yield return new WaitForSeconds (1);
                i = 2;
                if (i == 2) {
                    yield return new WaitForSeconds (2);
                    i = 0;
                }
            }

        }

    }

    //daño recivido
    void OnTriggerEnter2D (Collider2D col) {

        // Each tag applies its own damage amount. Hits that arrive during knockback are ignored,
        // which gives about 1 second of invulnerability.
        if (col.tag == "Bullet" && !EnemyOnKnockBack) {
            Instantiate (HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHP (); //reducion de la vida
            CheckHP (); //determina si el enemigo tiene vida o no
            EnemyKnocbak (); //activa el knockback
            StartCoroutine (OutOfKnockBack ()); //determina cuanto tiempo se a apllicado el effecto de knockback  
            StartCoroutine (ChangeColorEnemy ());
        }
        if (col.tag == "BulletB" && !EnemyOnKnockBack) {
            Instantiate (HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPb (); //reducion de la vida
            CheckHP (); //determina si el enemigo tiene vida o no
            EnemyKnocbak (); //activa el knockback
            StartCoroutine (OutOfKnockBack ()); //determina cuanto tiempo se a apllicado el effecto de knockback  
            StartCoroutine (ChangeColorEnemy ());
        }
        if (col.tag == "BulletC" && !EnemyOnKnockBack) {

            Instantiate (HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPc (); //reducion de la vida
            CheckHP (); //determina si el enemigo tiene vida o no
            EnemyKnocbak (); //activa el knockback
            StartCoroutine (OutOfKnockBack ()); //determina cuanto tiempo se a apllicado el effecto de knockback  
            StartCoroutine (ChangeColorEnemy ());
        }
        if (col.tag == "BulletD" && !EnemyOnKnockBack) {

            Instantiate (HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPd (); //reducion de la vida
            CheckHP (); //determina si el enemigo tiene vida o no
            EnemyKnocbak (); //activa el knockback
            StartCoroutine (OutOfKnockBack ()); //determina cuanto tiempo se a apllicado el effecto de knockback  
            StartCoroutine (ChangeColorEnemy ());
        }
        if (col.tag == "BulletE" && !EnemyOnKnockBack) {

            Instantiate (HitParticlesPrefab, PointImpact.position, PointImpact.rotation);
            DownHPe (); //reducion de la vida
            CheckHP (); //determina si el enemigo tiene vida o no
            EnemyKnocbak (); //activa el knockback
            StartCoroutine (OutOfKnockBack ()); //determina cuanto tiempo se a apllicado el effecto de knockback  
            StartCoroutine (ChangeColorEnemy ());
        }
        //golpear al player
        if (col.tag == "Player" && TrialPlayerScript.OnHG == 0) {
            TrialPlayerScript.cgType = 5;
        }
    }

    /// <summary>
    /// Damage per tag against MaxHP 12: Bullet 1, B 3, C 2, D 2, E 7. For example, two E hits take
    /// it from 12 to -2.
    /// </summary>
    public void DownHP () {
        actualHP -= 1;
    }

    public void DownHPb () {
        actualHP -= 3;
    }

    public void DownHPc () {
        actualHP -= 2;
    }

    public void DownHPd () {
        actualHP -= 2;
    }

    public void DownHPe () {
        actualHP -= 7;
    }

    //recibir daño
    public void CheckHP () {
        enemyDefeated = false;

        // Defeat is delayed by 0.1 seconds, and knockback blocks any further hit before then, so
        // this normally queues it only once.
        if (actualHP <= 0) {
            Invoke ("EnemyDefeat", 0.1f);
        }

    }

    //destruccion del enemigo
    public void EnemyDefeat () {
        // Destroy takes effect at the end of the frame, so the particle, orb and experience lines
        // below still run.
        Destroy (gameObject);
        Instantiate (EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);
        if (i == 2) {
            Instantiate (OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        // Each defeat adds 15 experience.
        TrialPlayerScript.PlayerExp += 15;

    }

    void EnemyKnocbak () {
        if (!enemyDefeated && !EnemyOnKnockBack) {
            EnemyOnKnockBack = true;
        }
    }

    IEnumerator OutOfKnockBack () {
        if (EnemyOnKnockBack) {

            yield return new WaitForSeconds (1f);
            EnemyOnKnockBack = false;
        }
    }

    IEnumerator ChangeColorEnemy () {
        // Half-transparent for 2 seconds, which outlasts the 1 second knockback, so the enemy can
        // be hit again while it still looks faded.
        spriteRenderer.color = new Color (1f, 1f, 1f, 0.29411766f);
        yield return new WaitForSeconds (2);
        spriteRenderer.color = new Color (1f, 1f, 1f, 1);
    }

    //Dibuja el rango en la escena se mueve dependiendo del enemigo
    void OnDrawGizmos () {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere (transform.position, rangeVision);
        Gizmos.DrawWireSphere (transform.position, rangeClose);
        Gizmos.DrawWireSphere (transform.position, rangeAttack);
        Gizmos.DrawWireSphere (transform.position, rangePersecution);
    }
}
