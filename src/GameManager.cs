using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using TouchScript.Gestures.Simple;
using TouchScript.Layers;

/// <summary>
/// Main class for all the gameplay environment.
/// </summary>
public class GameManager:Singleton<GameManager>
{
    public delegate void OnWeaponSpotTouch(Vector3 position);
    public static event OnWeaponSpotTouch onWeaponSpotTouch;
    /// <summary>
    /// Prefabs of all weapons in game.
    /// </summary>
    public GameObject laserWeaponPrefab;
    public GameObject freezeWeaponPrefab;
    public GameObject missileWeaponPrefab;
    public GameObject tankWeaponPrefab;
    public GameObject waveWeaponPrefab;
    public GameObject flameWeaponPrefab;

    /// <summary>
    /// The level health for completing the level.
    /// </summary>
    private int _thisLevelHealth;
    public int thisLevelHealth
    {
        get{ return _thisLevelHealth; }
        set
        {   
            // Clamped to 0..100 before anything reads it, so a hit at 0 stays 0 and the change
            // event always gets a value in range.
            _thisLevelHealth = Mathf.Clamp( value,0,100 );
            GameEvents.RaiseOnLevelHealthChange( _thisLevelHealth );
            // The defeated flag makes the loss fire once: later hits at 0 still raise the health
            // event but not a second game-over.
            if(_thisLevelHealth == 0 && !defeated)
            {
                defeated = true;                
                // Time stops before the loss event goes out, so handlers of OnGameOver(false) run
                // with the world already frozen.
                Time.timeScale = 0;
                GameEvents.RaiseOnGameOver( false );
            }
        }
    }
    /// <summary>
    /// The number of aliens alive in the fight ground.
    /// </summary>
    [HideInInspector]
    public int enemiesAlive;
    /// <summary>
    /// The Enemies killed.
    /// </summary>
    [HideInInspector]
    public int enemiesKilled;

    /// <summary>
    /// The current wave for this level.
    /// </summary>
    [HideInInspector]
    public int wave;

    /// <summary>
    /// The wave count.
    /// </summary>
    [HideInInspector]
    private int _waveCount;
    public int waveCount
    {
        get{ return _waveCount; }
        set{
            _waveCount = value;
            Singleton<UIManager>.Instance.SetTotalWaveForCurrentLevel( value );
        }
    }
    /// <summary>
    /// Determines if game is paused or not.
    /// </summary>
    [HideInInspector]
    public bool pause;
    [HideInInspector]
    private bool _gameOver;
    public bool gameOver
    {
        set{
            _gameOver = value;
            // A win is only raised while not defeated. After a loss, setting gameOver to true
            // raises nothing; ManualGameOver clears defeated first so it always counts as a win.
            if(_gameOver && !defeated)
            {
                GameEvents.RaiseOnGameOver(true);
            }
        }
        get{ return _gameOver; }
    }
    
    /// <summary>
    /// Indicates state of any wave, whether it is going on or paused.
    /// </summary>
    private bool _isCurrentWaveIsPause;
    public bool isCurrentWaveIsPaused
    {
        get
        {
            // The wave reads as not paused while Freeze is active, even when the stored flag says
            // paused.
            if (_isCurrentWaveIsPause &&
                !(Singleton<GameManager>.Instance.currentActivatedPowerUp.Equals(Power.SpecialPowerTypes.Freeze)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            _isCurrentWaveIsPause = value;
        }
    }

    /// <summary>
    /// Determines if you are defeated by aliens
    /// </summary>
    private bool defeated;

    /// <summary>
    /// Reference to the level manager for managing a level.
    /// </summary>
    protected LevelManager levelManager;

    /// <summary>
    /// A internal variable for caching purpose.
    /// </summary>
    internal int flyingAliensSoundCnt;

    /// <summary>
    /// Reference to the currently activated power up.
    /// </summary>
    internal Power.SpecialPowerTypes currentActivatedPowerUp;

    /// <summary>
    /// Reference to the weapons availablity
    /// </summary>
    internal Dictionary<WeaponType, bool> weaponState;

    /// <summary>
    /// Track the delta time anywhere 
    /// </summary>
    private float timeAtLastFrame;
    private float timeAtCurrentFrame;
    private float _realDeltaTime;
    public float realDeltaTime{
        get{ return _realDeltaTime; }
    }

    /// <summary>
    /// A referenece to instantiated weapom prefab.
    /// </summary>
    private GameObject currentInstantiatedWeapon;
    /// <summary>
    /// Reference to the game speed.
    /// </summary>
    private GameSpeed currentGameSpeed;
    /// <summary>
    /// Distance threshold for weapon point.
    /// </summary>
    public float weaponPlaceDistanceThreshold = 0.1f;
    /// <summary>
    /// Determines if we can interact with weapon or not.
    /// </summary>
    private bool _isWeaponTouchEnabled;
    public bool isWeaponTouchEnabled{
        get{ return _isWeaponTouchEnabled; }
        set{ _isWeaponTouchEnabled = value; }
    }
    private bool _isWeaponDragging;
    public bool isWeaponDragging{
        get{ return _isWeaponDragging; }
        set
        {
            _isWeaponDragging = value;
        }
    }
    /// <summary>
    /// List of currently  spawned aliens in game world.
    /// </summary>
    public List<Transform> spawnedEnemies = new List<Transform>();

    private bool _isTutorial;
    public bool isTutorial
    {
        get{ return Singleton<DataManager>.Instance.tutorial; }
        set{ Singleton<DataManager>.Instance.tutorial = value; }
    }
    private bool _isSmallTutorial;
    public bool isSmallTutorial
    {
        get{ return Singleton<DataManager>.Instance.smallTutorial; }
        set{ Singleton<DataManager>.Instance.smallTutorial = value; }
    }

    /// <summary>
    /// Determine whether game in paused state or not.
    /// </summary>
    public bool isGamePaused
    {
        get
        {
            // Pause is read straight from Time.timeScale, so any code that sets the scale to 0
            // counts as paused, not just PauseGame.
            if(Time.timeScale == 0)
                return true;
            else
                return false;
        }
    }

    #region Unity EventHandlers
    void OnEnable()
    {
        GameEvents.onGameOver += OnGameOver;
        GameEvents.onBlastEnemy += OnBlastEnemy;
        GameEvents.onUIWeaponSelected += OnUIWeaponSelected;
        GameEvents.onGameSpeedChange += OnGameSpeedChange;
        GameEvents.onEnemyReachTarget += OnEnemyReachTarget;
        GameEvents.onEnemyDestroy += OnEnemyDestroy;
        GameEvents.onWeaponTransist += OnWeaponTransist;
        GameEvents.onWaveDefeted += OnWaveDefeted;
        FacebookManager.onFacebookPost += OnFacebookPost;
        GameEvents.onGamePause += OnGamePause;
        GameEvents.onPowerActivate += OnPowerActivate;
        GameEvents.onPowerDeactivate += OnPowerDeactivate;
        InAppPurchaseManager.onInAppPurchaseSuccess += OnInAppPurchaseSuccess;
    }
    void OnDisable()
    {
        GameEvents.onGameOver -= OnGameOver;
        GameEvents.onBlastEnemy -= OnBlastEnemy;
        GameEvents.onUIWeaponSelected -= OnUIWeaponSelected;
        GameEvents.onGameSpeedChange -= OnGameSpeedChange;
        GameEvents.onEnemyReachTarget -= OnEnemyReachTarget;
        GameEvents.onEnemyDestroy -= OnEnemyDestroy;
        GameEvents.onWeaponTransist -= OnWeaponTransist;
        GameEvents.onWaveDefeted -= OnWaveDefeted;
        GameEvents.onGamePause -= OnGamePause;
        GameEvents.onPowerActivate -= OnPowerActivate;
        GameEvents.onPowerDeactivate -= OnPowerDeactivate;
        InAppPurchaseManager.onInAppPurchaseSuccess -= OnInAppPurchaseSuccess;
    }
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isWeaponTouchEnabled = true;
    }

    void Update()
    {
        CalculateRealDeltaTime();

        //Test purpose
        if (Input.GetKeyDown(KeyCode.S))
        {
            Singleton<SoundManager>.Instance.PlaySFX( Constants.LASER_SFX );
        }
        
        if(Input.GetKeyDown(KeyCode.P))
        {
            defeated = false;
            gameOver = true;
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Only scenes with index above 0 are set up as levels. Scenes 1 to 6 also get the in-game
        // tutorial check.
        if(level > 0)
        {
            System.GC.Collect();
            InitailizeThisLevel();
            Singleton<GameAnalyticsManager>.Instance.TrackLevel( level );
            flyingAliensSoundCnt = 0;

            if(level > 0 && level < 7)
            {
                CheckForIngameTutorial(level);
            }
        }
    }
    #endregion

    #region Delta Time Calculations
    private void CalculateRealDeltaTime()
    {
        // Uses real time rather than Time.deltaTime, so the value keeps moving while timeScale is
        // 0 or sped up. On the first frame it is the whole time since startup, because
        // timeAtLastFrame starts at 0.
        timeAtCurrentFrame = Time.realtimeSinceStartup;
        _realDeltaTime = timeAtCurrentFrame - timeAtLastFrame;
        timeAtLastFrame = timeAtCurrentFrame;
    }
    #endregion
    /// <summary>
    /// Returns nearest placed point to a reference point.
    /// </summary>
    /// <param name="referencePoint"></param>
    /// <returns></returns>
    public WeaponPlacePoint GetNearestWeaponPoint(Vector3 referencePoint)
    {
        // A pointIndex of -1 means no free spot was close enough. Callers must check pointIndex >=
        // 0 before using the result.
        WeaponPlacePoint placePoint = new WeaponPlacePoint( null, Vector3.zero, -1 ,false ); //constructing structure with dummy values
        foreach(WeaponPlacePoint wPoint in weaponPlacePoint)
        {
            // Returns the first free spot in list order that is within the threshold, not the
            // nearest one. The weaponPlaceDistanceThreshold field is not used here;
            // Constants.WEAPON_PLACEMENT_DISTANCE_THRESHOLD is.
            if(!wPoint.isAlloctaed && Vector3.Distance(wPoint.point,referencePoint) <= Constants.WEAPON_PLACEMENT_DISTANCE_THRESHOLD)
            {
                placePoint = wPoint;
                break;
            }
        }
        
        return placePoint;
    }

    /// <summary>
    /// List of all weaponp place  points in game.
    /// </summary>
    private List<WeaponPlacePoint>weaponPlacePoint = new List<WeaponPlacePoint>();

    private Vector3 lastWeaponPointPos = Vector3.zero;

    /// <summary>
    /// Marks the point as occupied once  a weapon is placed.
    /// </summary>
    /// <param name="wPlacePoint"></param>
    /// <param name="weapon"></param>
    public void ReportWeaponPlacePoint(WeaponPlacePoint wPlacePoint, Weapon weapon,bool hasBought = true)
    {
        isWeaponDragging = false;
        // WeaponPlacePoint is rebuilt and written back, so the list slot is replaced. pointIndex
        // must be a valid index into weaponPlacePoint, which holds because it is the child index
        // set in InitializeWeaponPlacePoint.
        WeaponPlacePoint wPoint = new WeaponPlacePoint( weaponPlacePoint[wPlacePoint.pointIndex].thisObj,wPlacePoint.point,wPlacePoint.pointIndex ,true); 
        weaponPlacePoint[wPlacePoint.pointIndex] = wPoint;
        if (weaponPlacePoint[wPlacePoint.pointIndex].thisObj.GetComponent<BoxCollider>())
        {
            // The spot's collider is turned off so it can't be tapped again while a weapon sits on
            // it.
            weaponPlacePoint[wPlacePoint.pointIndex].thisObj.GetComponent<BoxCollider>().enabled = false;
        }
        // With hasBought false no money is taken yet; the charge happens later in
        // ActiveLastWeapon.
        if(hasBought)
            BuyWeapon(weapon);
    }
    /// <summary>
    /// Make the placed point value null so that it can be reused again
    /// </summary>
    /// <param name="point"></param>
    public void ClearWeaponPlacePoint(Vector3 point)
    {
        WeaponPlacePoint wPoint;
        for( int i = 0 ; i < weaponPlacePoint.Count ; i ++)
        {
            // The spot is found by exact Vector3 equality with the weapon's position, so this only
            // frees it while the weapon still sits exactly on the spot.
            if(weaponPlacePoint[i].point.Equals(point))
            {
                wPoint = weaponPlacePoint[i];
                wPoint.thisObj.GetComponent<BoxCollider>().enabled = true;
                wPoint.isAlloctaed = false;
                weaponPlacePoint[i] = wPoint;
                break;
            }
        }
    }

    /// <summary>
    /// Pauses the game using Time.timeScale.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        GameEvents.RaiseOnGamePause( true );
    }
    /// <summary>
    /// Resumes the game back by setting Time.timeScale = 1.
    /// </summary>
    public void ResumeGame()
    {
        // Resuming goes back to the chosen speed (1x to 2.8 scale), not always to 1.
        SetGameSpeed();
        GameEvents.RaiseOnGamePause( false );
    }
    /// <summary>
    /// Destory the weapon from game so that it can be relocated.
    /// </summary>
    /// <param name="weapon"></param>
    public void PhysicallyDestoryWeapon( Weapon weapon,bool byDamage = true)
    {
        // The spot is freed and the destroy event raised before the object is destroyed. The blast
        // reads weapon.transform afterwards, which still works because Unity defers the destroy to
        // the end of the frame.
        ClearWeaponPlacePoint( weapon.transform.position );
        GameEvents.RaiseOnWeaponDestroy( weapon );
        DestroyObject( weapon.gameObject );
        if(byDamage)
            BlastWeapon(weapon.transform.position);
    }


    /// <summary>
    /// Add spawned enemies in a list. 
    /// 
    /// Used for target purposes.
    /// </summary>
    /// <param name="enemy"></param>
    public void AddSpawnedEnemy(Transform enemy)
    {
        if(!spawnedEnemies.Contains(enemy))
        {
            spawnedEnemies.Add(enemy);
        }
    }
    /// <summary>
    /// Remove aliens those are killed.
    /// </summary>
    /// <param name="enemy"></param>
    public void RemoveSpawnedEnemy(Transform enemy)
    {
        if(spawnedEnemies.Contains(enemy))
        {
            spawnedEnemies.Remove(enemy);
        }
    }
    /// <summary>
    /// Returns  the array of current spawned aliens.
    /// </summary>
    /// <returns></returns>
    public Transform[] GetSpawnedEnemies()
    {
        return spawnedEnemies.ToArray();
    }

    /// <summary>
    /// Correct the speed of game. Use this method when you wish the game speed should be 1X.
    /// </summary>
    public void CorrectGameSpeed()
    {
        // Resets the speed state as well as Time.timeScale, so a later ResumeGame also runs at 1x.
        if(currentGameSpeed != GameSpeed.OneX)
        {
            currentGameSpeed = GameSpeed.OneX;
        }
        SetGameSpeed();     //setting the time scale to 1x
    }

    /// <summary>
    /// Cheat method to upgrade all weapons at once.
    /// </summary>
    public void UpgradeAllWeapons()
    {
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.LaserWeapon ,2);
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.FlameWeapon ,2);
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.FreezerWeapon ,2);
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.MissileGunWeapon ,2);
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.TankWeapon ,2);
        Singleton<DataManager>.Instance.SetWeaponUpgrade( WeaponType.WaveWeapon ,2);
        Singleton<DataManager>.Instance.isWaveWeaponUnlocked = true;
    }
    /// <summary>
    /// Cheat method to unlock  all levels at once.
    /// </summary>
    public void UnlockAllLevels()
    {
        // Levels are numbered 1 to 20 here, matching the next-level bound in OnGameOver.
        for ( int i = 1; i <= 20 ; i ++ )
        {
            Singleton<DataManager>.Instance.SetLevelUnlock( i ,true );
        }
        Singleton<DataManager>.Instance.isLevel12To20Unlocked = true;
    }
    /// <summary>
    /// Finish the fight as a win (the test tools' win button).
    /// </summary>
    public void ManualGameOver()
    {
		defeated = false;
		gameOver = true;
    }
    /// <summary>
    /// Finish the flash tutorial done in game.
    /// </summary>
    /// <param name="levelNo"></param>
    public void FinishInGameTutorial(int levelNo)
    {
        Singleton<DataManager>.Instance.SetIngameTutorial( levelNo ,false );
        GameObject tempFlash = FindObjectOfType<InGameTutorial>().gameObject;
        if(tempFlash != null)
        {
            GameObject.Destroy( tempFlash );
        }
    }
	/// <summary>
	/// Destroys the unplaced weapon.
	/// </summary>
	public void DestroyUnplacedWeapon()
	{
        // Relies on lastWeaponPlaced having been set by InstantiateWeaponAndPlace and not cleared
        // by ActiveLastWeapon.
        ClearWeaponPlacePoint(lastWeaponPlaced.transform.position);
        Destroy( lastWeaponPlaced );
        lastWeaponPlaced = null;
	}

    /// <summary>
    /// Initailizes the this level.
    /// </summary>
    private void InitailizeThisLevel()
    {
        // Place points must be rebuilt before anything else uses them. Then gameOver is set false,
        // which raises nothing.
        InitializeWeaponPlacePoint();
        gameOver = false;
        defeated = false;
        pause = false;
        levelManager = GameObject.FindGameObjectWithTag( Constants.LEVEL_MANAGER ).GetComponent<LevelManager>();
        // Goes through the health setter, so the UI gets the starting value. A LevelManager value
        // of 0 or less gets clamped to 0 and ends the game at once as a defeat, because defeated
        // was just cleared.
        thisLevelHealth = levelManager.initialLevelHealth;
        enemiesAlive = 0;
        enemiesKilled = 0;
        
        wave = 0;
        
        Singleton<UIManager>.Instance.inGameView.SetCurrentWave( wave );
        Singleton<UIManager>.Instance.inGameView.SetSpeederButtonTo1X();
        isCurrentWaveIsPaused = true;
        spawnedEnemies.Clear();
        // The camera's AudioListener is removed, presumably so only one listener stays in the
        // scene.
        Destroy( Camera.main.gameObject.GetComponent<AudioListener>() );
        ConfigureZooming();
        // A new dictionary each level, because Add would throw on duplicate keys if the old one
        // were reused. The values are the LevelManager "locked" flags.
        weaponState = new Dictionary<WeaponType, bool>();
        weaponState.Add( WeaponType.LaserWeapon, levelManager.isLazerWeaponLocked);
        weaponState.Add( WeaponType.FreezerWeapon, levelManager.isFreezerWeaponLocked);
        weaponState.Add( WeaponType.FlameWeapon, levelManager.isFireWeaponLocked);
        weaponState.Add( WeaponType.MissileGunWeapon, levelManager.isMissileWeaponLocked);
        weaponState.Add( WeaponType.WaveWeapon, levelManager.isWaveWeaponLocked );
        weaponState.Add( WeaponType.TankWeapon, levelManager.isTankerWeaponLocked);
        Singleton<UIManager>.Instance.InitializeWeaponView(weaponState);
        Singleton<DataManager>.Instance.totalMoney = levelManager.initialLevelMoney;

    }
    /// <summary>
    /// Configure the zooming of game world.
    /// </summary>
    private void ConfigureZooming()
    {
        // Each call instantiates TouchScript again and adds the camera components again; it runs
        // once per level load.
        Instantiate( touchScriptPrefab );
        Camera.main.gameObject.AddComponent< FullscreenLayer >();
    
        Camera.main.gameObject.AddComponent<SimplePanGesture>();
        Camera.main.gameObject.AddComponent<CameraFrustrumTest>();
    }

    /// <summary>
    /// The touch script prefab the scene.
    /// 
    /// Used for Advance touch input devices.
    /// </summary>
    public GameObject touchScriptPrefab;
    /// <summary>
    /// Instantiates the weapon .
    /// </summary>
    /// <param name="weaponType"></param>
    private void InstantiateWeapon(WeaponType weaponType,Vector3 touchPosition)
    {     
        // An unlisted weapon type leaves currentInstantiatedWeapon as it was.
        switch(weaponType)
        {
            case WeaponType.LaserWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( laserWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.FlameWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( flameWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.FreezerWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( freezeWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.MissileGunWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( missileWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.TankWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( tankWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.WaveWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( waveWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Instantiates the weapon and place it simulateously.
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="touchPosition"></param>
    void InstantiateWeaponAndPlace(WeaponPlacePoint weaponPlacepoint,WeaponType weaponType, Vector3 touchPosition)
    {
        switch(weaponType)
        {
            case WeaponType.LaserWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( laserWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.FlameWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( flameWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.FreezerWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( freezeWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.MissileGunWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( missileWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.TankWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( tankWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            case WeaponType.WaveWeapon:
                currentInstantiatedWeapon = (GameObject)Instantiate( waveWeaponPrefab ,touchPosition,Quaternion.identity);
                break;
            default:
                break;
        }
        // An unlisted type here would reuse the previous weapon object, since the default case
        // leaves currentInstantiatedWeapon unchanged.
        lastWeaponPlaced = currentInstantiatedWeapon;
        currentInstantiatedWeapon.GetComponent<Weapon>().ManualPlaceWeapon();
        Singleton<UIManager>.Instance.ShowWeaponConfirmationView(touchPosition);
        // Placed but not paid: hasBought is false, and ActiveLastWeapon charges once the player
        // confirms.
        ReportWeaponPlacePoint(weaponPlacepoint,currentInstantiatedWeapon.GetComponent<Weapon>(),false);
    }
    /// <summary>
    /// Once a weapn is placed it becomes confirm or permananetly placed in game setup.
    /// </summary>
    public void ActiveLastWeapon()
    {
        Weapon myWeapon = lastWeaponPlaced.GetComponent<Weapon>();
        BuyWeapon(myWeapon);
        myWeapon.ManualActiveWeapon();
        lastWeaponPlaced = null;
    }

    private GameObject lastWeaponPlaced;

    private int tc = 1;
    /// <summary>
    /// Buys the weapon.
    /// </summary>
    /// <param name="weaponType"></param>
    private void BuyWeapon(Weapon weapon)
    {
        switch(weapon.weaponType)
        {
            case WeaponType.LaserWeapon:
                GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.LASER_WEAPON_COST,weapon);
                break;
            case WeaponType.FlameWeapon:
                GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.FLAME_WEAPON_COST,weapon);
                break;
            case WeaponType.FreezerWeapon:
                GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.FREEZER_WEAPON_COST,weapon);
                break;
            case WeaponType.MissileGunWeapon:
                GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.MISSILE_WEAPON_COST,weapon);
                break;
            case WeaponType.TankWeapon:
                // Only the tank's price follows its upgrade level: 0 gives the base price, 1 gives
                // UP1, and anything higher gives UP2.
                int tankUpgradeCnt =Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon);
                if( tankUpgradeCnt == 0 )
                {
                    GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.TANK_WEAPON_COST,weapon);
                }
                else if ( tankUpgradeCnt == 1)
                {
                    GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.TANK_WEAPON_COST_UP1,weapon);
                }
                else
                {
                    GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.TANK_WEAPON_COST_UP2,weapon);
                }
            break;
            case WeaponType.WaveWeapon:
                GameEvents.RaiseOnWeaponTransist( Transaction.Buy ,Constants.WAVE_WEAPON_COST,weapon);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Initializes the weapon place points.
    /// </summary>
    private void InitializeWeaponPlacePoint()
    {
        // The list is rebuilt each level. Each child's position in the hierarchy becomes its
        // pointIndex, which ReportWeaponPlacePoint uses to index the list.
        if(weaponPlacePoint.Count > 0)
        {
            weaponPlacePoint.Clear();
        }
        Transform weaponPlacePointsParent = GameObject.FindGameObjectWithTag( Constants.WEAPON_PLACE_POINTS ).transform;
        for(int i = 0 ; i < weaponPlacePointsParent.childCount ; i ++)
        {
            // The spot sprite is hidden; a unit-size collider and a tk2d click item are added so
            // the spot can still be tapped.
            weaponPlacePointsParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            tk2dUIItem temp = weaponPlacePointsParent.GetChild(i).gameObject.AddComponent<tk2dUIItem>() ;
            BoxCollider tempCollider = weaponPlacePointsParent.GetChild(i).gameObject.AddComponent<BoxCollider>();
            tempCollider.size = Vector3.one;
            temp.OnClickUIItem += OnClickUIItem;
            weaponPlacePoint.Add(new WeaponPlacePoint(weaponPlacePointsParent.GetChild(i).gameObject ,weaponPlacePointsParent.GetChild(i).position,i,false));
        }
    }

    /// <summary>
    /// Adds the money on alien death.
    /// </summary>
    /// <param name="transformInstance"></param>
    /// <param name="alienName"></param>
    private void AddMoneyOnAlienDeath(Transform transformInstance,AlienName alienName)
    {
        // Unknown alien names give a reward of 0.
        float moneyHolds = 0;
        switch(alienName)
        {
            case AlienName.Alien1:
                moneyHolds = Constants.ALIEN1_MONEY;
                break;
            case AlienName.Alien2:
                moneyHolds = Constants.ALIEN2_MONEY;
                break;
            case AlienName.Alien3:
                moneyHolds = Constants.ALIEN3_MONEY;
                break;
            case AlienName.Alien4:
                moneyHolds = Constants.ALIEN4_MONEY;
                break;
            case AlienName.Alien5:
                moneyHolds = Constants.ALIEN5_MONEY;
                break;
            case AlienName.Alien6:
                moneyHolds = Constants.ALIEN6_MONEY;
                break;
            case AlienName.Alien7:
                moneyHolds = Constants.ALIEN7_MONEY;
                break;
            case AlienName.Alien8:
                moneyHolds = Constants.ALIEN8_MONEY;
                break;
            case AlienName.Alien9:
                moneyHolds = Constants.ALIEN9_MONEY;
                break;
            case AlienName.Alien10:
                moneyHolds = Constants.ALIEN10_MONEY;
                break;
            case AlienName.Alien11:
                moneyHolds = Constants.ALIEN11_MONEY;
                break;
            case AlienName.Alien12:
                moneyHolds = Constants.ALIEN12_MONEY;
                break;
            case AlienName.Alien13:
                moneyHolds = Constants.ALIEN13_MONEY;
                break;
            case AlienName.Alien14:
                moneyHolds = Constants.ALIEN14_MONEY;
                break;
            case AlienName.Alien15:
                moneyHolds = Constants.ALIEN15_MONEY;
                break;
            default:
                break;
        }
        // The money is handed to the UI; totalMoney is not changed here.
        Singleton<UIManager>.Instance.AddAlienRewardMoney( transformInstance , moneyHolds );
    }
    private void DestroyObject(GameObject objectRef)
    {
        GameObject.Destroy( objectRef );
    }

    /// <summary>
    /// Method for chanigng the gameSpeed
    /// </summary>
    private void SetGameSpeed()
    {
        // Each speed label maps to a smaller real scale: TwoX is 1.5, FourX is 2, EightX is 2.8.
        switch(currentGameSpeed)
        {
            case GameSpeed.OneX:
                Time.timeScale = 1;
                break;
            case GameSpeed.TwoX:
                Time.timeScale = 1.5f;
                break;
            case GameSpeed.FourX:
                Time.timeScale = 2f;
                break;
            case GameSpeed.EightX:
                Time.timeScale = 2.8f;
                break;         
            default:
                Time.timeScale = 1;
                break;
        }
    }
    /// <summary>
    /// Blast or explode this weapon.
    /// </summary>
    /// <param name="position"></param>
    private void BlastWeapon(Vector3 position)
    {
        SetParticleLayer((GameObject) Instantiate( blastPrefab , position , Quaternion.identity));
        Singleton<SoundManager>.Instance.PlaySFX( Constants.BLAST_SFX );
    }

    /// <summary>
    /// Sets the particle layerss.
    /// </summary>
    /// <param name="blastClone"></param>
    private void SetParticleLayer(GameObject blastClone)
    {
        ParticleSystem tempParticle = blastClone.GetComponent<ParticleSystem>();
        // The root system draws at order 0 and child i at order i+1, so children render above the
        // root in hierarchy order. Every child must have a ParticleSystem component.
        tempParticle.renderer.sortingLayerName = "2DParticles";
        tempParticle.renderer.sortingOrder = 0;
        for(int i = 0 ; i < blastClone.transform.childCount ; i ++)
        {
            tempParticle = blastClone.transform.GetChild(i).GetComponent<ParticleSystem>();
            tempParticle.renderer.sortingLayerName = "2DParticles";
            tempParticle.renderer.sortingOrder = i+1;
        }
    }

    public GameObject blastPrefab;

    /// <summary>
    /// Checks for ingame tutorial.
    /// </summary>
    /// <param name="level"></param>
    private void CheckForIngameTutorial(int level)
    {
        if(!Singleton<DataManager>.Instance.GetIngameTutorial( level ))
        {
            // FindObjectOfType returning null would fail on .gameObject before the null check is
            // reached.
            GameObject tempFlash = FindObjectOfType<InGameTutorial>().gameObject;
            if(tempFlash != null)
            {
                GameObject.Destroy( tempFlash );
            }
        }
    }
    /// <summary>
    /// A reference to aleint  Marker explaining the path inside Tele-port .
    /// </summary>
    public Transform pathMarkerPrefab;
    /// <summary>
    /// Show the explanatory view to get  1* for share on FB
    /// </summary>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    private IEnumerator ShowFacebookAdviseByDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Singleton<UIManager>.Instance.popUpView.ShowMessage("Get 1 STAR By Share On Facebook");
    }
    #region Event Responders
    /// <summary>
    /// Called when game gets over.
    /// </summary>
    /// <param name="isWin"></param>
    private void OnGameOver(bool isWin)
    {
        // The speed goes back to 1x first, so the victory and defeat views run at normal speed. On
        // a defeat, timeScale was already 0 and is set back to 1 here, then to 0 again by
        // PauseGame.
        CorrectGameSpeed();
        if(!isTutorial)
        {
            if(isWin)
            {
                // Health divided by 20, clamped to 1..5, is only a starting value. The bands below
                // replace it for any health from 1 to 100; for example, health 60 gives 3 stars.
                int achievedStar = Mathf.Clamp( Mathf.Abs( thisLevelHealth / 20 ) ,1,5);
                if(thisLevelHealth >= 91)
                {
                    achievedStar = 5;
                }
                else if(thisLevelHealth >= 71)
                {
                    achievedStar = 4;
                }
                else if(thisLevelHealth >=51)
                {
                    achievedStar = 3;
                }
                else if(thisLevelHealth >=21)
                {
                    achievedStar = 2;
                }
                else if(thisLevelHealth >=  1)
                {
                    achievedStar = 1;
                }

                LevelData currentLevel = Singleton<DataManager>.Instance.GetLevelData(Application.loadedLevel);
                // Stars are only added as the gain over the best previous result. Example: best 2,
                // now 4, adds 2 to totalStars.
                if(achievedStar > currentLevel.achievedStars)
                {
                    Singleton<DataManager>.Instance.totalStars += achievedStar - currentLevel.achievedStars;
                    Singleton<DataManager>.Instance.SetLevelData(Application.loadedLevel ,achievedStar);
                }
                //Unlock next level
                int nextLevelNo = Application.loadedLevel + 1;
                // The next level is the scene index plus one, and only levels 1 to 20 are
                // unlocked.
                if(nextLevelNo >= 1 && nextLevelNo <= 20)
                {
                    if(Singleton<DataManager>.Instance.GetLevelData( nextLevelNo ).isLock == true)
                    {
                        Singleton<DataManager>.Instance.SetLevelUnlock(nextLevelNo,true);
                    }
                }
                    
                Singleton<UIManager>.Instance.inGameView.ShowVictoryView(achievedStar);
                // The flag is stored as the strings "true" and "false". The advice shows only on
                // the first win ever, 0.8 s later in scaled time.
                if(Singleton<DataManager>.Instance.shareOnFBAdvised == "false")
                {
                    StartCoroutine(ShowFacebookAdviseByDelay( 0.8f ));
                    Singleton<DataManager>.Instance.shareOnFBAdvised = "true";
                }
            }
            else
            {
                PauseGame();    //Pause the game    
                Singleton<UIManager>.Instance.inGameView.ShowDefeatView();
            }
        }
    }

    /// <summary>
    /// Raises the on blast enemy event.
    /// 
    /// Called when in Game Alien dies.
    /// </summary>
    /// <param name="transformInstance">Transform instance.</param>
    /// <param name="alienName">Alien name.</param>
    private void OnBlastEnemy(Transform transformInstance,AlienName alienName)
    {
        // Kills and enemies reaching the base both lower enemiesAlive; enemiesKilled is not
        // changed here.
        enemiesAlive--;
		AddMoneyOnAlienDeath(transformInstance,alienName);
    }
    /// <summary>
    /// Raises the on UI weapon selected event.
    /// 
    /// 
    /// isTouchFromMain : determines whether touch id is from main spot or Confim Button
    /// 
    /// if false then cross button is touched.
    /// if true then this corresponds to the main spot touch.
    /// </summary>
    /// <param name="weaponType">Weapon type.</param>
    private void OnUIWeaponSelected(WeaponType weaponType  , int weaponPrice , bool isTouchFromMain)
    {
        if(isTouchFromMain)
        {
            CustomDebug.Log( weaponType+" Selected" );
            isWeaponDragging = true;
            Vector3 spawnWeaponPoint = Utility.GetTouchPositionRelativeToWorldSpace(Utility.GetTouchPosition());
            // The dragged weapon spawns 10 units further along z than the touch point in world
            // space.
            spawnWeaponPoint.z = spawnWeaponPoint.z + 10f;
            InstantiateWeapon(weaponType,spawnWeaponPoint);
        }
        else
        {
            isWeaponDragging = false;
            // A confirm uses the last tapped spot. If that spot is taken or too far away, nothing
            // is placed.
            WeaponPlacePoint mwPoint = GetNearestWeaponPoint(lastWeaponPointPos);
            if(mwPoint.pointIndex >= 0)
            {
                InstantiateWeaponAndPlace(mwPoint,weaponType,mwPoint.point);
            }
        }
    }
    /// <summary>
    /// Raises the on game speed change event.
    /// </summary>
    /// <param name="gameSpeed">Game speed.</param>
    private void OnGameSpeedChange(GameSpeed gameSpeed)
    {
        // The argument is the current speed, and the handler moves up one step in the cycle 1x,
        // 1.5, 2, 2.8, then back to 1x.
        switch(gameSpeed)
        {
            case GameSpeed.OneX:
                Time.timeScale = 1.5f;
                currentGameSpeed = GameSpeed.TwoX;
                break;
            case GameSpeed.TwoX:
                Time.timeScale = 2f;
                currentGameSpeed = GameSpeed.FourX;
                break;
            case GameSpeed.FourX:
                Time.timeScale = 2.8f;
                currentGameSpeed = GameSpeed.EightX;
                break;
            case GameSpeed.EightX:
                Time.timeScale = 1f;
                currentGameSpeed = GameSpeed.OneX;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Raises the on enemy reach target event.
    /// 
    /// Called when enemies DICAI. :(
    /// </summary>
    private void OnEnemyReachTarget()
    {
        enemiesAlive--;
        // Each enemy that reaches the base costs 1 health, through the clamped setter that can
        // trigger defeat.
        thisLevelHealth--;
    }

    /// <summary>
    /// Raises the on enemy destroy event.
    /// </summary>
    /// <param name="enemy">Enemy.</param>
    private void OnEnemyDestroy(Transform enemy, AlienName enemyName)
    {
        RemoveSpawnedEnemy(enemy);
    }

    /// <summary>
    /// Raises the on weapon transist event.
    /// 
    /// Called when any transation is done in Game.
    /// </summary>
    /// <param name="transactionStatus">Transaction status.</param>
    /// <param name="transactionAmount">Transaction amount.</param>
    private void OnWeaponTransist(Transaction transactionStatus ,float transactionAmount,Weapon weapon)
    {
        if(transactionStatus.Equals(Transaction.Buy))
        {
            // Buying has no balance check here; a repair only goes ahead if money covers it.
            Singleton<DataManager>.Instance.totalMoney -= transactionAmount;
        }
        else if(transactionStatus.Equals(Transaction.Sell))
        {
            Singleton<DataManager>.Instance.totalMoney += transactionAmount;
            // A sold weapon is removed with no blast effect.
            PhysicallyDestoryWeapon(weapon,false);
        }
        else if(transactionStatus.Equals(Transaction.Repair))
        {
            if(Singleton<DataManager>.Instance.totalMoney >= transactionAmount)
            {
                Singleton<DataManager>.Instance.totalMoney -= transactionAmount;
                weapon.RepairWeapon();
            }
        }
    }

    /// <summary>
    /// Raises the on wave defeted event.
    /// </summary>
    /// <param name="defetedWave">Defeted wave.</param>
    private void OnWaveDefeted(int defetedWave)
    {
        flyingAliensSoundCnt = 0;
        // The target list is emptied at each wave's end, so enemies still alive then are no longer
        // tracked as targets.
        spawnedEnemies.Clear();
        System.GC.Collect();
    }
    /// <summary>
    /// Raises the on facebook post event.
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    private void OnFacebookPost(bool state)
    {
        if(state)
        {
            // The sharing star is given once per level, gated by that level's isShareOnFB flag.
            if(!Singleton<DataManager>.Instance.GetLevelData( Application.loadedLevel ).isShareOnFB)
            {
                Singleton<DataManager>.Instance.totalStars++;
                Singleton<UIManager>.Instance.popUpView.ShowMessage( "1 STAR Awarded !!!" );
                Singleton<DataManager>.Instance.SetLevelShareOnFB(Application.loadedLevel, true);
            }
        }
        else
        {
            Singleton<UIManager>.Instance.popUpView.ShowMessage( "Failed to post on Facebook" );
        }
    }
    /// <summary>
    /// Raises the on game pause event.
    /// </summary>
    /// <param name="isPause">If set to <c>true</c> is pause.</param>
    private void OnGamePause(bool isPause)
    {
    }
    /// <summary>
    /// Raises the on power activate event.
    /// </summary>
    /// <param name="powerType">Power type.</param>
    private void OnPowerActivate(Power.SpecialPowerTypes powerType)
    {
        currentActivatedPowerUp = powerType;
        if(powerType.Equals(Power.SpecialPowerTypes.Freeze))
        {
            // Freeze pauses the wave and hides the toggle; deactivating it restarts the wave and
            // shows the toggle again.
            GameEvents.RaiseOnWaveStateChange( false );
			Singleton<UIManager>.Instance.inGameView.SetVisibilityOfWaveToggleButton( false );
        }
    }
    /// <summary>
    /// Raises the on power deactivate event.
    /// </summary>
    /// <param name="powerType">Power type.</param>
    private void OnPowerDeactivate(Power.SpecialPowerTypes powerType)
    {
        // Any deactivation resets the power to None, even when a different power is still active.
        currentActivatedPowerUp = Power.SpecialPowerTypes.None;
        if(powerType.Equals(Power.SpecialPowerTypes.Freeze))
        {
            GameEvents.RaiseOnWaveStateChange( true );
            Singleton<UIManager>.Instance.inGameView.SetVisibilityOfWaveToggleButton( true );
        }
    }
    /// <summary>
    /// Raises the on in app purchase success event.
    /// </summary>
    /// <param name="purchase">Purchase.</param>
    /// <param name="inAppProductType">In app product type.</param>
    private void OnInAppPurchaseSuccess(InAppPurchaseManager.InAppProducts purchase ,InAppPurchaseManager.InAppProductsTypes inAppProductType)
    {
        if(Singleton<DataManager>.Instance.isAd)
        {
            Singleton<DataManager>.Instance.isAd = false;
        }
    }

    /// <summary>
    /// Raises the on click UI item event.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void OnClickUIItem(tk2dUIItem obj)
    {
        // The tapped spot is stored so a later confirm in OnUIWeaponSelected can place the weapon
        // there.
        lastWeaponPointPos = obj.transform.position;
        if(onWeaponSpotTouch  != null)
        {
            onWeaponSpotTouch( lastWeaponPointPos);
        }
    }
    #endregion
}
