/*
 * Holds the game state in static floats that every script reads and writes through the class name,
 * and each physics step copies them into public instance fields so they can be watched in the
 * Inspector. Other scripts request a save by setting SaveGame to 1; the next FixedUpdate here sees
 * the request, clears it in Saving and logs a line.
 */
using UnityEngine;

public class GameStatusTrialScript : MonoBehaviour
{
    /// <summary>
    /// Static, so there is one value per field for the whole program, and they keep their values
    /// across scene loads.
    /// </summary>
    public static float playerHP;
    public static float playerArmor;
    public static float playerScore;
    public static float playerExperience;
    public static float playerLevel;
    public static float playerStage;
    public static float playerMunition;
    public static float playerMunitionB;
    public static float playerMunitionC;
    public static float playerMunitionD;
    public static float playerMunitionE;
    public static float playerMunitionType;
    public static float playerMunitionTypeB;
    public static float playerMunitionTypeC;
    public static float playerMunitionTypeD;
    public static float playerMunitionTypeE;
    public static float resourcesBoxA;
    public static float resourcesBoxB;
    public static float resourcesBoxC;
    public static float keyA;
    public static float keyB;
    public static float keyC;
    public static float keyD;
    public static float bossA;
    public static float playerPositionX;
    public static float playerPositionY;
    public static float OnStage;
    public static float MoveStages;
    
    /// <summary>
    /// Per-instance copies of the statics above. They are only written in FixedUpdate, so edits
    /// made to them in the Inspector are overwritten on the next physics step and never flow back.
    /// </summary>
    public float playerHPfloat;
    public float playerArmorfloat;
    public float playerScorefloat;
    public float playerExperiencefloat;
    public float playerLevelfloat;
    public float playerStagefloat;
    public float playerMunitionfloat;
    public float playerMunitionBfloat;
    public float playerMunitionCfloat;
    public float playerMunitionDfloat;
    public float playerMunitionEfloat;
    public float playerMunitionTypefloat;
    public float playerMunitionTypeBfloat;
    public float playerMunitionTypeCfloat;
    public float playerMunitionTypeDfloat;
    public float playerMunitionTypeEfloat;
    public float resourcesBoxAfloat;
    public float resourcesBoxBfloat;
    public float resourcesBoxCfloat;
    public float keyAfloat;
    public float keyBfloat;
    public float keyCfloat;
    public float keyDfloat;
    public float bossAfloat;
    public float playerPositionXfloat;
    public float playerPositionYfloat;
    public float OnStagefloat;
    public float MoveStagesfloat;
    /// <summary>
    /// Save request flag: 1 asks for a save, and Saving sets it back to 0.
    /// </summary>
    public static float SaveGame;
    public float SaveGamefloat;
    public static float Loaded;
    public float Loadedfloat;

       // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // The copy runs every step whether or not anything changed, so the mirrors lag the statics
        // by at most one fixed step.
        playerHPfloat = playerHP;
        playerArmorfloat = playerArmor;
        playerScorefloat = playerScore;
        playerExperiencefloat = playerExperience;
        playerLevelfloat = playerLevel;
        playerStagefloat = playerStage;
        playerMunitionfloat = playerMunition;
        playerMunitionBfloat = playerMunitionB;
        playerMunitionCfloat = playerMunitionC;
        playerMunitionDfloat = playerMunitionD;
        playerMunitionEfloat = playerMunitionE;
        playerMunitionTypefloat = playerMunitionType;
        playerMunitionTypeBfloat = playerMunitionTypeB;
        playerMunitionTypeCfloat = playerMunitionTypeC;
        playerMunitionTypeDfloat = playerMunitionTypeD;
        playerMunitionTypeEfloat = playerMunitionTypeE;
        resourcesBoxAfloat = resourcesBoxA;
        resourcesBoxBfloat = resourcesBoxB;
        resourcesBoxCfloat = resourcesBoxC;
        keyAfloat = keyA;
        keyBfloat = keyB;
        keyCfloat = keyC;
        keyDfloat = keyD;
        bossAfloat = bossA;
        playerPositionXfloat = playerPositionX;
        playerPositionYfloat = playerPositionY;
        OnStagefloat = OnStage;
        MoveStagesfloat = MoveStages;
        SaveGamefloat = SaveGame;
        
        // Checked after the mirror copy, so SaveGamefloat still shows 1 for the step in which the
        // request is handled.
        if(SaveGame == 1)
        {
            Saving();
        }
    }

    public void PassFloat()
    {
    
    }
    public void Saving()
    {
        // Clearing the flag means each request is handled once, because the check above sees 0
        // from then on.
        SaveGame = 0;
        Debug.Log("saving");
    }
}
