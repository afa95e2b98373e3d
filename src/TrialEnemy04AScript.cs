using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does not move. It fires a projectile every 3 seconds while the player is within rangeAttack.
/// </summary>
public class TrialEnemy04AScript : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public Rigidbody2D rb2D;
    public Collider2D colaider;
    public Transform player;



    public float rangeVision = 5f;

    public float rangeClose = 2f;
    public float rangeAttack = 2f;

    public float playerPos;

    /// <summary>
    /// faceLeft and OnRange are static and shared by all instances of this enemy.
    /// </summary>
    public static bool faceLeft;
    public static bool OnRange;
    public bool Attack;

    //vida del enemigo
    public float actualHP;
    public float MaxHP = 9f;

    //Particula de explocion de enemigo
    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;
    public Transform PointImpact;
    public GameObject ProjectilPrefab;
    public Transform ProjectilSpawn;

    //particulas de golpe
    public GameObject HitParticlesPrefab;

    //Destruccion y finalizacion
    [HideInInspector]
    public static bool enemyDefeated;
    [HideInInspector]
    public bool EnemyOnKnockBack;

    public GameObject OrbePrefab;
    public Transform SpawnOrbe;
    int i = 0;

    public AudioSource audioSource;
    public AudioClip soundDamage;

    // Start is called before the first frame update
    void Start () {
        // Turns off collisions between layers 9 and 10 for the whole physics world.
        Physics2D.IgnoreLayerCollision (9, 10, true);
        actualHP = MaxHP;

        rb2D = GetComponent<Rigidbody2D> ();
        transform.position = new Vector2 (transform.position.x, transform.position.y);

        enemyDefeated = false;
        EnemyOnKnockBack = false;
        Attack = false;

    }

    void FixedUpdate () {
        // Distance is measured from the Rigidbody position.
        playerPos = Vector2.Distance (player.position, rb2D.position);

        // Only a distance strictly below rangeAttack (default 2) fires. At default values,
        // rangeClose equals rangeAttack.
        if (playerPos < rangeAttack && !Attack && TrialPlayerScript.ToEvent == 0) {
            Attacking ();
        }

        // Only the shared faceLeft flag is updated. The scale is never flipped.
        if (player.position.x < transform.position.x) {
            faceLeft = true;

        } else if (player.position.x > transform.position.x) {
            faceLeft = false;
        }

        // A new coroutine starts on every physics tick, so they overlap while writing i.
        StartCoroutine (RandomizeDrop ());

    }

    void Attacking () {
        Attack = true;
        Instantiate (ProjectilPrefab, ProjectilSpawn.position, ProjectilSpawn.rotation);
        // The animation uses a trigger, so it plays once per shot and needs no reset when the
        // cooldown ends.
        animator.SetTrigger ("E04A");
        StartCoroutine (CanAttack ());
    }

    IEnumerator CanAttack () {
        // The 3 second cooldown allows at most one shot every 3 seconds.
        yield return new WaitForSeconds (3f);
        Attack = false;

    }

    IEnumerator RandomizeDrop () {
        // This cycles i through 0, 1 and 2 over about 4 seconds. The orb drops only when i is 2 at
        // the moment of defeat.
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
    //daño recibido
    void OnTriggerEnter2D (Collider2D col) {

        // Each hit applies its tag's damage. Hits during the 1 second knockback are ignored.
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
    /// Damage per tag against MaxHP 9: Bullet 1, B 3, C 2, D 5, E 9. A single E hit brings it to
    /// exactly 0 and defeats it.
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
        actualHP -= 5;
    }

    public void DownHPe () {
        actualHP -= 9;
    }

    //recibir daño
    public void CheckHP () {
        enemyDefeated = false;

        // Defeat is delayed by 0.1 seconds. Knockback blocks any further hit before then.
        if (actualHP <= 0) {
            Invoke ("EnemyDefeat", 0.1f);
        }

    }

    //destruccion del enemigo
    public void EnemyDefeat () {
        // Destroy is deferred to the end of the frame, so the lines below still run.
        Destroy (gameObject);
        Instantiate (EnemyDefeatParticlesPrefab, EnDefPartic.position, EnDefPartic.rotation);
        if (i == 2) {
            Instantiate (OrbePrefab, SpawnOrbe.position, SpawnOrbe.rotation);
        }
        // Each defeat adds 30 experience.
        TrialPlayerScript.PlayerExp += 30;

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
        // Half-transparent for 2 seconds, which outlasts the 1 second knockback.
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
    }

}
