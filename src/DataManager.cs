using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using System.Text;

/// <summary>
/// This class is responsible for storing game meta data which makes the game progress and more.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    //Private variables
    private float levelMoney; //This variables used to store money inside a level and cleared once we are done with level but there total money saved inside weaponDataInfo.

    /*For storing the game data amd settings we have used Easy Save library and it provides API to save any type of data
     * as key value pain. (Now we are using JSON file format to store data)
     */
    private ES2Settings settings;
    //***************************//

    //file info
    private string fileName = "data.txt"; //Saving file name using relative path
    private string path = "/DataBase/";
    private string pass = "<encryption-password>"; //Password for encrypting file 
    //***************************//

    internal AllienAttackData alienAttackData; //Saving and reading game data with the help of alienAttackData object.
    internal AllienAttackChristmasData alienAttackChristmasData;
    internal AlienAttackTutorialData alienAttackTutorialData;

    /// <summary>
    /// This function get called when system first start before Start function.
    /// </summary>
    private void Awake()
    {
        // Loads or creates all three saved blobs before any other script's Start can read the
        // properties below, which dereference the data objects without null checks.
        InitilizeData();
    }

    
    /// <summary>
    /// Runs once per frame
    /// </summary>
    void Update()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.F))
        {
            // In a development build, pressing F overwrites all three saved blobs with fresh
            // defaults and writes them out, discarding progress; it also resets the volume and
            // prompt settings kept in PlayerPrefs.
            InitializeDataTemplate();
            WriteData();

            InitializeChristmasDataTemplate();
            WriteChristmasData();

            InitializeTutorialDataTemplate();
            WriteTutorialData();
        }
    }

    /// <summary>
    /// This function initializes data file or create a new one if not exists.
    /// </summary>
    public void InitilizeData()
    {
        // The three keys are checked and created independently, so a missing tutorial blob is
        // rebuilt without touching existing level progress.
        bool exists = false;

        //Save game data
        settings = new ES2Settings(); //Constructing ES2Setting objct
        // All three keys share these settings, so changing the password or encryption flag makes
        // existing saves unreadable; the read methods then replace them with defaults.
        settings.saveLocation = ES2Settings.SaveLocation.File; //Setting save location as file.
        settings.encrypt = true;
        settings.encryptionPassword = pass;

        // "aadata", "aachristmasdata" and "aatutorialdata" are the storage keys; renaming one here
        // without renaming it in the matching read and write methods orphans the old save.
        exists = ES2.Exists("aadata", settings);
        //check file exists or not.
        if (exists)
        {
            //Read data from the file.
            ReadData();
            // Runs only on the path that loaded an existing save, before stars are announced, so
            // any migration added there is seen by star listeners.
            CompareNewData();
            // Star listeners are notified only when a save was loaded; a fresh template raises no
            // star event here.
            GameEvents.RaiseOnStarUpdated(alienAttackData.totalStars);
        }
        else
        {
            //create data template
            InitializeDataTemplate();
            // Writing the template straight away means the next launch takes the read path even if
            // the player changes nothing.
            WriteData();
        }

        exists = ES2.Exists("aachristmasdata", settings);
        if (exists)
        {
            ReadChristmasData();
        }
        else
        {
            // The gift dictionary must exist before SetFreeGiftDate or GetFreeGiftStatus is
            // called.
            InitializeChristmasDataTemplate();
            WriteChristmasData();
        }

        exists = ES2.Exists("aatutorialdata", settings);
        if(exists)
        {
            ReadTutorialData();
        }
        else
        {
            // Tutorial defaults have six entries, which bounds the level numbers accepted by
            // GetIngameTutorial and SetIngameTutorial.
            InitializeTutorialDataTemplate();
            WriteTutorialData();
        }
    }

    /// <summary>
    /// Get or set total number of startZ
    /// </summary>
    public int totalStars
    {
        get { return alienAttackData.totalStars; }
        set
        {
            // Stars are clamped to 0..100000, so spending more than the player has leaves 0
            // instead of a negative total; every change is saved and announced.
            alienAttackData.totalStars = Mathf.Clamp(value, 0, 100000);
            WriteData();
            GameEvents.RaiseOnStarUpdated(alienAttackData.totalStars);
        }
    }

    /// <summary>
    /// This variable store money data inside a level, due to floating issue we are rounding the value and save.
    /// </summary>
    public float totalMoney
    {
        get { return levelMoney; }
        set
        {
            // Level money is clamped to 0..100000 and rounded to a whole number, e.g. 12.6 becomes
            // 13 and -5 becomes 0. It is kept only in memory and never written by WriteData.
            levelMoney = (float)(Math.Round(Mathf.Clamp(value, 0f, 100000f), 0));
            GameEvents.RaiseOnMoneyUpdated(levelMoney);
        }
    }

    /// <summary>
    /// This function sets wave weapon unlock status.
    /// </summary>
    public bool isWaveWeaponUnlocked
    {
        // Each saved flag setter below writes the whole data blob, so setting several in a row
        // writes the file once per setter.
        get { return alienAttackData.isWaveWeaponUnlocked; }
        set
        {
            alienAttackData.isWaveWeaponUnlocked = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets money power unlock status.
    /// </summary>
    public bool isMoneyPowerUnlocked
    {
        get { return alienAttackData.isMoneyPowerUnlocked; }
        set
        {
            alienAttackData.isMoneyPowerUnlocked = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets weapon upgrade option available status.
    /// </summary>
    public bool isWeaponUpgradeAvailable
    {
        get { return alienAttackData.isWeaponUpgradeAvailable; }
        set
        {
            alienAttackData.isWeaponUpgradeAvailable = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets if the players have unlocked Levels from 12 to 20 
    /// </summary>
    public bool isLevel12To20Unlocked
    {
        get { return alienAttackData.isLevel12To20Unlocked; }
        set
        {
            alienAttackData.isLevel12To20Unlocked = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets music volume.
    /// </summary>
    public float musicVolume
    {
        // Volume and prompt settings live in PlayerPrefs, outside the encrypted save, so they
        // survive a reset of the save file. A missing key reads as 0.
        get { return PlayerPrefs.GetFloat("AAMusicVolume"); }
        set { PlayerPrefs.SetFloat("AAMusicVolume", value); }
    }

    /// <summary>
    /// This function sets sound volume.
    /// </summary>
    public float soundVolume
    {
        get { return PlayerPrefs.GetFloat("AASoundVolume"); }
        set { PlayerPrefs.SetFloat("AASoundVolume", value); }
    }

    /// <summary>
    /// This function sets if game has played loader tutorial or not.
    /// </summary>
    public bool tutorial
    {
        get { return alienAttackData.tutorial; }
        set
        {
            alienAttackData.tutorial = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets if game has played small strategy view tutorial or not.
    /// </summary>
    public bool smallTutorial
    {
        get { return alienAttackTutorialData.smallTutorial; }
        set
        {
            alienAttackTutorialData.smallTutorial = value;
            WriteTutorialData();
        }
    }

    /// <summary>
    /// This function gives status if game has advised to share the game on FB.
    /// </summary>
    public string shareOnFBAdvised
    {
        // Stored as the strings "true"/"false" rather than a bool; a missing key reads as an empty
        // string.
        get { return PlayerPrefs.GetString("AAShareOnFBAd"); }
        set { PlayerPrefs.SetString("AAShareOnFBAd", value); }
    }

    /// <summary>
    /// This function gives theme count if game has asked RateUs or not.
    /// </summary>
    public string rateUsAskedThemeCount
    {
        // Kept as a numeric string, initialised to "0" by the data template; callers must parse
        // it.
        get { return PlayerPrefs.GetString("AARateUSThemeCount"); }
        set { PlayerPrefs.SetString("AARateUSThemeCount", value); }
    }

    /// <summary>
    /// This function sets or gets if the game has been rated or not.
    /// </summary>
    public bool isAppReated
    {
        get { return alienAttackData.isAppRated; }
        set 
        {
            alienAttackData.isAppRated = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function sets if ads is on in device or not.
    /// </summary>
    public bool isAd
    {
        get { return alienAttackData.isAd; }
        set 
        {
            alienAttackData.isAd = value;
            WriteData();
        }
    }

    /// <summary>
    /// This function gets give status for feedback given or not.
    /// </summary>
    public bool isFeedbackGiven
    {
        // Only the presence of the key is tested, so the assigned value is ignored: any
        // assignment, including false, makes this read true from then on.
        get { return PlayerPrefs.HasKey("AAFeedback"); }
        set { PlayerPrefs.SetString("AAFeedback", "true"); }
    }

    /// <summary>
    /// This function gets give status for liking of FB page or not.
    /// </summary>
    public bool isFBLiked
    {
        // Same rule as isFeedbackGiven: once set, the key exists and this stays true whatever
        // value was assigned.
        get { return PlayerPrefs.HasKey("AAFBLike"); }
        set { PlayerPrefs.SetString("AAFBLike", "true"); }
    }

    //*************************************GET SET END ********************************
    
    /// <summary>
    /// This function sets level of upgrade for a weapon.
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="upgradeLevel"></param>
    public void SetWeaponUpgrade(WeaponType weaponType, int upgradeLevel)
    {
        // Weapon types outside these six are not stored, but the data is still written.
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                alienAttackData.laserWeaponUpgradeLevel = upgradeLevel;
                break;
            case WeaponType.FlameWeapon:
                alienAttackData.flameWeaponUpgradeLevel = upgradeLevel;
                break;
            case WeaponType.FreezerWeapon:
                alienAttackData.frezzerWeaponUpgradeLevel = upgradeLevel;
                break;
            case WeaponType.MissileGunWeapon:
                alienAttackData.missileGunWeaponUpgradeLevel = upgradeLevel;
                break;
            case WeaponType.TankWeapon:
                alienAttackData.tankWeaponUpgradeLevel = upgradeLevel;
                break;
            case WeaponType.WaveWeapon:
                alienAttackData.waveWeaponUpgradeLevel = upgradeLevel;
                break;
            default:
                break;
        }
        WriteData(); //Save the data
    }

    /// <summary>
    /// This function gets level of upgrade for a weapon.
    /// </summary>
    /// <param name="weaponType"></param>
    /// <returns></returns>
    public int GetWeaponUpgrade(WeaponType weaponType)
    {
        // -1 is returned for a weapon type with no stored level, so callers can tell it apart from
        // the saved default of 0.
        int upgradeLevel = -1;
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                upgradeLevel = alienAttackData.laserWeaponUpgradeLevel;
                break;
            case WeaponType.FlameWeapon:
                upgradeLevel = alienAttackData.flameWeaponUpgradeLevel;
                break;
            case WeaponType.FreezerWeapon:
                upgradeLevel = alienAttackData.frezzerWeaponUpgradeLevel;
                break;
            case WeaponType.MissileGunWeapon:
                upgradeLevel = alienAttackData.missileGunWeaponUpgradeLevel;
                break;
            case WeaponType.TankWeapon:
                upgradeLevel = alienAttackData.tankWeaponUpgradeLevel;
                break;
            case WeaponType.WaveWeapon:
                upgradeLevel = alienAttackData.waveWeaponUpgradeLevel;
                break;
            default:
                break;
        }
        return upgradeLevel;
    }

    /// <summary>
    /// This function sets achieved star of a level (this function gonna call on every level completed with a star count upto a max of 3 stars)
    /// </summary>
    public void SetLevelData(int levelNo, int achievedStars)
    {
        // Only the first entry with a matching level number is changed; an unknown number changes
        // nothing but the file is still written.
        foreach(LevelData temp in alienAttackData.levelData)
        {
            if(temp.levelNo == levelNo)
            {
                // The stars stored for the level are replaced, not added to, and totalStars is not
                // recomputed here.
                temp.achievedStars = achievedStars;
                break;
            }
        }
        WriteData();
    }

    /// <summary>
    /// This function sets levle unlock status (For level which having 0 stars, we are making them locked.)
    /// </summary>
    /// <param name="levelNo"></param>
    /// <param name="isUnlock"></param>
    public void SetLevelUnlock(int levelNo, bool isUnlock)
    {
        foreach (LevelData temp in alienAttackData.levelData)
        {
            if (temp.levelNo == levelNo)
            {
                // Stored inverted: unlocking sets isLock to false.
                temp.isLock = !isUnlock;
                break;
            }
        }
        WriteData();
    }

    /// <summary>
    /// This function sets SetLevelShareOnFB if level has been shared on FB or not.
    /// </summary>
    /// <param name="levelNo"></param>
    /// <param name="isShareOnFB"></param>
    public void SetLevelShareOnFB(int levelNo, bool isShareOnFB)
    {
        foreach (LevelData temp in alienAttackData.levelData)
        {
            if (temp.levelNo == levelNo)
            {
                temp.isShareOnFB = isShareOnFB;
                break;
            }
        }
        WriteData();
    }

    /// <summary>
    /// This function gives level data.
    /// </summary>
    /// <param name="levelNo"></param>
    /// <returns></returns>
    public LevelData GetLevelData(int levelNo)
    {
        foreach (LevelData temp in alienAttackData.levelData)
        {
            if (temp.levelNo == levelNo)
            {
                return temp;
            }
        }
        // Returns null for a level number outside the saved list (1..24 in a fresh template).
        return null;
    }

    /// <summary>
    /// This function gives list of all level data.
    /// </summary>
    /// <returns></returns>
    public List<LevelData> GetLevelData()
    {
        // The live list is returned, so edits made through it are written only on the next save
        // call.
        return alienAttackData.levelData;
    }

    /// <summary>
    /// This function gets the power count (How many times have this power get used till date).
    /// </summary>
    /// <param name="powerType"></param>
    /// <returns></returns>
    public int GetSpecialPowerCount(Power.SpecialPowerTypes powerType)
    {
        // Unknown power types read as 0 and are ignored by the setter.
        int powerCount = 0;
        switch (powerType)
        {
            case Power.SpecialPowerTypes.Blast:
                powerCount = alienAttackData.blastPowerCount;
                break;
            case Power.SpecialPowerTypes.Twister:
                powerCount = alienAttackData.twisterPowerCount;
                break;
            case Power.SpecialPowerTypes.Freeze:
                powerCount = alienAttackData.freezePowerCount;
                break;
            case Power.SpecialPowerTypes.Shield:
                powerCount = alienAttackData.shieldPowerCount;
                break;
            case Power.SpecialPowerTypes.Money:
                powerCount = alienAttackData.moneyPowerCount;
                break;
            default:
                break;
        }
        return powerCount;
    }

    /// <summary>
    /// This function sets the power count (Number of times the power get used till date).
    /// </summary>
    /// <param name="powerType"></param>
    /// <param name="count"></param>
    public void SetSpecialPowerCount(Power.SpecialPowerTypes powerType, int count)
    {
        switch (powerType)
        {
            case Power.SpecialPowerTypes.Blast:
                alienAttackData.blastPowerCount = count;
                break;
            case Power.SpecialPowerTypes.Twister:
                alienAttackData.twisterPowerCount = count;
                break;
            case Power.SpecialPowerTypes.Freeze:
                alienAttackData.freezePowerCount = count;
                break;
            case Power.SpecialPowerTypes.Shield:
                alienAttackData.shieldPowerCount = count;
                break;
            case Power.SpecialPowerTypes.Money:
                alienAttackData.moneyPowerCount = count;
                break;
            default:
                break;
        }
        WriteData();
    }

    /// <summary>
    /// This function sets particular achievement as achieved.
    /// </summary>
    /// <param name="achievement"></param>
    /// <param name="state"></param>
    public void SetAchievementsState(GameCenterManager.Achievements achievement, bool state)
    {
        switch (achievement)
        {
            case GameCenterManager.Achievements.GeniusOfDay:
                alienAttackData.isGeniusOfDay = state;
                break;
            case GameCenterManager.Achievements.GeniusOfSnow:
                alienAttackData.isGeniusOfSnow = state;
                break;
            case GameCenterManager.Achievements.GeniusOfDesert:
                alienAttackData.isGeniusOfDesert = state;
                break;
            case GameCenterManager.Achievements.GeniusOfNight:
                alienAttackData.isGeniusOfNight = state;
                break;
            case GameCenterManager.Achievements.MasterOfDay:
                alienAttackData.isMasterOfDay = state;
                break;
            case GameCenterManager.Achievements.MasterOfSnow:
                alienAttackData.isMasterOfSnow = state;
                break;
            case GameCenterManager.Achievements.MasterOfDesert:
                alienAttackData.isMasterOfDesert = state;
                break;
            case GameCenterManager.Achievements.MasterOfNight:
                alienAttackData.isMasterOfNight = state;
                break;
            case GameCenterManager.Achievements.GeniusOfAliensAttack:
                alienAttackData.isGeniusOfAliensAttack = state;
                break;
            case GameCenterManager.Achievements.MasterOfAliensAttack:
                alienAttackData.isMasterOfAliensAttack = state;
                break;
            default:
                break;
        }
        WriteData();
    }

    /// <summary>
    /// This function gives achievement achieved or not (true /false).
    /// </summary>
    /// <param name="achievement"></param>
    /// <returns></returns>
    public bool GetAchievementsState(GameCenterManager.Achievements achievement)
    {
        // Achievements with no stored flag read as false.
        bool state = false;
        switch (achievement)
        {
            case GameCenterManager.Achievements.GeniusOfDay:
                state = alienAttackData.isGeniusOfDay;
                break;
            case GameCenterManager.Achievements.GeniusOfSnow:
                state = alienAttackData.isGeniusOfSnow;
                break;
            case GameCenterManager.Achievements.GeniusOfDesert:
                state = alienAttackData.isGeniusOfDesert;
                break;
            case GameCenterManager.Achievements.GeniusOfNight:
                state = alienAttackData.isGeniusOfNight;
                break;
            case GameCenterManager.Achievements.MasterOfDay:
                state = alienAttackData.isMasterOfDay;
                break;
            case GameCenterManager.Achievements.MasterOfSnow:
                state = alienAttackData.isMasterOfSnow;
                break;
            case GameCenterManager.Achievements.MasterOfDesert:
                state = alienAttackData.isMasterOfDesert;
                break;
            case GameCenterManager.Achievements.MasterOfNight:
                state = alienAttackData.isMasterOfNight;
                break;
            case GameCenterManager.Achievements.GeniusOfAliensAttack:
                state = alienAttackData.isGeniusOfAliensAttack;
                break;
            case GameCenterManager.Achievements.MasterOfAliensAttack:
                state = alienAttackData.isMasterOfAliensAttack;
                break;
            default:
                break;
        }
        return state;
    }

    /// <summary>
    /// This function gets the state if particular weapon upgrade message has been shown till.
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="upgradeLevel"></param>
    /// <returns></returns>
    public bool GetWeaponUpgradeMessageState(WeaponType weaponType, int upgradeLevel)
    {
        bool state = false;
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                // Any level other than 1, including 0 or 3, maps to the level-2 flag; the same
                // rule holds in the setter and in both upgrade-available methods.
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isLazerWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isLazerWeaponUp2MsgShowen;
                }
                break;
            case WeaponType.FlameWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isFlameWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isFlameWeaponUp2MsgShowen;
                }
                break;
            case WeaponType.FreezerWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isFreezerWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isFreezerWeaponUp2MsgShowen;
                }
                break;
            case WeaponType.MissileGunWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isMissileWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isMissileWeaponUp2MsgShowen;
                }
                break;
            case WeaponType.TankWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isTankerWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isTankerWeaponUp2MsgShowen;
                }
                break;
            case WeaponType.WaveWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isWaveWeaponUp1MsgShowen;
                }
                else
                {
                    state = alienAttackData.isWaveWeaponUp2MsgShowen;
                }
                break;
            default:
                break;
        }
        return state;
    }

    /// <summary>
    /// This function gets the if player has seen particular weapon upgrade message (true / false).
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="upgradeLevel"></param>
    /// <param name="state"></param>
    public void SetWeaponUpgradeMessageState(WeaponType weaponType, int upgradeLevel, bool state)
    {
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isLazerWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isLazerWeaponUp2MsgShowen = state;
                }
                break;
            case WeaponType.FlameWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isFlameWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isFlameWeaponUp2MsgShowen = state;
                }
                break;
            case WeaponType.FreezerWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isFreezerWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isFreezerWeaponUp2MsgShowen = state;
                }
                break;
            case WeaponType.MissileGunWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isMissileWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isMissileWeaponUp2MsgShowen = state;
                }
                break;
            case WeaponType.TankWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isTankerWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isTankerWeaponUp2MsgShowen = state;
                }
                break;
            case WeaponType.WaveWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isWaveWeaponUp1MsgShowen = state;
                }
                else
                {
                    alienAttackData.isWaveWeaponUp2MsgShowen = state;
                }
                break;
            default:
                break;
        }
        WriteData();
    }

    /// <summary>
    /// This function gets if particular weapon upgrade is available or not.
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="upgradeLevel"></param>
    /// <returns></returns>
    public bool GetWeaponUpgradeAvailableState(WeaponType weaponType, int upgradeLevel)
    {
        bool state = false;
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isLazerWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isLazerWeaponUp2Available;
                }
                break;
            case WeaponType.FlameWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isFlameWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isFlameWeaponUp2Available;
                }
                break;
            case WeaponType.FreezerWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isFreezerWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isFreezerWeaponUp2Available;
                }
                break;
            case WeaponType.MissileGunWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isMissileWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isMissileWeaponUp2Available;
                }
                break;
            case WeaponType.TankWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isTankerWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isTankerWeaponUp2Available;
                }
                break;
            case WeaponType.WaveWeapon:
                if (upgradeLevel == 1)
                {
                    state = alienAttackData.isWaveWeaponUp1Available;
                }
                else
                {
                    state = alienAttackData.isWaveWeaponUp2Available;
                }
                break;
            default:
                break;
        }
        return state;
    }

    /// <summary>
    /// This function sets if any particular weapon upgrade is available(true/false).
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="upgradeLevel"></param>
    /// <param name="state"></param>
    public void SetWeaponUpgradeAvailableState(WeaponType weaponType, int upgradeLevel, bool state)
    {
        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isLazerWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isLazerWeaponUp2Available = state;
                }
                break;
            case WeaponType.FlameWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isFlameWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isFlameWeaponUp2Available = state;
                }
                break;
            case WeaponType.FreezerWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isFreezerWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isFreezerWeaponUp2Available = state;
                }
                break;
            case WeaponType.MissileGunWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isMissileWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isMissileWeaponUp2Available = state;
                }
                break;
            case WeaponType.TankWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isTankerWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isTankerWeaponUp2Available = state;
                }
                break;
            case WeaponType.WaveWeapon:
                if (upgradeLevel == 1)
                {
                    alienAttackData.isWaveWeaponUp1Available = state;
                }
                else
                {
                    alienAttackData.isWaveWeaponUp2Available = state;
                }
                break;
            default:
                break;
        }
        WriteData();
    }

    /// <summary>
    /// This function sets free gift date as taken.
    /// </summary>
    /// <param name="date"></param>
    public void SetFreeGiftDate(string date)
    {
        // Dictionary.Add throws if the same date is added twice, so callers should check
        // GetFreeGiftStatus first. The date string is matched exactly, so its format must match
        // the one used when reading.
        alienAttackChristmasData.freeGiftDays.Add(date, true);
        WriteChristmasData();
    }

    /// <summary>
    /// This function gets status for free gift date.
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public bool GetFreeGiftStatus(string date)
    {
        foreach (KeyValuePair<string, bool> temp in alienAttackChristmasData.freeGiftDays)
        {
            // Only the key's presence counts; the stored value is not checked.
            if (temp.Key == date)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This function gets if the game has played ingame tutorial for particular level.
    /// </summary>
    /// <param name="levelNo"></param>
    /// <returns></returns>
    public bool GetIngameTutorial(int levelNo)
    {
        // Level numbers are 1-based. Values outside 1..6 fall outside the saved array and throw
        // IndexOutOfRangeException.
        return alienAttackTutorialData.ingameLevelTutorials[levelNo - 1];
    }

    /// <summary>
    /// This function sets ingame tutorial status for particular level.
    /// </summary>
    /// <param name="levelNo"></param>
    /// <param name="state"></param>
    public void SetIngameTutorial(int levelNo, bool state)
    {
        // Same 1..6 range as GetIngameTutorial; an out-of-range level throws before anything is
        // written.
        alienAttackTutorialData.ingameLevelTutorials[levelNo - 1] = state;
        WriteTutorialData();
    }

    /// <summary>
    /// This function gives path of saved/data file.
    /// </summary>
    /// <returns></returns>
    private string getRalativePath()
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    /// <summary>
    /// This function gives path of iPhone document path.
    /// </summary>
    /// <returns></returns>
    private string GetiPhoneDocumentsPath()
    {
        // Your game has read+write access to /var/mobile/Applications/XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX/Documents
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strips the last path segment from dataPath after dropping its final five characters,
        // then appends "/Documents".
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    /// <summary>
    /// This function creates a new file and initilize the file with default Data.
    /// </summary>
    private void InitializeDataTemplate()
    {
        alienAttackData = new AllienAttackData();
        alienAttackData.levelData = new List<LevelData>();
        bool isLock = false;
        // Creates levels 1..24 with no stars and no share flag. Only level 1 starts unlocked
        // unless Constants.TEST_LEVELS unlocks them all.
        for (int i = 1; i <= 24; i++)
        {
            if (!Constants.TEST_LEVELS)
            {
                if (i == 1) //Since first level is not locked so initializing it in such way.
                {
                    isLock = false; ;
                }
                else
                {
                    isLock = true;
                }
            }
            else
            {
                isLock = false;
            }

            alienAttackData.levelData.Add(new LevelData(i, 0, isLock, false));
        }

        // Test builds start with 100 stars so that star-gated content can be reached.
        if (Constants.TEST_LEVELS)
        {
            alienAttackData.totalStars = 100; //Total stars of player
        }
        else
        {
            alienAttackData.totalStars = 0; //Total stars of player
        }
        // This saved money field is separate from the in-level money held by totalMoney.
        alienAttackData.totalMoney = 50; //Total money player have to upgrade the weapon.

        alienAttackData.laserWeaponUpgradeLevel = 0; //Upgrade level of lazer weapon.
        alienAttackData.flameWeaponUpgradeLevel = 0; //Upgrade level of flame weapon.
        alienAttackData.frezzerWeaponUpgradeLevel = 0; //Upgrade level of frezzer weapon.
        alienAttackData.missileGunWeaponUpgradeLevel = 0; //Upgrade level of miisle weapon.
        alienAttackData.tankWeaponUpgradeLevel = 0; //Upgrade level of tank weapon.
        alienAttackData.waveWeaponUpgradeLevel = 0; //Upgrade level of wave weapon.
        
        alienAttackData.isWaveWeaponUnlocked = false; //Locking wave weapon for player
        alienAttackData.twisterPowerCount = 0;
        alienAttackData.freezePowerCount = 0;
        alienAttackData.shieldPowerCount = 0;
        alienAttackData.blastPowerCount = 0;
        alienAttackData.moneyPowerCount = 0;
        alienAttackData.isMoneyPowerUnlocked = false;

        // True here means the loader tutorial has yet to be played; the same holds for the
        // tutorial template flags.
        alienAttackData.tutorial = true; //status of loader tutorial.

        alienAttackData.isGeniusOfDay = false; //Achievement genius of day
        alienAttackData.isGeniusOfSnow = false; //Achievement genius of snow
        alienAttackData.isGeniusOfDesert = false; //Achievement genius of De sert
        alienAttackData.isGeniusOfNight = false; //Achievement genius of Night
        alienAttackData.isMasterOfDay = false; //Achievement master of day
        alienAttackData.isMasterOfSnow = false; //Achievement master of snow
        alienAttackData.isMasterOfDesert = false; //Achievement master of desert
        alienAttackData.isMasterOfNight = false; //Achievement master of night
        alienAttackData.isGeniusOfAliensAttack = false; //Achievement genius of aliens attack
        alienAttackData.isMasterOfAliensAttack = false; //Achievement master of aliens attack

        alienAttackData.isWeaponUpgradeAvailable = true; //When user reaches max upgrade, it will get false else true
        alienAttackData.isLevel12To20Unlocked = false; //This is bool to unlock levels from 12 to 20 in case if 4 start 
                        //is not sufficient to unlock it.
        alienAttackData.isAd = true; //Setting true if ads is to be shown or else false setting in shared preference.

        // Assigning these properties writes PlayerPrefs immediately, so rebuilding the template
        // also resets audio and prompt settings.
        musicVolume = 1f;
        soundVolume = 1f;
        shareOnFBAdvised = "false";

        alienAttackData.isAppRated = false;
        rateUsAskedThemeCount = "0";
        
    }

    /// <summary>
    /// This function creates a new christmas data file and initilize the file with default Data.
    /// </summary>
    private void InitializeChristmasDataTemplate()
    {
        alienAttackChristmasData = new AllienAttackChristmasData();
        alienAttackChristmasData.freeGiftDays = new Dictionary<string, bool>();
        // Only logs today's date; the gift dictionary starts empty.
        CustomDebug.Log(DateTime.Now.ToString("d/M/yyyy"));
    }

    /// <summary>
    /// This function creates a new tutorial data file and initializes the file with default data.
    /// </summary>
    private void InitializeTutorialDataTemplate()
    {
        alienAttackTutorialData = new AlienAttackTutorialData();
        alienAttackTutorialData.smallTutorial = true;
        // One flag per in-game tutorial level. Growing this array only affects new saves; an
        // existing save keeps the array length it was written with.
        alienAttackTutorialData.ingameLevelTutorials = new bool[6]
        {
            true,
            true,
            true,
            true,
            true,
            true
        };
    }

    /// <summary>
    /// This function reads the file from the saved path.
    /// </summary>
    private void ReadData()
    {
        //Get the entire data from external source.
        string dataAsJson = string.Empty;
        try
        {
            dataAsJson = ES2.Load<string>("aadata", settings);
        }
        catch(Exception e)
        {
            // A load failure, such as a wrong password or altered data, replaces the saved
            // progress with defaults and writes them back.
            Debug.Log("File changed by external source flushing file");
            //reset your encrypted and compressed file.
            print(e);
            InitializeDataTemplate();
            WriteData();
            return;
        }
        // Missing JSON fields keep their C# defaults, so fields added to AllienAttackData later
        // load as false or 0 from older saves.
        alienAttackData = JsonConvert.DeserializeObject<AllienAttackData>(dataAsJson);
    }

    /// <summary>
    /// This function reads christmas data file from the saved path.
    /// </summary>
    private void ReadChristmasData()
    {
        //Get the entire data from external source.
        string dataAsJson = string.Empty;
        try
        {
            dataAsJson = ES2.Load<string>("aachristmasdata", settings);
        }
        catch (Exception e)
        {
            Debug.Log("File changed by external source flushing file");
            //reset your encrypted and compressed file.
            print(e);
            InitializeChristmasDataTemplate();
            WriteChristmasData();
            return;
        }
        // An older or hand-made save with no freeGiftDays entry can leave the dictionary null.
        alienAttackChristmasData = JsonConvert.DeserializeObject<AllienAttackChristmasData>(dataAsJson);
    }

    /// <summary>
    /// This function reads tutorial data file.
    /// </summary>
    private void ReadTutorialData()
    {
        string dataAsJson = string.Empty;

        try
        {
            dataAsJson = ES2.Load<string>("aatutorialdata", settings);
        }
        catch(Exception e)
        {
            Debug.Log("File changed by external source flushing file");
            //reset your encrypted and compressed file.
            print(e);
            InitializeTutorialDataTemplate();
            WriteTutorialData();
            return;
        }
        // A saved array shorter than six entries shrinks the valid level range for the ingame
        // tutorial methods.
        alienAttackTutorialData = JsonConvert.DeserializeObject<AlienAttackTutorialData>(dataAsJson);
    }
    /// <summary>
    /// This function writes data into the path file.
    /// </summary>
    public void WriteData()
    {
        // The whole object is serialised on every call; there is no partial update.
        string data = JsonConvert.SerializeObject(alienAttackData);
        // The path string is built but ES2.Save below uses the key and settings, not this path.
        path = getRalativePath();

        ES2.Save(data, "aadata", settings);
    }

    /// <summary>
    /// This function writes christmas data into the path file.
    /// </summary>
    public void WriteChristmasData()
    {
        string data = JsonConvert.SerializeObject(alienAttackChristmasData);
        path = getRalativePath();

        ES2.Save(data, "aachristmasdata", settings);
    }

    /// <summary>
    /// This function writes tutorial data into the path file.
    /// </summary>
    public void WriteTutorialData()
    {
        string data = JsonConvert.SerializeObject(alienAttackTutorialData);
        path = getRalativePath();
        ES2.Save(data, "aatutorialdata", settings);
    }

    /// <summary>
    /// This function gets called after existing data has been read.
    /// </summary>
    public void CompareNewData()
    {
    }
}
