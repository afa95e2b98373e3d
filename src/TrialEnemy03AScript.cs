using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stays in place and fires a bullet every 2.5 seconds while the player is within rangeShoot. Range
/// checks use the transform position.
/// </summary>
public class TrialEnemy03AScript : MonoBehaviour {

    public Collider2D colaider;

    public Animator animator;
    public SpriteRenderer spriteRenderer;

    public float rangeClose = 1f;
    public float rangeShoot = 3f;
    public float rangeAttack = 5f;

    public float playerPos;
    public Transform player;
    //vida del enemigo
    public float actualHP;
    public float MaxHP = 12f;

    /// <summary>
    /// OnRange is static and shared by all instances. OnAttack is this enemy's own cooldown.
    /// </summary>
    public static bool OnRange;
    public bool OnAttack;

    //Particula de explocion de enemigo
    public GameObject EnemyDefeatParticlesPrefab;
    public Transform EnDefPartic;
    public Transform PointImpact;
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
    public Transform ProjectilSpawn;
    public GameObject Enemy03BulletPrefab;

    //audio
    public AudioSource audioSource;
    public AudioClip soundDamage;

    // Start is called before the first frame update
    void Start () {

        // Turns off collisions between layers 9 and 10 for the whole physics world.
        Physics2D.IgnoreLayerCollision (9, 10, true);
        actualHP = MaxHP;

    }

    void FixedUpdate () {
        playerPos = Vector2.Distance (player.position, transform.position);

        // Only a distance strictly below rangeShoot (default 3) triggers an attack. rangeAttack
        // appears only in the gizmos.
        if (playerPos < rangeShoot && !OnAttack && TrialPlayerScript.ToEvent == 0) {
            Attack ();

        }

        // A new coroutine starts on every physics tick, so many of them overlap while writing i.
        StartCoroutine (RandomizeDrop ());
    }

    void Attack () {
        OnAttack = true;
        Instantiate (Enemy03BulletPrefab, ProjectilSpawn.position, ProjectilSpawn.rotation);

        StartCoroutine (CanAttack ());
    }

    IEnumerator CanAttack () {
        yield return new WaitForSeconds (2.5f);
        OnAttack = false;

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
            TrialPlayerScript.cgType = 3;
        }
    }

    /// <summary>
    /// Damage per tag against MaxHP 12: Bullet 1, B 2, C 3, D 3, E 9. For example, four C hits
    /// bring it to exactly 0, which defeats it.
    /// </summary>
    public void DownHP () {
        actualHP -= 1;
    }

    public void DownHPb () {
        actualHP -= 2;
    }

    public void DownHPc () {
        actualHP -= 3;
    }

    public void DownHPd () {
        actualHP -= 3;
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
        // Each defeat adds 35 experience.
        TrialPlayerScript.PlayerExp += 35;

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
        spriteRenderer.color = new Color (1f, 1f, 1f, 0.29411766f);
        // The flash lasts 1 second here, the same length as the knockback.
        yield return new WaitForSeconds (1);
        spriteRenderer.color = new Color (1f, 1f, 1f, 1);
    }

    //Dibuja el rango en la escena se mueve dependiendo del enemigo
    void OnDrawGizmos () {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere (transform.position, rangeShoot);
        Gizmos.DrawWireSphere (transform.position, rangeClose);
        Gizmos.DrawWireSphere (transform.position, rangeAttack);

    }

}
