using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the player each physics step: input, movement and animation, shooting, HP and armour
/// bars, level, status panels and the copy of its state into GameStatusTrialScript. The static
/// fields outlive this object and keep their values when the scene reloads, so a new instance
/// starts from whatever the previous one left behind.
/// </summary>
public class TrialPlayerScript : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public BoxCollider2D colaider;
    public SpriteRenderer spriteRenderer;
    public Animator animator;

    [SerializeField]
    static float BC;
    [SerializeField]
    float BCfloat;

    public static bool OnAttack = false;
    public int i; // Destinado a ver si el jugador llego o no a su siguiente nivel

    public GameObject bulletPrefab;
    public Transform spawnBullet;
    public GameObject bulletCPrefab;

    /// <summary>
    /// Each static value has a matching instance "float" field, and FixedUpdate copies the static
    /// into it so it shows in the Inspector. Change the static, not the mirror, because the mirror
    /// is overwritten every step.
    /// </summary>
    public static float Bullet; // Variable que determina el tipo de munición para el HallaManHG
    public float Bulletfloat;
    public float BulletCfloat = 0f;
    public static float BulletC = 0f; // Variable que determina el tipo de munición para el PraCG

    public float playerStanding = 0f;
    public float Munitionfloat = 0f;
    public float MunitionBfloat = 0f;
    public static float MunitionB = 0f;
    public float MunitionCfloat = 0f;
    public static float MunitionC = 0f;
    public float MunitionDfloat = 0f;
    public static float MunitionD = 0f;
    public float MunitionEfloat = 0f;
    public static float MunitionE = 0f;
    public static float Munition = 100; // Cantidad de munición q tiene el henchman
    public static float speedLv5 = 3.5f; // Velocidad del henchman

    //Selector de Munición
    public float SetMunitionfloat = 0f;
    public static float SetMunition = 0f;

    public float playerHP; // Se inicializa de inmediato el valor del HP del jugador en 0
    public float playerActualArmor = 0f; // Se inicializa de inmediato el valor de la Armadura del jugador en 0
    private float actualState;
    private float armorState;

    // Player Stats
    public float rangeAttack = 7f;
    public float playerSpeed = 3f;
    public float speedLv5float;
    public static float speedStandard;
    public float speedStandardfloat;
    public static float playerPositionX;
    public float playerPositionXfloat;
    public static float playerPositionY;
    public float playerPositionYfloat;
    public float playermaxHP = 120f;
    public float playermaxArmor = 100f;
    private float speed = 2f; // Velocidad de la barra de salud en UI
    private float inicialSpeed = 100f;

    //GameStatus
    public static bool OnKnockBack; // Verifica si el jugador se encuentra aturdido
    public static bool PlayerKnockBack; // Solo verifica si el jugador esta siendo empujado hacia atras
    public static bool faceLeft = false;
    public static bool faceRight = false;
    public static bool faceUp = false;
    public static bool faceDown = false;
    public Image PlayerIdle;
    public Image PlayerHealth; //Barra de salud del jugador en Base.
    public Image PlayerCannon;
    public Image PlayerArmor; //Barra de armadura del jugador
    public Image PlayerHCG; //Imagen del HalfMetalCaleGomorrah
    public Text ScoreText;
    public Text ExperienceText;
    public Text actualHPText;
    public Text PowerText;
    public Text ArmorText;
    public Text actualLevelText;

    public Text MunitionText;
    public Text MunitionBText;
    public Text MunitionCText;
    public Text MunitionDText;
    public Text MunitionEText;



    public float PlayerScore = 0f;
    public static float Score = 0; // Nuestro puntaje y Exp. Los Enemigos dejaran Orbes q sumaran a nuestro Exp.
    private float PlayerAttack;
    private float PlayerActualLevel;

    public static float boxArmor = 0; // Variable que determina cuanta armadura le dara la caja al jugador
    public float boxArmorfloat = 0;
    public static float PlayerArmorStatus = 0; // Verificar el status de armadura para el CanHGR
    public float PlayerArmorStatusfloat = 0;
    public static float DamageType = 0; // Verificar los tipos de damage
    public float DamageTypeFloat = 0;
    public static float Recovering = 0; // Tipos de recuperación
    public float Recoveringfloat = 0;
    public static float PlayerLevel = 0; // Nivel del jugador
    public float PlayerLevelfloat = 0;
    public static float PlayerExp = 0; // Experiencia actual del jugador
    public float PlayerExpfloat = 0;
    public float NextLevel; // Siguiente nivel del jugador

    public Vector2 playerPosition; //Guarda la posición fija del jugador en x,y
    public Vector2 playerMoving; // Guarda la posición del jugador en movimiento en x,y
    public static float playerDirectional = 0;
    public float playerDirectionalfloat = 0;

    public static float canHG = 0; //Status del CanHalfGomorrah
    public float canHGfloat = 0;
    public static float cgType = 0; //Tipo de cg que el Henchman realizara

    public float cgTypefloat = 0;

    public GameObject cg1Panel; //Imagen/Panel del HalfMetalCaleGomorrah
    public GameObject cg2Panel;
    public GameObject cg3Panel;

    public GameObject cgPlayerArmorFullPanel; //Imagen/Panel del Status CG HenchMan Armor Full
    public GameObject cgPlayerArmorMediumPanel; //Imagen/Panel del Status CG HenchMan Armor Medium
    public GameObject cgPlayerArmorLowPanel; //imagen/Panel del Status CG HenchMan Armor Low

    public GameObject keyAPanel;
    public GameObject keyBPanel;
    public GameObject keyCPanel;
    public GameObject keyDPanel;
    public GameObject MunitionPanel;
    public GameObject MunitionBPanel;
    public GameObject MunitionCPanel;
    public GameObject MunitionDPanel;
    public GameObject MunitionEPanel;
    public static float OnHG = 0;
    public float OnHGfloat = 0;
    public static float ToEvent = 0;
    public float ToEventFloat = 0;
    public static float panelParticles = 0;
    public float panelParticlesFloat = 0;


    public AudioSource audioSource;
    public AudioClip soundDamage;
    public AudioClip soundSelectMunition;
    private bool selectMunitionPressed;
    public static float levelUP;
    public AudioClip soundReachLevel;
    private static float OnZone;
    public AudioClip Zone06sound;
    public AudioClip ZoneTPlantsound;
    public AudioClip ZoneBossExtrasound;
    public static float cgCooldown;
    public float cgCooldownfloat;
    public float SumaExperience = 20f;
    public GameObject DemoCompleted;
    public GameObject CanvasPrefab;
    public float ZoneSpeed = 1f;
    void Start()
    {
        DemoCompleted.SetActive(false);
        OnZone = 0;
        // These calls turn off collisions between layer 8 and layer 14, and between layer 10 and
        // layer 13, for the whole 2D physics world, not only for this object. The setting stays in
        // force until something turns it back on.
        Physics2D.IgnoreLayerCollision(8, 14, true);
        Physics2D.IgnoreLayerCollision(10, 13, true);
        canHG = 0;
        cgType = 0;
        ToEvent = 0;
        BC = 1;
        boxArmor = 0;
        DeactivePanels();

        //Reinicio de Munición HenchMan
        Bulletfloat = Bullet;
        BulletCfloat = BulletC;

        // Determinación del nivel del henchman
        if (PlayerLevel == 0 && PlayerExp == 0)
        {
            PlayerLevel = 1;
            PlayerLevelfloat = PlayerLevel;
            PlayerAttack = 10;
        }

        // Inicialización de barra de salud y armadura
        actualState = PlayerHealth.fillAmount;
        // actualState was just read from the same fill, so this call moves nothing. The real
        // target comes from RefreshHP below.
        PlayerHealth.fillAmount = Mathf.MoveTowards(PlayerHealth.fillAmount, actualState, Time.deltaTime * speed);

        armorState = PlayerArmor.fillAmount;
        PlayerArmor.fillAmount = Mathf.MoveTowards(PlayerArmor.fillAmount, armorState, Time.deltaTime * speed);

        // Restauración del HP y Armadura del jugador
        playerHP = playermaxHP;
        PlayerHealth.fillAmount = 1;
        PlayerHealth.fillAmount = playerHP / playermaxHP;
        RefreshHP(playerHP / playermaxHP);
        PlayerHealth.fillAmount = Mathf.MoveTowards(PlayerHealth.fillAmount, actualState, Time.deltaTime * inicialSpeed);

        playerActualArmor = playermaxArmor;
        PlayerArmor.fillAmount = 1;
        PlayerArmor.fillAmount = playerActualArmor / playermaxArmor;
        RefreshArmorPoints(playerActualArmor / playermaxArmor);
        PlayerArmor.fillAmount = Mathf.MoveTowards(PlayerArmor.fillAmount, armorState, Time.deltaTime * inicialSpeed);

        OnAttack = false; // El jugador no esta atacando
        PlayerKnockBack = false; // No es empujado hacia atras
        OnKnockBack = false; // No esta aturdido

        faceLeft = false;
        faceRight = true;
        faceUp = false;
        faceDown = false;

        // Aumento de la velocidad al obtener un nuevo nivel
        if (PlayerLevel >= 5 && PlayerLevel < 15)
        {
            speedStandard = speedLv5;
        }
        else
        {
            speedStandard = playerSpeed;
        }
        
        MunitionBPanel.SetActive(true);
        MunitionCPanel.SetActive(true);
        MunitionDPanel.SetActive(true);
        MunitionEPanel.SetActive(true);

        cgCooldown = 0;
        cgCooldownfloat = 0;
    }

    /// <summary>
    /// The order inside this method matters. Move sets playerMoving before the animation block
    /// compares it. The HP and armour controllers clamp values after the damage and pickups of the
    /// previous step. The floats are copied into GameStatusTrialScript once all changes for the
    /// step are done.
    /// </summary>
    private void FixedUpdate()
    {
       // Variables Flotantes
        boxArmorfloat = boxArmor;
   
        Munitionfloat = Munition;
        MunitionBfloat = MunitionB;
        MunitionCfloat = MunitionC;
        MunitionDfloat = MunitionD;
        MunitionEfloat = MunitionE;

        SetMunitionfloat = SetMunition;
        BCfloat = BC;

        canHGfloat = canHG;
        cgTypefloat = cgType;

        OnHGfloat = OnHG;
        ToEventFloat = ToEvent;

        BulletCfloat = BulletC;
        Bulletfloat = Bullet;

        speedLv5float = speedLv5;

        //------------------------MOVIMIENTO-------------------------
        PlayerDirectionalMove();
        Move();
        Attack();

        //------------------MUNICIÓN Y ELECTRICIDAD----------------------------
        BulletCooldown();
        SelectMunition();

        //------------------- NUEVO SISTEMA DE HP Y ARMADURA ---------------------
        PlayerHPController();
        PlayerArmorController();

        ResourcesArmorPoints();

        //--------------------STATUS DEL CANVAS--------------------
        PlayerStatusPanels();

        //--------------------GOMORRAH----------------------------
        cgController();

        typeofcg();

        //--------------------SISTEMA DE HALLAMAN----------------------------
        LevelController();

        LevelUPSoundController();

        //--------------------TEXTOS EN CANVAS----------------------------
        ScoreText.text = PlayerScore.ToString();
        ExperienceText.text = PlayerExp.ToString();
        actualHPText.text = playerHP.ToString();
        PowerText.text = PlayerAttack.ToString();
        ArmorText.text = playerActualArmor.ToString();
        actualLevelText.text = PlayerLevelfloat.ToString();

        MunitionText.text = Munitionfloat.ToString();
        MunitionBText.text = MunitionBfloat.ToString();
        MunitionCText.text = MunitionCfloat.ToString();
        MunitionDText.text = MunitionDfloat.ToString();
        MunitionEText.text = MunitionEfloat.ToString();


        // Guardado de los floats
        PlayerScore = Score;
        PlayerArmorStatusfloat = PlayerArmorStatus;
        DamageTypeFloat = DamageType;
        Recoveringfloat = Recovering;
        PlayerLevelfloat = PlayerLevel;
        PlayerExpfloat = PlayerExp;

        //Pase de floats a GameStatusScript
        GameStatusScriptPassFloats();

        // playerMoving is a point one unit ahead in the direction of the pressed key, set in Move.
        // Comparing it with the current position gives the walk direction without reading
        // rb2D.velocity. If no key is pressed, the two points are equal.
        playerPosition = new Vector2(transform.position.x , transform.position.y);
        //Mecanica nueva para las animaciones sin saturar el rb2d.velocity

        if (playerMoving.y > playerPosition.y && ToEvent == 0)
        {
            
            animator.SetBool("WalkUp", true);
            if(Input.GetKey("right"))
            {
                animator.SetBool("WalkRight", true);
                animator.SetBool("WalkUp", false);
            }
            else if (Input.GetKey("left") && ToEvent == 0)
            {
                animator.SetBool("WalkLeft", true);
                animator.SetBool("WalkUp", false);
            }
        }
        else if(playerMoving.y < playerPosition.y && ToEvent == 0)
        {
            animator.SetBool("WalkDown", true);
            if(Input.GetKey("right"))
            {
                animator.SetBool("WalkDown", false);
                animator.SetBool("WalkRight", true);
            }
            else if(Input.GetKey("left") && ToEvent == 0)
            {
                animator.SetBool("WalkDown", false);
                animator.SetBool("WalkLeft", true);
            }
        }
        else if(playerMoving.x < playerPosition.x && ToEvent == 0)
        {
            
            animator.SetBool("WalkLeft", true);
            if(Input.GetKey("up"))
            {
                animator.SetBool("WalkLeft", false);
                animator.SetBool("WalkUp", true);
            }
            else if(Input.GetKey("down"))
            {
                animator.SetBool("WalkLeft", false);
                animator.SetBool("WalkDown", true);
            }
        }
        else if(playerMoving.x > playerPosition.x && ToEvent == 0)
        {
            animator.SetBool("WalkRight", true);
            if(Input.GetKey("up"))
            {
                animator.SetBool("WalkRight", false);
                animator.SetBool("WalkUp",true);
            }
            else if(Input.GetKey("down") && ToEvent == 0)
            {
                animator.SetBool("WalkRight", false);
                animator.SetBool("WalkDown", true);
            }
        }

        if(Input.GetKey("right") && playerMoving.x>playerPosition.x && playerMoving.y>playerPosition.y && ToEvent == 0)
        {
            animator.SetBool("RightDiagonalMove", true);
        }
        else if(Input.GetKey("right") && playerMoving.x>playerPosition.x && playerMoving.y<playerPosition.y && ToEvent == 0)
        {
            animator.SetBool("RightDiagonalMove", true);
        }
        else
        {
            animator.SetBool("RightDiagonalMove", false);
        }

        if(playerMoving.x<playerPosition.x && playerMoving.y>playerPosition.y && ToEvent == 0)
        {
            animator.SetBool("LeftDiagonalMove", true);
        }
        else if(playerMoving.x<playerPosition.x && playerMoving.y<playerPosition.y && ToEvent == 0)
        {
            animator.SetBool("LeftDiagonalMove", true);
        }
        else
        {
            animator.SetBool("LeftDiagonalMove", false);
        }

        // When nothing moves on an axis, both walk flags for that axis are cleared, so the
        // animator drops back to the facing pose.
        if(playerMoving.x==playerPosition.x)
        {
            animator.SetBool("WalkLeft", false);
            animator.SetBool("WalkRight", false);
        }

        if(playerMoving.y==playerPosition.y)
        {
            animator.SetBool("WalkUp", false);
            animator.SetBool("WalkDown", false);
        }

        if(playerActualArmor == 0 && playerSpeed == 3)
        {
            playerSpeed = playerSpeed/2;
        }
        DungeonKeysPanels();

        // Experience is capped at 999.
        if (PlayerExp >= 999)
        {
            PlayerExp = 999;
        }

        // While OnZone is 1, the zone speed replaces the level-based speed. RestartSpeeds sets
        // OnZone back to 0 two seconds after entering the zone.
        if (OnZone == 1)
        {
            speedStandard = ZoneSpeed;
        }
        else if (OnZone == 0)
        {
            // Aumento de la velocidad al obtener un nuevo nivel
            if (PlayerLevel >= 5 && PlayerLevel < 15)
            {
                speedStandard = speedLv5;
            }
            else
            {
                speedStandard = playerSpeed;
            }
        }
        MoveDiagonal();
        cgCooldownfloat = cgCooldown;
    }

    /// <summary>
    /// Z is read with GetKey, so holding it fires again after each 0.5 s AttackCooldown. Ammo type
    /// 0 fires only with SetMunition 0. Type C fires only with BulletC 1 and SetMunition 2. The
    /// cooldown starts even when no shot is fired.
    /// </summary>
    private void Attack() //Lógica de ataque
    {
        if (Input.GetKey("z") && !OnAttack && ToEvent == 0)
        {
            if (Bullet == 0 && Munition > 0 && SetMunition == 0)
            {
                Instantiate(bulletPrefab, spawnBullet.position, spawnBullet.rotation);
                Munition--;
            }
            if (BulletC == 1 && MunitionC > 0 && SetMunition == 2)
            {
                Instantiate(bulletCPrefab, spawnBullet.position, spawnBullet.rotation);
                MunitionC--;
            }
            StartCoroutine(AttackCooldown());
        }
    }

    /// <summary>
    /// The vertical keys are handled first, then the horizontal ones, so with two keys held the
    /// facing flags and the pose end up horizontal. Up+left faces left, for example. Up has
    /// priority over down, and left over right.
    /// </summary>
    private void Move() //Lógica de movimiento
    {
        if(Input.GetKey("up") && ToEvent == 0)
        {
            rb2D.velocity = new Vector2(rb2D.velocity.x, speedStandard);
            faceUp = true;
            faceDown = false;
            faceLeft = false;
            faceRight = false;
            animator.SetBool("Up", true);
            animator.SetBool("Right", false);
            animator.SetBool("Left", false);
            animator.SetBool("Down", false);
        }
        else if(Input.GetKey("down") && ToEvent == 0)
        {
            rb2D.velocity = new Vector2(rb2D.velocity.x, -speedStandard);
            faceDown = true;
            faceUp = false;
            faceLeft = false;
            faceRight = false;
            animator.SetBool("Up", false);
            animator.SetBool("Right", false);
            animator.SetBool("Left", false);
            animator.SetBool("Down", true);
        }
        else
        {
            // With no vertical key held, that axis is set to playerStanding (0), so the body stops
            // at once instead of sliding.
            rb2D.velocity = new Vector2(rb2D.velocity.x, playerStanding);
        }

        if(Input.GetKey("left") && ToEvent == 0)
        {
            rb2D.velocity = new Vector2(-speedStandard, rb2D.velocity.y);
            // Flipping localScale mirrors the sprite and every child transform, spawnBullet
            // included, so shots leave from the side the player faces.
            transform.localScale = new Vector3(-1, 1, 1);
            faceLeft = true;
            faceRight = false;
            faceUp = false;
            faceDown =false;
            animator.SetBool("Up", false);
            animator.SetBool("Right", false);
            animator.SetBool("Left", true);
            animator.SetBool("Down", false);
        }
        else if(Input.GetKey("right") && ToEvent == 0)
        {
            rb2D.velocity = new Vector2(speedStandard, rb2D.velocity.y);
            transform.localScale = new Vector3(1, 1, 1);
            faceRight = true;
            faceLeft = false;
            faceUp = false;
            faceDown =false;
            animator.SetBool("Up", false);
            animator.SetBool("Right", true);
            animator.SetBool("Left", false);
            animator.SetBool("Down", false);
        }
        else
        {
            rb2D.velocity = new Vector2(playerStanding, rb2D.velocity.y);
        }

        // The look-ahead point follows the same priority: up, then down, then left, then right.
        // Only one axis is offset, even when two keys are held.
        if(Input.GetKey("up") && ToEvent == 0)
        {
            playerMoving = new Vector2(transform.position.x, transform.position.y+1);
        }
        else if(Input.GetKey("down") && ToEvent == 0)
        {
            playerMoving = new Vector2(transform.position.x, transform.position.y-1);
        }
        else if(Input.GetKey("left") && ToEvent == 0)
        {
            playerMoving = new Vector2(transform.position.x-1, transform.position.y);
        }
        else if(Input.GetKey("right") && ToEvent == 0)
        {
            playerMoving = new Vector2(transform.position.x+1, transform.position.y);
        }
        else
        {
            playerMoving = new Vector2(transform.position.x, transform.position.y);
        }
    }

    private void MoveDiagonal() //Lógica de movimiento diagonal
    {
        if(Input.GetKey("left") && Input.GetKey("up") && ToEvent == 0)
        {
            speedStandard = speedStandard/2;
            animator.SetBool("LeftDiagonalMove", true);
        }
        
        else if(Input.GetKey("left") && Input.GetKey("down") && ToEvent == 0)
        {
            speedStandard = speedStandard/2;
            animator.SetBool("LeftDiagonalMove", true);
        }
        else
        {
            animator.SetBool("LeftDiagonalMove", false);
        }
        
        if(Input.GetKey("right") && Input.GetKey("up") && ToEvent == 0)
        {
            speedStandard = speedStandard/2;
            animator.SetBool("RightDiagonalMove", true);
        }
        else if(Input.GetKey("right") && Input.GetKey("down") && ToEvent == 0)
        {
            speedStandard = speedStandard/2;
            animator.SetBool("RightDiagonalMove", true);
        }
        else
        {
            animator.SetBool("RightDiagonalMove", false);
        }
    }

    /// <summary>
    /// BC is 1 after Start, 2 while Z is going down, and 0 once Z is released.
    /// </summary>
    private void BulletCooldown()
    {
        if (Input.GetKeyDown("z"))
        {
            BC = 2;
        }
        if (Input.GetKeyUp("z"))
        {
            BC = 0;
        }
    }

    /// <summary>
    /// A press of C is kept from its frame until the next physics step reads it, so a frame
    /// without a step does not lose it and a frame with two steps does not count it twice.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown("c") && Time.timeScale > 0)
        {
            selectMunitionPressed = true;
        }
    }

    /// <summary>
    /// Each press of C steps SetMunition through 0 to 4. The step from 4 to 5 is wrapped back to 0
    /// within the same call.
    /// </summary>
    private void SelectMunition()
    {
        if(selectMunitionPressed)
        {
            selectMunitionPressed = false;
            SetMunition = SetMunition+1;
            audioSource.clip = soundSelectMunition;
            audioSource.Play();
        }
        if (SetMunition > 4)
        {
            SetMunition = 0;
        }
        if(BulletC == 1)
        {
            MunitionCPanel.SetActive(false);
        }
        
    }

    /// <summary>
    /// Armour of 75 or less allows a CG. Anything above 75 blocks it.
    /// </summary>
    private void cgController()//Verificar el status actual de Armor para poder activar el CanHalfGomorrah
    {
        if (playerActualArmor<= 75)
        {
            canHG = 1;
        }
        else
        {
            canHG = 0;
        }
    }


    /// <summary>
    /// cgType is set outside this class. A CG panel opens only while cgCooldown is 0, and
    /// deactivecgPanel sets it to 1 straight away, so one trigger cannot open the panel again on
    /// the next step.
    /// </summary>
    private void typeofcg()//Elección del tipo de HGC, para determinar las acciones.
    {
        if (canHG == 1 && ToEvent == 0 && cgCooldown == 0)
        {
            if (cgType == 1)
            {
                OnHG = 1;
                cg1Panel.SetActive(true);
                StartCoroutine(deactivecgPanel());
            }
            if (cgType == 2)
            {
                OnHG = 1;
                cg2Panel.SetActive(true);
                StartCoroutine(deactivecgPanel());
            }
            if (cgType == 3)
            {
                OnHG = 1;
                cg3Panel.SetActive(true);
                StartCoroutine(deactivecgPanel());
            }
        }
    }

    /// <summary>
    /// panelParticles records the panel shown: Full (0), Medium (1), Low (2). Medium and Low switch
    /// on once when the armour enters their range, from whichever panel was shown. Any panel that
    /// is open while OnHG is 1 gets hidden.
    /// </summary>
    private void PlayerStatusPanels()//Los diferentes status del canvas, y lo q pasa cuando se activa el CGH
    {
        if (OnHG == 1)
        {
            cgPlayerArmorFullPanel.SetActive(false);
            cgPlayerArmorMediumPanel.SetActive(false);
            cgPlayerArmorLowPanel.SetActive(false);
        }
        else
        {
            if (playerActualArmor >= 75 && OnHG == 0)//ArmorFull
            {
                cgPlayerArmorFullPanel.SetActive(true);
                cgPlayerArmorMediumPanel.SetActive(false);
                cgPlayerArmorLowPanel.SetActive(false);
                panelParticles = 0;
            }
            if (playerActualArmor < 75 && playerActualArmor >= 50 && OnHG == 0 && panelParticles !=1) //ArmorMedium
            {
                cgPlayerArmorFullPanel.SetActive(false);
                cgPlayerArmorMediumPanel.SetActive(true);
                cgPlayerArmorLowPanel.SetActive(false);
                panelParticles = 1;
                StartCoroutine(panelParticlesCooldown());
            }
            if (playerActualArmor < 50 && OnHG == 0 && panelParticles != 2) //ArmorLow
            {
                cgPlayerArmorFullPanel.SetActive(false);
                cgPlayerArmorMediumPanel.SetActive(false);
                cgPlayerArmorLowPanel.SetActive(true);
                panelParticles = 2;
                StartCoroutine(panelParticlesCooldown());
            }
        }

    }

    IEnumerator panelParticlesCooldown()//Cooldown exclusivo para el PanelParticles, particula que indica cuando el status de HalfGCInput esta activo.
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Timeline: at 0 s the cooldown turns on. At 3 s the panels close, cgType goes back to 0, and
    /// OnHG and ToEvent reset. At 6 s the cooldown turns off.
    /// </summary>
    IEnumerator deactivecgPanel()//Cooldown de activacion del CanvasGomorrah.
    {
        cgCooldown = 1;
        yield return new WaitForSeconds(3f);
        cg1Panel.SetActive(false);
        cg2Panel.SetActive(false);
        cg3Panel.SetActive(false);
        cgType = 0;
        OnHG = 0;
        ToEvent = 0;
        yield return new WaitForSeconds(3f);
        cgCooldown = 0;
    }

    /// <summary>
    /// The three CG panels must be hidden at Start, because typeofcg only ever turns them on and
    /// this coroutine is the only thing that turns them off.
    /// </summary>
    private void DeactivePanels()//Desactivar siempre los Panels del CGH para que no aparezcan al inicio.
    {
        cg1Panel.SetActive(false);
        cg2Panel.SetActive(false);
        cg3Panel.SetActive(false);
    }

    /// <summary>
    /// Each key panel follows its flag in GameStatusTrialScript on every step. A value of 1 shows
    /// the panel, and any other value hides it.
    /// </summary>
    private void DungeonKeysPanels() // Llaves q sirven para el Puzzle COV
    {
        if (GameStatusTrialScript.keyA == 1)
        {
            keyAPanel.SetActive(true);
        }
        else
        {
            keyAPanel.SetActive(false);
        }

        if (GameStatusTrialScript.keyB == 1)
        {
            keyBPanel.SetActive(true);
        }
        else
        {
            keyBPanel.SetActive(false);
        }

        if (GameStatusTrialScript.keyC == 1)
        {
            keyCPanel.SetActive(true);
        }
        else
        {
            keyCPanel.SetActive(false);
        }

        if (GameStatusTrialScript.keyD == 1)
        {
            keyDPanel.SetActive(true);
        }
        else
        {
            keyDPanel.SetActive(false);
        }
    }

    /// <summary>
    /// The last matching check wins, so the checks further down override the ones above. Up alone
    /// gives 1, down gives 2, left gives 3 and right gives 4. Up+left ends at 3 and up+right at 4,
    /// because the plain left and right checks come last. With no key held, the previous value
    /// stays.
    /// </summary>
    private void PlayerDirectionalMove()
    {
        if (Input.GetKey("up"))
        {
            playerDirectional = 1;
            if (Input.GetKey("left"))
            {
                playerDirectional = 6;
            }
        }
        
        if (Input.GetKey("left"))
        {
            playerDirectional = 1;
            if (Input.GetKey("up"))
            {
                playerDirectional = 6;
            }
        }

        if (Input.GetKey("up"))
        {
            playerDirectional = 1;
            if (Input.GetKey("right"))
            {
                playerDirectional = 7;
            }
        }

        if (Input.GetKey("right"))
        {
            playerDirectional = 1;
            if (Input.GetKey("up"))
            {
                playerDirectional = 7;
            }
        }

        if (Input.GetKey("down"))
        {
            playerDirectional = 2;
        }

        if (Input.GetKey("left"))
        {
            playerDirectional = 3;
        }
        
        if (Input.GetKey("right"))
        {
            playerDirectional = 4;
        }
    }

    /// <summary>
    /// The thresholds are strict, so 37 exp is still level 1 and 38 is level 2. For example, 60 exp
    /// passes 37 and 52, which gives level 3. This method never sets a level above 5 and never
    /// lowers one.
    /// </summary>
    private void LevelController()// Detectar los puntos de EXP para poder determinar el siguiente nivel del henchman
    {
        if (PlayerExp > 37f)
        {
            PlayerLevel = 2;
        }
        if (PlayerExp > 52f)
        {
            PlayerLevel = 3;
        }
        if (PlayerExp > 68f)
        {
            PlayerLevel = 4;
        }
        if (PlayerExp > 82f)
        {
            PlayerLevel = 5;
        }
    }

    /// <summary>
    /// HP lost per hit: enemy contact 2, enemy attack 3, boss attack 5, boss contact 10, enemy
    /// projectile 1, boss projectile 6. Each call also sets the bar target to the new fraction.
    /// </summary>
    private void DownHP()
    {
        playerHP = playerHP - 2;
        RefreshHP(playerHP / playermaxHP);
    }
    private void DownHPE()
    {
        playerHP = playerHP - 3;
        RefreshHP(playerHP / playermaxHP);
    }
    private void DownHPP()
    {
        playerHP = playerHP - 5;
        RefreshHP(playerHP / playermaxHP);
    }
    private void DownHPBs()
    {
        playerHP = playerHP -10;
        RefreshHP(playerHP / playermaxHP);
    }
    private void DownHPEP()
    {
        playerHP--;
        RefreshHP(playerHP / playermaxHP);
    }

    private void DownHPBP()
    {
        playerHP = playerHP - 6;
        RefreshHP(playerHP / playermaxHP);
    }
    /// <summary>
    /// Healing adds 15 only while HP is below 120. For example, 110 + 15 = 125, which
    /// PlayerHPController clamps to 120 on the next step.
    /// </summary>
    private void RecoverHP()
    {
        if(playerHP >= 120)
        {
            playerHP = playerHP + 0;
        }
        else
        {
            playerHP = playerHP + 15;
            RefreshHP(playerHP / playermaxHP);
        }
    }
    /// <summary>
    /// At 0 HP or below, the demo-end sequence starts. Any other hit plays the damage sound.
    /// </summary>
    private void CheckHP()
    {
        if(playerHP <= 0)
        {
            StartCoroutine(DemoComplete());
        }
        else
        { 
            audioSource.clip = soundDamage;
            audioSource.Play();
        }
    }
    /// <summary>
    /// Armour lost by DamageType: 1 costs 1, 2 costs 5, 3 costs 10, 4 costs 15, 5 costs 25, 6 costs
    /// 35. Any other value changes nothing apart from refreshing the bar target.
    /// </summary>
    private void DownArmorPoints()
    {
        if (DamageType == 1)
        {
        playerActualArmor = playerActualArmor - 1;
        }
        if (DamageType == 2)
        {
            playerActualArmor = playerActualArmor - 5;
        }
        if (DamageType == 3)
        {
            playerActualArmor = playerActualArmor - 10;
        }
        if (DamageType == 4)
        {
            playerActualArmor = playerActualArmor - 15;
        }
        if (DamageType == 5)
        {
            playerActualArmor = playerActualArmor - 25;
        }
        if (DamageType == 6)
        {
            playerActualArmor = playerActualArmor - 35;
        }
        RefreshArmorPoints(playerActualArmor / playermaxArmor);
    }
    private void DownArmorPointsZone()
    {
        playerActualArmor = playerActualArmor - 5;
        RefreshArmorPoints(playerActualArmor / playermaxArmor);
    }
    /// <summary>
    /// A box value is used once and then reset to 0, so one pickup gives 10, 20 or 50 armour a
    /// single time. PlayerArmorController clamps the total to 100.
    /// </summary>
    private void ResourcesArmorPoints()
    {
        if (boxArmor == 1)
        {
            playerActualArmor = playerActualArmor + 10;
            boxArmor = 0;
        }
        if (boxArmor == 2)
        {
            playerActualArmor = playerActualArmor + 20;
            boxArmor = 0;
        }
        if (boxArmor == 3)
        {
            playerActualArmor = playerActualArmor + 50;
            boxArmor = 0;
        }

        RefreshArmorPoints(playerActualArmor / playermaxArmor);
    }
    /// <summary>
    /// Repair adds 10 only while armour is below 100.
    /// </summary>
    private void RecoverArmorPoints()
    {
        if(playerActualArmor >= 100)
        {
            playerActualArmor=playerActualArmor+0;
        }
        else
        {
            playerActualArmor = playerActualArmor + 10;
            RefreshArmorPoints(playerActualArmor/playermaxArmor);
        }
    }
    /// <summary>
    /// Status 0 covers armour above 75 up to 100, status 1 covers above 50 up to 75, and status 2
    /// covers above 0 up to 50. At exactly 0, the previous status stays.
    /// </summary>
    private void CheckArmorPoints()
    {
        if(playerActualArmor <=100 && playerActualArmor >75)
        {
            PlayerArmorStatus = 0;
        }
        if(playerActualArmor <= 75 && playerActualArmor >50)
        {
            PlayerArmorStatus = 1;
        }
        if(playerActualArmor <= 50 && playerActualArmor >0)
        {
            PlayerArmorStatus = 2;
        }
    }
    /// <summary>
    /// This only sets the target. PlayerHPController moves the fill 2 units of fill per second, so
    /// a full drain takes 0.5 s.
    /// </summary>
    public void RefreshHP(float healthPercentage)
    {
        actualState = healthPercentage;
    }
    public void RefreshArmorPoints(float armorPercentage) 
    {
        armorState = armorPercentage;
    }
        
    /// <summary>
    /// The bar moves first, then HP is clamped to 0 to 120. The clamp does not reset the bar
    /// target, so it keeps the fraction of the value before clamping.
    /// </summary>
    private void PlayerHPController()// Barra de salud JUGADOR (Base)
    {
        if (PlayerHealth.fillAmount != actualState)
        {
            PlayerHealth.fillAmount = Mathf.MoveTowards(PlayerHealth.fillAmount, actualState, Time.deltaTime * speed);
        }
        if(playerHP>=120)
        {
            playerHP = 120;
        }
        if(playerHP<0)
        {
            playerHP = 0;
        }
    }

    /// <summary>
    /// Same pattern as the HP bar, with armour clamped to 0 to 100.
    /// </summary>
    private void PlayerArmorController()// Barra de Salud JUGADOR (Armadura del jugador)
    {
        if (PlayerArmor.fillAmount != armorState)
        {
            PlayerArmor.fillAmount = Mathf.MoveTowards(PlayerArmor.fillAmount, armorState, Time.deltaTime * speed);
        }
        if (playerActualArmor>=100)
        {
            playerActualArmor = 100;
        }
        if (playerActualArmor<= 0)
        {
            playerActualArmor = 0;
        }
    }

    /// <summary>
    /// Adds a fixed 20 experience per call.
    /// </summary>
    private void AddExperience()
    {
        PlayerExp = PlayerExp + 20;
    }

    private void ACheckPlayerExperince() //Verificar si el jugador llega a su siguiente nivel
    {
    }


    private void CheckPlayerExperince()// Verificar la experiencia del jugador para subir de nivel
    {

        // With SumaExperience at 20, this level-up happens only at exactly 21 exp. The next-level
        // formula gives 21 + (40 + 20 + 3) = 84.
        if (PlayerExp == (SumaExperience) + 1)
        {
            PlayerLevel = PlayerLevel + 1;
            i = i + 1;
        }
        if (i == i + 1)
        {
            NextLevel = PlayerExp + ((SumaExperience * 2) + SumaExperience + 3);
        }
        if (PlayerExp >= NextLevel)
        {
            PlayerLevel = PlayerLevel + 1;
            i = i + 1;
        }
        if (PlayerLevel < 5)
        {

            playermaxArmor = 100;
        }

        
    }

    /// <summary>
    /// Adds 20 score per orb.
    /// </summary>
    private void AddScore()
    {
        Score = Score + 20;
    }
    private void CheckPlayerScore()
    {

    }

    /// <summary>
    /// PlayerKnockBack clears after 2 s and OnKnockBack after 3 s. Until then, every damage and
    /// pickup trigger is ignored.
    /// </summary>
    IEnumerator KnockBack() //Empuje generado por impacto con enemigos, aturdimiento del henchman
    {
        yield return new WaitForSeconds(2f);
        PlayerKnockBack = false;
        yield return new WaitForSeconds(1);
        OnKnockBack = false;
    }

    /// <summary>
    /// Blocks Attack for 0.5 s between shots.
    /// </summary>
    IEnumerator AttackCooldown() //Enfriamiento entre ataques del Henchman (ataque de bala)
    {
        OnAttack = true;
        yield return new WaitForSeconds(.5f);
        OnAttack = false;
    }

    /// <summary>
    /// Heals 5 HP once after a 0.5 s wait, and only if Recovering was 1 when the coroutine started.
    /// </summary>
    IEnumerator OnRecoveryZone() // Recuperacion de HP en zona de reparación
    {
        if (Recovering == 1)
        {
            yield return new WaitForSeconds(.5f);
            playerHP = playerHP + 5;
        }
    }

    /// <summary>
    /// Leaving an enemy puts playerSpeed back to 3, but only when the player is not stunned.
    /// </summary>
    void OnTriggerExit2D(Collider2D coll) //Al dejar de tocar a un enemigo se le devuelve su velocidad original al HallaManHG
    {
        if (coll.CompareTag("Enemy") && !OnKnockBack)
        {
            playerSpeed = 3;
        }
    }

    /// <summary>
    /// Each hit runs in this order: HP loss, HP check (which can start the end of the demo), armour
    /// loss, status update, then the stun and fade. EProjectil and BProjectil reuse DamageType 4,
    /// so both cost 15 armour. Because OnKnockBack is set by the first matching tag, only one hit
    /// counts while the stun lasts.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)//Lógica OnTriggerEnter, daños, orbes, bonos y lugares 
    {
        if (col.CompareTag("Enemy") && !OnKnockBack) //Verificar si el jugador choca con un enemigo
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 1;
            DownHP();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }
        if (col.CompareTag("EnemyAttack") && !OnKnockBack) //Verificar si el jugador choca con el ataque de un enemigo
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 2;
            DownHPE();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }
        if (col.CompareTag("BossEnemy") && !OnKnockBack) //Verificar si el jugador choca con un enemigo Boss
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 3;
            DownHPBs();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }

        if (col.CompareTag("BossEnemyAttack") && !OnKnockBack) //Verificar si el jugador choca con el ataque de un enemigo Boss
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 4;
            DownHPP();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }
        if (col.CompareTag("EProjectil") && !OnKnockBack) //Verificar si el jugador choca con la bala de un enemigo
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 4;
            DownHPEP();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }
        if (col.CompareTag("BProjectil") && !OnKnockBack) //Verificar si el jugador choca con la bala de un enemigo Boss
        {
            PlayerKnockBack = true;
            OnKnockBack = true;
            DamageType = 4;
            DownHPBP();
            CheckHP();
            DownArmorPoints();
            CheckArmorPoints();
            StartCoroutine(KnockBack());
            StartCoroutine(ChangeColorIdle());
        }
       
        
        if (col.CompareTag("RecoveryArmor") && !OnKnockBack)//Verificar si el jugador ha recogido alguna caja con la armadura recuperada
        {
            RecoverArmorPoints();
            CheckArmorPoints();
        }

        if (col.CompareTag("Orbe") && !OnKnockBack)//Verificar si el jugador ha recogido algún orbe
        {
            AddScore();
        }

        // The zone applies only while OnZone is 0, so standing in it costs 5 armour at most once
        // every 2 s.
        if (col.CompareTag("Zone06") && OnZone == 0)//Verificar si el jugador a entrado en la Zona06 (quita parte de la armadura y velocidad)
        {
            DownArmorPointsZone();
            CheckArmorPoints();
            StartCoroutine(RestartSpeeds());
            OnZone = 1;

        }
    }

    /// <summary>
    /// Two seconds after the zone hit, the base speeds go back to their start values and the zone
    /// flag clears.
    /// </summary>
    IEnumerator RestartSpeeds()// Cooldown para reactivar la velocidad original del jugador cuando ha dejar la zona06
    {
        yield return new WaitForSeconds(2);
        playerSpeed = 3;
        speedLv5 = 3.5f;
        OnZone = 0;

    }

    public void LevelUPSound()
    {
        audioSource.clip = soundReachLevel;
        audioSource.Play();
    }
    /// <summary>
    /// The level-up sound plays once on reaching level 5. levelUP resets only when the level is
    /// none of 5, 10, 15 or 20.
    /// </summary>
    public void LevelUPSoundController()
    {
        if (PlayerLevel != 5 && PlayerLevel != 10 && PlayerLevel != 15 && PlayerLevel != 20)
        {
            levelUP = 0;
        }
        if (PlayerLevel == 5 && levelUP == 0)
        {
            LevelUPSound();
            levelUP = 1;
        }
    }

    void DrawOnGizmos()// Rango de ataque
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, rangeAttack);
    }
    
    /// <summary>
    /// The sprite shows at alpha 75/255 (about 0.29) for 3 s, the same length as the 3 s stun in
    /// KnockBack.
    /// </summary>
    IEnumerator ChangeColorIdle()// Cambia la transparencia del sprite del jugador tras recibir daño
    {
        spriteRenderer.color = new Color(1f, 1f, 1f, 75f / 255f);
        yield return new WaitForSeconds(3f);
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// ToEvent set to 1 freezes movement, shooting and CG input. After 0.1 s the end panel replaces
    /// the canvas, and 3 s later the game quits. Application.Quit does nothing inside the Unity
    /// editor.
    /// </summary>
    IEnumerator DemoComplete()
    {
        ToEvent = 1;
        yield return new WaitForSeconds(0.1f);
        DemoCompleted.SetActive(true);
        CanvasPrefab.SetActive(false);
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }

    /// <summary>
    /// Sends this step's final values to the static fields in GameStatusTrialScript. It must run
    /// after the HP and armour clamps, so the copied values are already inside their ranges.
    /// </summary>
    private void GameStatusScriptPassFloats() //Pase a los floats de Variables a el codigo GameStatusScript Usado para PlayerScore, PlayerLevel, PlayerHP, etc.
    {
        GameStatusTrialScript.playerHP = playerHP;
        GameStatusTrialScript.playerArmor = playerActualArmor;
        GameStatusTrialScript.playerScore = Score;
        GameStatusTrialScript.playerExperience = PlayerExp;
        GameStatusTrialScript.playerLevel = PlayerLevel;
        GameStatusTrialScript.playerMunition = Munitionfloat;
        GameStatusTrialScript.playerMunitionB = MunitionBfloat;
        GameStatusTrialScript.playerMunitionC = MunitionCfloat;
        GameStatusTrialScript.playerMunitionD = MunitionDfloat;
        GameStatusTrialScript.playerMunitionE = MunitionEfloat;
        GameStatusTrialScript.playerMunitionType = Bulletfloat;
        GameStatusTrialScript.playerMunitionTypeC = BulletCfloat;
    }
}
