/*
 * Drives the game's whole menu and HUD flow from one scene-persistent component: menu buttons,
 * level-mode and level-select paging, the upgrade, power, store and settings panels, the in-level
 * weapon and wave controls, and the Android back key. Awake subscribes to the global GameEvents,
 * the purchase, social and ad managers, and the tk2d UI items, so most in-level work arrives as
 * handlers from the "HanderFunction" region. A pair of view fields records which panel is in front
 * and which one to return to. The back key, close buttons and OnLevelWasLoaded read that pair to
 * decide where to go next. Scene changes always run through LoadLevelAsync and finish in
 * OnLevelWasLoaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;


/// <summary>
/// Reached through Singleton&lt;UIManager&gt;.Instance, both from other managers and from inside
/// this class. Its Awake wiring must run before any GameEvents fire, because every UI reaction
/// depends on those subscriptions.
/// </summary>
public class UIManager : Singleton<UIManager>
{

    /// <summary>
    /// Screen state used for back-key routing and return targets. None is set during tutorials and
    /// after game over, and WatchAndroidBackButton ignores the key in that state.
    /// </summary>
    public enum GameView
    {
        MainView,
        LevelModeView,
        LevelSelectionView,
        InGameView,
        InGamePause,
        UpgradeView,
        PowerUpView,
        StoreView,
        LoadingView,
        Settings,
        Help,
        About,
        None
    }


    #region Public Member

    /// <summary>
    /// Background object for the menu scene. OnLevelWasLoaded turns it off inside levels and back
    /// on when scene 0 loads.
    /// </summary>
    public GameObject mainSpriteObject;
    /// <summary>
    /// Seconds LoadLevelAsync waits before it starts loading, which gives the loading view time to
    /// appear.
    /// </summary>
    public float levelLoadingWaitTime;

    [Header("Main UI")]
    public MainView mainView;
    public LevelModeView levelModeView;
    public AnimationHelper topBar;
    public LevelSelectionView levelSelectionView;
    public LoadingView loadingView;
    public InGameView inGameView;
    public UpgradeView upgradeView;

    public PowerView powerView;
    public PopupView popUpView;
    public StoreView storeView;
    public InGameStoreView inGameStoreView;
    public AnimationHelper levelUnlockerView;
    /// <summary>
    /// When true, Awake deactivates the in-game HUD before initialising it, so the menu scene
    /// starts without HUD elements showing.
    /// </summary>
    public bool disableInGameViewOnAwake = true;
    public GameSettingsView gameSettingsView;
    public AnimationHelper helpView;
    public AnimationHelper aboutView;
    /// <summary>
    /// Prefab for the floating money label, spawned from the bullets pool by AddAlienRewardMoney.
    /// </summary>
    public Transform alienRewardPrefab;
    /// <summary>
    /// Easing curve sampled by ProcessMoneyAnimation for both the label's arc position and its
    /// fade.
    /// </summary>
    public Curve moneyRewardCurve;
    /// <summary>
    /// While true, the Escape/back key is ignored entirely. Other scripts set it, since it is
    /// internal.
    /// </summary>
    internal bool isAnyButtonPressed;
    /// <summary>
    /// Wobble on the top bar's upgrade button. It is started when DataManager reports an upgrade
    /// available and stopped when the upgrade view opens.
    /// </summary>
    public ScaleWobble topBarUpgradeWobble;
    [Header("Santa")]
    public GameObject santa;

    #endregion Public Member

    #region Private Member

    /// <summary>
    /// The panel currently in front. WatchAndroidBackButton switches on it, so every open or close
    /// path must keep it accurate or the back key will close the wrong thing.
    /// </summary>
    GameView currentActivatedView;
    /// <summary>
    /// The view to return to when the upgrade, power or store panel closes, or when the level-mode
    /// back action runs. OnUpgrade fills it from currentActivatedView.
    /// </summary>
    GameView tempActivatedView;
    /// <summary>
    /// Weapon picked by the last real weapon touch. Sell, repair and damage re-pricing all act on
    /// it.
    /// </summary>
    Weapon currentTouchedWeapon;
    /// <summary>
    /// Health of the touched weapon. Its normalizedHealthFactor drives both prices in
    /// CalculatePriceAndShowWeaponView.
    /// </summary>
    Health currentTouchedWeaponHealth;
    /// <summary>
    /// Cached results of the last CalculatePriceAndShowWeaponView call. RepairWeapon and
    /// OnSellWeaponFeedback use them without recomputing.
    /// </summary>
    float repairingPrice;
    float sellingPrice;
    /// <summary>
    /// Level-select page 1 to 4, set by the four mode buttons and stepped by OnBackLevel and
    /// OnForwardLevel. It starts at 0, which those switches treat as a no-op.
    /// </summary>
    int currentLevelMode;
    /// <summary>
    /// Transform instance ID of the touched weapon, compared in OnWeaponDestroy. It is reset to 0
    /// when that weapon is destroyed.
    /// </summary>
    int currentSelectedWeaponId;
    bool _isWeaponViewOpen;
    /// <summary>
    /// Open/closed flags for the main view's share and settings popups. OnShare and OnSettings flip
    /// them, so calling either one again closes the popup.
    /// </summary>
    bool isShareButtonOpen;
    bool isSettingsButtonOpen;
    /// <summary>
    /// Set by OnHomeFromTutorial so the next scene-0 load shows the main view instead of level
    /// selection.
    /// </summary>
    bool isBackFromTutorial;
    /// <summary>
    /// Pending social intents. OnLoggedIn reads them after a login finishes to decide whether to
    /// send an app request or to post.
    /// </summary>
    bool isSharedOnFB;
    bool isPostOnFB;
    /// <summary>
    /// Tells PurchaseProduct which store to close: the main store when true, the in-game store
    /// otherwise.
    /// </summary>
    bool isMainStoreIsOpen;

    #endregion Private Member

    #region Properties

    /// <summary>
    /// Read-only view of whether the weapon sell/repair panel is up. OnRealWeaponTouch and
    /// OnWeaponDestroy change it.
    /// </summary>
    public bool isWeaponViewOpen
    {
        get { return _isWeaponViewOpen; }
    }
    #endregion

    #region Unity_Function
    void Awake()
    {
        // Subscriptions come first so the views initialised below, and any events they raise,
        // already have their handlers attached.
        RegisterUIWeaponsEvents();
        RegisterInGameSpeederEvents();
        RegisterGameSpecificEvents();

        if (disableInGameViewOnAwake)
        {
            // Deactivating before InitializeInGameView still lets the view set itself up while
            // staying hidden in the menu scene.
            inGameView.gameObject.SetActive(false);
        }
        inGameView.InitializeInGameView();
        levelSelectionView.InitLevelFixtures();
        // The main menu animates in over 0.4 s on startup.
        mainView.ShowView(0.4f);
        RegisterUpgradeViewEvents();
        RegisterHealthEvents();
        powerView.Init();
        storeView.Init();
        inGameStoreView.Init();

    }
    void Start()
    {
        // Runs in Start, after every Awake, so the upgrade view's own setup is done before its
        // fixtures are filled.
        upgradeView.SetFixtures();
    }

    void Update()
    {
        // Polled every frame because Unity maps the Android back button to KeyCode.Escape.
        WatchAndroidBackButton();
    }

    /// <summary>
    /// Unity callback after a scene finishes loading. Scene 0 is the menu and any higher index is a
    /// playable level (the tutorial is scene 22). It rebuilds HUD or menu state to match, then
    /// hides the loading view in both cases.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        inGameView.SetInGameViewFixtures();
        if (level > 0)
        {
            Singleton<UIManager>.Instance.inGameView.SetVisibilityOfWaveToggleButton(true);
            Singleton<SoundManager>.Instance.PlayLevelMusic();
            // The unlocker panel only appears for scenes 12 and up, while the DataManager unlock
            // flag is still false and the DataManager tutorial setting is off. For example,
            // loading scene 14 before unlocking shows it.
            if (level >= 12 && !Singleton<DataManager>.Instance.isLevel12To20Unlocked && !Singleton<DataManager>.Instance.tutorial)
            {
                levelUnlockerView.Animate(true);
            }
            mainSpriteObject.SetActive(false);
            inGameView.SetWaveToggleButtonState(true);
            inGameView.ShowView(0.0f);

            // Tutorials strip the HUD down, and setting the view to None makes the back key do
            // nothing during them.
            if (Singleton<GameManager>.Instance.isTutorial || Singleton<GameManager>.Instance.isSmallTutorial)
            {
                inGameView.HideWeaponSelectionView();
                inGameView.HideAllGameButtons();
                inGameView.HideGameStasticsUI();
                currentActivatedView = GameView.None;
                Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(false);
                Singleton<UIManager>.Instance.inGameView.ToggleInGamePurchaseViewVisibility(false);

            }
            else
            {
                inGameView.SetLevelSprite(Application.loadedLevel);
                currentActivatedView = GameView.InGameView;
                // After 2 s the wave pause/play button starts wobbling. OnWaveStateChange stops it
                // once a wave starts.
                StartCoroutine(BlinkPlayButtonByDelay(2.0f));
                if (level == 0)
                {
                    Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(false);
                }
                else
                {
                    Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(true);
                }
                Singleton<UIManager>.Instance.inGameView.ToggleInGamePurchaseViewVisibility(true);
            }


        }
        else
        {

            Singleton<SoundManager>.Instance.UnPauseMainMusic();
            mainSpriteObject.SetActive(true);
            inGameView.HideView(0.0f);
            // Coming home from the tutorial skips level selection and goes straight to the main
            // menu. The flag is cleared so the next menu load behaves normally.
            if (isBackFromTutorial)
            {
                isBackFromTutorial = false;
                mainView.ShowView(0.0f);
                currentActivatedView = GameView.MainView;
            }
            else
            {
                // Reopens level selection on the last mode page the player used, with no delay,
                // and restores the top bar.
                levelSelectionView.ShowView(currentLevelMode, false, 0.0f);
                currentActivatedView = GameView.LevelSelectionView;
                tempActivatedView = GameView.LevelSelectionView;

                ShowTopBar();
            }
            // Rating prompts are only offered on the menu scene, after returning from a level.
            CheckForAppRateing();
        }
        loadingView.HideView(0.0f);

        // Skips the upgrade-available check while the level unlocker panel is showing, so the two
        // popups are not shown together.
        if (!levelUnlockerView.gameObject.activeSelf)
        {
            StartCoroutine(CallCheckForUpgradeWeaponMesssage(2.0f));
        }
    }

    #endregion Unity_Function

    #region Public_Function

    public void SetTotalWaveForCurrentLevel(int totalWave)
    {
        inGameView.SetTotalWave(totalWave);
    }

    public void InitializeWeaponView(Dictionary<WeaponType, bool> weaponState)
    {
        inGameView.UpdateWeaponsSelectionOnLevelConfig(weaponState);
        inGameView.UpdateTouchWeaponsSelectionOnLevelConfig(weaponState);
    }

    /// <summary>
    /// Spawns a floating money label at the given world position and animates it toward the HUD
    /// money counter. The money is only credited when the animation ends, in ProcessMoneyAnimation,
    /// so the total rises as the label arrives.
    /// </summary>
    public void AddAlienRewardMoney(Transform transformInstance, float moneyToAdd)
    {
        Transform moneyRewardLabel = PoolManager.Pools[Constants.BULLETS_POOL].Spawn(alienRewardPrefab, transformInstance.position, Quaternion.identity);

        MoneyAnimationData animData;
        animData = new MoneyAnimationData();
        animData.trans = moneyRewardLabel;
        animData.fromPos = moneyRewardLabel.position;
        // The target sits 0.6 units right of the money text, so the label lands next to the number
        // rather than on it.
        animData.toPos = inGameView.totalMoneyText.transform.position + Vector3.right * 0.6f;
        // Speed is a duration: ProcessMoneyAnimation uses rate = 1 / 0.5 = 2, so the flight takes
        // about 0.5 s.
        animData.speed = 0.5f;
        animData.rewardMoney = moneyToAdd;

        StartCoroutine(ProcessMoneyAnimation(animData));
    }

    public GameView GetCurrentActivatedView()
    {
        return currentActivatedView;
    }

    public void SetCurrentActivatedView(GameView gameView)
    {
        currentActivatedView = gameView;
    }

    public void ShowBannerAdsBySomeDelay(float delay, bool isBottom = true)
    {
        StartCoroutine(ShowBannerAdByDelay(delay, isBottom));
    }

    public void HideBannderAd()
    {
        Singleton<AdmobManager>.Instance.HideBannerAd();
    }



    public void ShowWeaponConfirmationView(Vector3 position)
    {
        inGameView.ShowWeaponConfirmationView(position);
    }

    public void HideWeaponConfirmationView()
    {
        inGameView.HideWeaponConfirmationView();
    }

    #endregion Public_Function

    #region UI_Interactions
    /// <summary>
    /// Main Play button. It acts only after the main view has finished animating in, which stops
    /// double taps mid-animation. Analytics is tracked on every press, even when the guard blocks
    /// the rest.
    /// </summary>
    public void OnPlay()
    {
        if (mainView.isFullyAnimated)
        {
            // In normal play the star count is pushed to the mode view and the main view hides.
            // OnMainViewHide then shows the mode view and top bar halfway through that hide.
            if (!Singleton<GameManager>.Instance.isSmallTutorial)
            {
                Singleton<UIManager>.Instance.levelModeView.SetStar(Singleton<DataManager>.Instance.totalStars);
                currentActivatedView = GameView.LevelModeView;
                tempActivatedView = GameView.LevelModeView;
                mainView.HideView(OnMainViewHide);

                // Hide Share Button
                if (isShareButtonOpen)
                {
                    OnShare();
                }
            }
            else
            {
                // With the small-tutorial flag set, the tutorial scene loads straight away:
                // passing Ok to OnTutorialPlay acts as an automatic confirmation.
                currentActivatedView = GameView.None;
                OnTutorialPlay(AlertFeedback.Ok);
            }

            //Hide Settings Button
            if (isSettingsButtonOpen)
            {
                OnSettings();
            }
        }
        Singleton<GameAnalyticsManager>.Instance.TrackGamePlayed();
    }

    /// <summary>
    /// Toggles the share popup and tells the main view the new state. Other handlers call it only
    /// when the popup is open, to close it.
    /// </summary>
    public void OnShare()
    {
        if (!isShareButtonOpen)
        {
            isShareButtonOpen = true;
            mainView.sharePopup.Animate(true);
        }
        else
        {
            mainView.sharePopup.Animate(false);
            isShareButtonOpen = false;
        }
        mainView.OnToggleShare(isShareButtonOpen);
    }

    /// <summary>
    /// Toggles the settings popup on the main view. OnRealSettings, OnAbout and OnHelp call it
    /// after opening their panel, which flips the popup state.
    /// </summary>
    public void OnSettings()
    {
        if (!isSettingsButtonOpen)
        {
            isSettingsButtonOpen = true;
            mainView.settingAnimationHelper.Animate(true);
        }
        else
        {
            mainView.settingAnimationHelper.Animate(false);
            isSettingsButtonOpen = false;
        }
    }

    /// <summary>
    /// Opens the full settings panel and marks Settings as current, so the back key routes to
    /// OnCloseSettings.
    /// </summary>
    public void OnRealSettings()
    {
        gameSettingsView.ShowView();
        currentActivatedView = GameView.Settings;
        OnSettings();
    }

    public void OnAbout()
    {
        // Setting About as current lets the back key reach OnCloseAbout. Closing always returns to
        // MainView, since this panel is only opened from the main menu.
        aboutView.Animate(true);
        currentActivatedView = GameView.About;
        OnSettings();
    }

    public void OnCloseAbout()
    {
        aboutView.Animate(false);
        currentActivatedView = GameView.MainView;
    }

    public void OnHelp()
    {
        // Same pattern as About: the back key reaches OnCloseHelp through the Help state.
        helpView.Animate(true);
        currentActivatedView = GameView.Help;
        OnSettings();
    }

    public void OnCloseHelp()
    {
        helpView.Animate(false);
        currentActivatedView = GameView.MainView;
    }

    public void OnFacebook()
    {
        // The share popup is closed after starting the login, if it was open.
        Singleton<FacebookManager>.Instance.LogIn();
        if (isShareButtonOpen)
        {
            OnShare();
        }
    }

    public void OnTwitter()
    {
        Singleton<TwitterManager>.Instance.Login();
        if (isShareButtonOpen)
        {
            OnShare();
        }
    }

    /// <summary>
    /// The first tap signs in when the user is not authenticated. The achievement UI only opens on
    /// a later tap once signed in.
    /// </summary>
    public void OnAchievement()
    {
        if (!Singleton<GameCenterManager>.Instance.IsUserAuthenticated())
        {
            Singleton<GameCenterManager>.Instance.LogIn();
        }
        else
        {
            Singleton<GameCenterManager>.Instance.ShowAchievementUI();
        }
    }

    /// <summary>
    /// Opens the store page and grants 2 stars only once, guarded by isAppReated. The
    /// congratulation message waits 2 s so it appears after the app returns from the browser.
    /// </summary>
    public void OnRateUs()
    {
        Application.OpenURL("https://store.example/aliensattack");

        if (!Singleton<DataManager>.Instance.isAppReated)
        {
            Singleton<DataManager>.Instance.isAppReated = true;
            Singleton<DataManager>.Instance.totalStars += 2;
            StartCoroutine(RateAppAwardByDelay(2.0f));
        }
    }

    /// <summary>
    /// Feedback and the social like button each grant 1 star once, with their own persistent flag.
    /// Both reuse FeedbackAwardByDelay for the message.
    /// </summary>
    public void OnFeedback()
    {
        Application.OpenURL("https://feedback.example/aliensattack");
        if (!Singleton<DataManager>.Instance.isFeedbackGiven)
        {
            Singleton<DataManager>.Instance.isFeedbackGiven = true;
            Singleton<DataManager>.Instance.totalStars += 1;
            StartCoroutine(FeedbackAwardByDelay(2.0f));
        }
    }

    public void OnFBLikeUse()
    {
        Application.OpenURL("https://social.example/aliensattack");
        if (!Singleton<DataManager>.Instance.isFBLiked)
        {
            Singleton<DataManager>.Instance.isFBLiked = true;
            Singleton<DataManager>.Instance.totalStars += 1;
            StartCoroutine(FeedbackAwardByDelay(2.0f));
        }
    }

    /// <summary>
    /// The four mode handlers differ only in the page number they store (1 to 4). Each needs the
    /// mode view fully animated, marks level selection as both current and return view, shows that
    /// page after 0.5 s, and shows a bottom banner after the same delay.
    /// </summary>
    public void OnDayMode()
    {
        if (levelModeView.isFullyAnimated)
        {
            currentActivatedView = GameView.LevelSelectionView;
            tempActivatedView = GameView.LevelSelectionView;
            currentLevelMode = 1;
            levelModeView.HideView();
            levelSelectionView.ShowView(currentLevelMode, false, 0.5f);
            StartCoroutine(ShowBannerAdByDelay(0.5f, true));
        }
    }

    public void OnSnowMode()
    {
        if (levelModeView.isFullyAnimated)
        {
            currentActivatedView = GameView.LevelSelectionView;
            tempActivatedView = GameView.LevelSelectionView;
            currentLevelMode = 2;
            levelModeView.HideView();
            levelSelectionView.ShowView(currentLevelMode, false, 0.5f);
            StartCoroutine(ShowBannerAdByDelay(0.5f, true));
        }
    }

    public void OnDezertMode()
    {
        if (levelModeView.isFullyAnimated)
        {
            currentActivatedView = GameView.LevelSelectionView;
            tempActivatedView = GameView.LevelSelectionView;
            currentLevelMode = 3;
            levelModeView.HideView();
            levelSelectionView.ShowView(currentLevelMode, false, 0.5f);
            StartCoroutine(ShowBannerAdByDelay(0.5f, true));
        }
    }
    public void OnNightMode()
    {
        if (levelModeView.isFullyAnimated)
        {
            currentActivatedView = GameView.LevelSelectionView;
            tempActivatedView = GameView.LevelSelectionView;
            currentLevelMode = 4;
            levelModeView.HideView();
            levelSelectionView.ShowView(currentLevelMode, false, 0.5f);
            StartCoroutine(ShowBannerAdByDelay(0.5f, true));
        }
    }

    /// <summary>
    /// Back action for the mode and level-select screens, routed by tempActivatedView. From the
    /// mode view it returns to the main menu and hides the top bar. From level selection it steps
    /// back one page through OnBackLevel.
    /// </summary>
    public void OnLevelModeBack()
    {
        CustomDebug.Log(currentActivatedView);
        if (tempActivatedView.Equals(GameView.LevelModeView))
        {
            HideTopBar();
            levelModeView.HideView();
            mainView.ShowView(0.3f);
            currentActivatedView = GameView.MainView;
        }
        else if (tempActivatedView.Equals(GameView.LevelSelectionView))
        {
            OnBackLevel();
        }
    }

    /// <summary>
    /// Opens the upgrade view and records where it came from so OnCloseUpgrade can return there.
    /// Only the in-game origin passes isFromGame = true. Any origin not listed (for example Help)
    /// is stored as None.
    /// </summary>
    public void OnUpgrade()
    {
        bool isFromGame = false;
        if (currentActivatedView.Equals(GameView.InGameView))
        {
            isFromGame = true;
            tempActivatedView = GameView.InGameView;
        }
        else if (currentActivatedView.Equals(GameView.LevelModeView))
        {
            tempActivatedView = GameView.LevelModeView;
        }
        else if (currentActivatedView.Equals(GameView.LevelSelectionView))
        {
            tempActivatedView = GameView.LevelSelectionView;
        }
        else if (currentActivatedView.Equals(GameView.MainView))
        {
            tempActivatedView = GameView.MainView;
        }
        else
        {
            tempActivatedView = GameView.None;
        }

        currentActivatedView = GameView.UpgradeView;
        upgradeView.ShowView(0.0f, isFromGame);

        // Opening the upgrade view stops the top-bar wobble. OnCloseUpgrade restarts it if an
        // upgrade is still flagged as available.
        if (topBarUpgradeWobble.isWobble)
        {
            topBarUpgradeWobble.ToggleWobbling(false);
        }
    }

    /// <summary>
    /// Marks the main store as open so PurchaseProduct closes this store, not the in-game one.
    /// </summary>
    public void OnStore()
    {
        isMainStoreIsOpen = true;
        currentActivatedView = GameView.StoreView;
        storeView.ShowView();
    }

    public void OnPowerPurchase()
    {
        currentActivatedView = GameView.PowerUpView;
        powerView.ShowView();
    }

    /// <summary>
    /// Steps level selection back one page. Page 1 leaves level selection for the mode view and
    /// hides the banner. Pages 2 to 4 hide the current page and show the previous one, for example
    /// 3 hides page 3 and shows 2. The true argument is the backward direction, matching
    /// OnForwardLevel's false.
    /// </summary>
    public void OnBackLevel()
    {
        switch (currentLevelMode)
        {
            case 1:
                currentActivatedView = GameView.LevelModeView;
                tempActivatedView = GameView.LevelModeView;
                levelSelectionView.DisableBothButtons();
                levelSelectionView.HideView(currentLevelMode, true);
                levelModeView.ShowView(0.5f);
                Singleton<AdmobManager>.Instance.HideBannerAd();
                break;
            case 2:
                levelSelectionView.HideView(currentLevelMode, true);
                levelSelectionView.ShowView(--currentLevelMode, true);
                break;
            case 3:
                levelSelectionView.HideView(currentLevelMode, true);
                levelSelectionView.ShowView(--currentLevelMode, true);
                break;
            case 4:
                levelSelectionView.HideView(currentLevelMode, true);
                levelSelectionView.ShowView(--currentLevelMode, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Steps level selection forward one page with the direction flag false. Page 4 is the last, so
    /// nothing happens there, and mode 0 also falls through.
    /// </summary>
    public void OnForwardLevel()
    {
        switch (currentLevelMode)
        {
            case 1:
                levelSelectionView.HideView(currentLevelMode, false);
                levelSelectionView.ShowView(++currentLevelMode, false);
                break;
            case 2:
                levelSelectionView.HideView(currentLevelMode, false);
                levelSelectionView.ShowView(++currentLevelMode, false);
                break;
            case 3:
                levelSelectionView.HideView(currentLevelMode, false);
                levelSelectionView.ShowView(++currentLevelMode, false);
                break;
            case 4:
                //Do nothing
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Maps a pressed weapon button's tag to its WeaponType and raises selection with its price.
    /// The trailing true marks the main weapon bar. Tags that match none of the six constants raise
    /// nothing.
    /// </summary>
    public void OnClickUIWeapon(tk2dUIItem uiItem)
    {
        UIWeapon weapon = uiItem.GetComponent<UIWeapon>();
        if (uiItem.tag.Equals(Constants.LASER_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.LaserWeapon, weapon.weaponPrice, true);
        }
        else if (uiItem.tag.Equals(Constants.FREEZER_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.FreezerWeapon, weapon.weaponPrice, true);
        }
        else if (uiItem.tag.Equals(Constants.MISSILE_GUN_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.MissileGunWeapon, weapon.weaponPrice, true);
        }
        else if (uiItem.tag.Equals(Constants.TANK_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.TankWeapon, weapon.weaponPrice, true);
        }
        else if (uiItem.tag.Equals(Constants.WAVE_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.WaveWeapon, weapon.weaponPrice, true);
        }
        else if (uiItem.tag.Equals(Constants.FLAME_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.FlameWeapon, weapon.weaponPrice, true);
        }
    }


    /// <summary>
    /// Same tag mapping as OnClickUIWeapon but raised with false. It is attached to the touch
    /// weapon picker's items in RegisterUIWeaponsEvents.
    /// </summary>
    private void OnClickUIWeaponForTouch(tk2dUIItem uiItem)
    {
        UIWeapon weapon = uiItem.GetComponent<UIWeapon>();
        if (uiItem.tag.Equals(Constants.LASER_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.LaserWeapon, weapon.weaponPrice, false);
        }
        else if (uiItem.tag.Equals(Constants.FREEZER_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.FreezerWeapon, weapon.weaponPrice, false);
        }
        else if (uiItem.tag.Equals(Constants.MISSILE_GUN_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.MissileGunWeapon, weapon.weaponPrice, false);
        }
        else if (uiItem.tag.Equals(Constants.TANK_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.TankWeapon, weapon.weaponPrice, false);
        }
        else if (uiItem.tag.Equals(Constants.WAVE_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.WaveWeapon, weapon.weaponPrice, false);
        }
        else if (uiItem.tag.Equals(Constants.FLAME_WEAPON))
        {
            GameEvents.RaiseOnUIWeaponSelected(WeaponType.FlameWeapon, weapon.weaponPrice, false);
        }
    }


    /// <summary>
    /// Speed buttons are identified by tag. An unrecognised tag changes nothing.
    /// </summary>
    public void OnClickSpeederButton(tk2dUIItem uiItem)
    {
        if (uiItem.CompareTag(Constants.ONE_X))
        {
            GameEvents.RaiseOnGameSpeedChange(GameSpeed.OneX);
        }
        else if (uiItem.CompareTag(Constants.TWO_X))
        {
            GameEvents.RaiseOnGameSpeedChange(GameSpeed.TwoX);
        }
        else if (uiItem.CompareTag(Constants.FOUR_X))
        {
            GameEvents.RaiseOnGameSpeedChange(GameSpeed.FourX);
        }
        else if (uiItem.CompareTag(Constants.EIGHT_X))
        {
            GameEvents.RaiseOnGameSpeedChange(GameSpeed.EightX);
        }
    }

    public void OnToggleWave(tk2dUIToggleButton toggleButton)
    {
        // The raised state is the inverse of the toggle's IsOn, so an "on" toggle means the wave
        // is paused.
        GameEvents.RaiseOnWaveStateChange(!toggleButton.IsOn);
    }

    /// <summary>
    /// In-level back action. Normally it pauses the game, shows the pause view with a banner, and
    /// enters InGamePause so a second back press resumes. During the small tutorial it asks about
    /// skipping instead, and OnSkipTutorialPlay resumes the game whatever the answer.
    /// </summary>
    public void OnBackFromInGameView()
    {
        if (!Singleton<GameManager>.Instance.isSmallTutorial)
        {
            Singleton<AdmobManager>.Instance.ShowBannerAd(true);
            Singleton<GameManager>.Instance.PauseGame();
            inGameView.ShowPauseView();
            currentActivatedView = GameView.InGamePause;
        }
        else
        {
            popUpView.ShowAlert("Do You Want Skip Tutorial ?", OnSkipTutorialPlay);
            Singleton<GameManager>.Instance.PauseGame();
        }
    }

    /// <summary>
    /// Leaves the level for the menu scene. Powers are ended, music and banner stopped, game speed
    /// corrected and enemies despawned before the load. OnResume runs first so the game's paused
    /// state and pause view are cleared before the scene changes. The quit event is raised last.
    /// </summary>
    public void OnHome()
    {
        Singleton<PowerManager>.Instance.EndPowers();
        Singleton<SoundManager>.Instance.StopLevelMusic();
        Singleton<AdmobManager>.Instance.HideBannerAd();
        Singleton<GameManager>.Instance.CorrectGameSpeed();
        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        OnResume();
        loadingView.ShowView();
        StartCoroutine(LoadLevelAsync(0));
        GameEvents.RaiseOnGameQuit();
    }

    /// <summary>
    /// Tutorial exit path. The flag makes OnLevelWasLoaded show the main menu instead of level
    /// selection.
    /// </summary>
    public void OnHomeFromTutorial()
    {
        isBackFromTutorial = true;
        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        loadingView.ShowView();
        StartCoroutine(LoadLevelAsync(0));
    }

    /// <summary>
    /// Hides the banner, resumes the game and hides the pause view. It is also reused by the home,
    /// retry and next-level paths as part of their teardown.
    /// </summary>
    public void OnResume()
    {
        Singleton<AdmobManager>.Instance.HideBannerAd();
        Singleton<GameManager>.Instance.ResumeGame();
        inGameView.HidePauseView();
        currentActivatedView = GameView.InGameView;
    }

    /// <summary>
    /// Same teardown as OnHome, then reloads the current scene index.
    /// </summary>
    public void OnRetry()
    {
        Singleton<PowerManager>.Instance.EndPowers();
        Singleton<SoundManager>.Instance.StopLevelMusic();
        Singleton<AdmobManager>.Instance.HideBannerAd();
        Singleton<GameManager>.Instance.CorrectGameSpeed();
        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        OnResume();
        loadingView.ShowView();
        StartCoroutine(LoadLevelAsync(Application.loadedLevel));
    }

    /// <summary>
    /// Same teardown as OnRetry, but it loads the next scene index only while the current one is
    /// below 20. For example, scene 19 loads 20, and scene 20 runs the teardown without loading
    /// anything.
    /// </summary>
    public void OnNextLevel()
    {
        Singleton<PowerManager>.Instance.EndPowers();
        Singleton<AdmobManager>.Instance.HideBannerAd();
        Singleton<GameManager>.Instance.CorrectGameSpeed();
        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        OnResume();
        if (Application.loadedLevel < 20)
        {
            loadingView.ShowView();
            StartCoroutine(LoadLevelAsync(Application.loadedLevel + 1));
        }

    }

    /// <summary>
    /// The game stays paused while the confirmation is up. OnSellWeaponFeedback sells on Ok and
    /// resumes on either answer.
    /// </summary>
    public void SellWeapon()
    {
        popUpView.ShowAlert("Do you want to Sell weapon?", OnSellWeaponFeedback, "Yes", "No");
        Singleton<GameManager>.Instance.PauseGame();
    }
    /// <summary>
    /// Uses the repair price cached by the last CalculatePriceAndShowWeaponView call for
    /// currentTouchedWeapon, so a weapon must have been touched first.
    /// </summary>
    public void RepairWeapon()
    {
        GameEvents.RaiseOnWeaponTransist(Transaction.Repair, repairingPrice, currentTouchedWeapon);
        inGameView.HideWeaponView();
    }


    /// <summary>
    /// Adjusts the persistent money total by 10 in either direction without any bounds check.
    /// </summary>
    public void PlusMoney()
    {
        Singleton<DataManager>.Instance.totalMoney += 10.0f;
    }


    public void MinusMoney()
    {
        Singleton<DataManager>.Instance.totalMoney -= 10.0f;
    }


    /// <summary>
    /// When already logged in, it shows a loading popup and posts after 1 s. Otherwise it remembers
    /// the intent in isPostOnFB and logs in, and OnLoggedIn calls back here when login succeeds.
    /// </summary>
    public void OnInGameFacebook()
    {
        if (Singleton<FacebookManager>.Instance.isLoggedIn)
        {
            inGameView.facebookWobble.ToggleWobbling(false);
            popUpView.ShowLoading("Please wait, sharing on facebook");
            StartCoroutine(ShareOnFB(1.0f));
        }
        else
        {
            isPostOnFB = true;
            Singleton<FacebookManager>.Instance.LogIn();
        }
    }

    public void OnInGameTwitter()
    {
        Singleton<TwitterManager>.Instance.PostImage();
    }

    /// <summary>
    /// Confirms placement: GameManager activates the most recently placed weapon and the
    /// confirmation view closes. The false path instead lets the view destroy the pending weapon.
    /// </summary>
    public void OnWeaponPlaceTrue()
    {
        Singleton<GameManager>.Instance.ActiveLastWeapon();
        HideWeaponConfirmationView();
    }

    public void OnWeaponPlaceFalse()
    {
        inGameView.HideAndDestroyWeaponConfirmationView();
    }

    public void OnWinGameOver()
    {
        Singleton<GameManager>.Instance.ManualGameOver();
    }

    void OnSellWeaponFeedback(AlertFeedback obj)
    {
        if (obj.Equals(AlertFeedback.Ok))
        {
            GameEvents.RaiseOnWeaponTransist(Transaction.Sell, sellingPrice, currentTouchedWeapon);
            inGameView.HideWeaponView();
        }
        Singleton<GameManager>.Instance.ResumeGame();
    }

    #endregion UI_Interactions

    #region Upgrade_View_Interactions

    /// <summary>
    /// Closes the upgrade view and restores the view recorded by OnUpgrade. An in-game origin also
    /// resumes the game and clears the return target. A None origin leaves currentActivatedView
    /// unchanged.
    /// </summary>
    public void OnCloseUpgrade()
    {
        Debug.Log(tempActivatedView);
        if (tempActivatedView.Equals(GameView.LevelModeView))
        {
            currentActivatedView = GameView.LevelModeView;
        }
        else if (tempActivatedView.Equals(GameView.LevelSelectionView))
        {
            currentActivatedView = GameView.LevelSelectionView;
        }
        else if (tempActivatedView.Equals(GameView.MainView))
        {
            currentActivatedView = GameView.MainView;
        }
        else if (tempActivatedView.Equals(GameView.InGameView))
        {
            tempActivatedView = GameView.None;
            currentActivatedView = GameView.InGameView;
            Singleton<GameManager>.Instance.ResumeGame();
        }

        upgradeView.HideView();
        if (Singleton<DataManager>.Instance.isWeaponUpgradeAvailable)
        {
            topBarUpgradeWobble.ToggleWobbling(true);
        }
    }

    /// <summary>
    /// Spends the wave-weapon star price. When a level's weapon state exists, the in-level
    /// selection bars are rebuilt so the new weapon appears there at once.
    /// </summary>
    public void UnlockWaveWeapon()
    {
        if (Singleton<DataManager>.Instance.totalStars >= Constants.WAVE_WEAPON_UNLOCK_STARS)
        {
            Singleton<DataManager>.Instance.isWaveWeaponUnlocked = true;
            Singleton<DataManager>.Instance.totalStars -= Constants.WAVE_WEAPON_UNLOCK_STARS;
            upgradeView.SetFixtures();
            if (Singleton<GameManager>.Instance.weaponState != null)
            {
                InitializeWeaponView(Singleton<GameManager>.Instance.weaponState);
            }
            inGameView.UpdateWeaponSelection();
        }
        else
        {
            popUpView.ShowMessage("Not enough STARS to unlock this item");
        }

    }

    #endregion Upgrade_View_Interactions

    #region Power_View_Interactions

    /// <summary>
    /// Only the mode and level-select origins are restored here. Other values of tempActivatedView
    /// leave the current view as it was.
    /// </summary>
    public void OnClosePower()
    {
        if (tempActivatedView.Equals(GameView.LevelModeView))
        {
            currentActivatedView = GameView.LevelModeView;
        }
        else if (tempActivatedView.Equals(GameView.LevelSelectionView))
        {
            currentActivatedView = GameView.LevelSelectionView;
        }
        powerView.HideView();
    }

    /// <summary>
    /// Spends stars to unlock the power stored in isMoneyPowerUnlocked, then refreshes the power
    /// view's fixtures.
    /// </summary>
    public void UnlockShieldPower()
    {
        if (Singleton<DataManager>.Instance.totalStars >= Constants.MONEY_POWER_UNLOCK_STARS)
        {
            Singleton<DataManager>.Instance.isMoneyPowerUnlocked = true;
            Singleton<DataManager>.Instance.totalStars -= Constants.MONEY_POWER_UNLOCK_STARS;
            powerView.ResetFixtures();
        }
        else
        {
            popUpView.ShowMessage("Not enough STARS to unlock this item");
        }
    }

    #endregion Power_View_Interactions

    #region Store_View_Interactions

    /// <summary>
    /// Closes the main store and restores the mode or level-select view. If the purchase manager
    /// has lost its store connection, it reconnects here so the next purchase attempt has one.
    /// </summary>
    public void OnCloseStore()
    {
        isMainStoreIsOpen = false;
        if (tempActivatedView.Equals(GameView.LevelModeView))
        {
            currentActivatedView = GameView.LevelModeView;
        }
        else if (tempActivatedView.Equals(GameView.LevelSelectionView))
        {
            currentActivatedView = GameView.LevelSelectionView;
        }
        if (!Singleton<InAppPurchaseManager>.Instance.IsConnectedToStore)
        {
            Singleton<InAppPurchaseManager>.Instance.Reconnect();
        }
        storeView.HideView();
    }

    /// <summary>
    /// Starts a purchase, closes whichever store launched it, and shows a loading popup.
    /// OnInAppPurchaseSuccess or OnInAppPurchaseFail hides that popup when the result arrives.
    /// </summary>
    public void PurchaseProduct(InAppPurchaseManager.InAppProducts product)
    {
        CustomDebug.Log("Purchase" + product);
        Singleton<InAppPurchaseManager>.Instance.PurchaseProduct(product);
        if (isMainStoreIsOpen)
        {
            OnCloseStore();
            // Redundant after OnCloseStore, which already clears the flag, but harmless.
            isMainStoreIsOpen = false;
        }
        else
        {
            OnCloseInGameStoreViewNotResume();
        }
        popUpView.ShowLoading("Purchasing product...");
    }

    #endregion Store_View_Interactions

    #region InGameStore_View_Interactions

    /// <summary>
    /// The star reward comes from OnVideoAdFinished, and only when the ad was actually shown.
    /// </summary>
    public void GetFreeStars()
    {
        Singleton<VideoAdManager>.Instance.ShowVideoAd();
        OnCloseStore();
    }

    /// <summary>
    /// Toggles the in-game store and pauses the game while it is open. An open power-up drawer is
    /// closed first through its opener, so the two panels never overlap.
    /// </summary>
    public void OnInGameStore()
    {
        if (inGameView.IsPowerupView)
        {
            inGameView.OnClickPowerOpener();
        }
        if (!inGameStoreView.animationHelper.isOpen)
        {
            inGameStoreView.ShowView();
            Singleton<GameManager>.Instance.PauseGame();
        }
        else
        {
            inGameStoreView.HideView();
            Singleton<GameManager>.Instance.ResumeGame();
        }
    }

    public void OnCloseInGameStoreView()
    {
        inGameStoreView.HideView();
        Singleton<GameManager>.Instance.ResumeGame();
    }

    /// <summary>
    /// Used by PurchaseProduct: the game stays paused until the purchase result handlers or the
    /// message callback resume it.
    /// </summary>
    public void OnCloseInGameStoreViewNotResume()
    {
        inGameStoreView.HideView();
    }


    #endregion InGameStore_View_Interactions

    #region Level_Unlocker_View_Interactions

    /// <summary>
    /// Sets isSharedOnFB so a login finished through OnLoggedIn sends the app request. A successful
    /// request unlocks levels 12 to 20 in OnAppRequest.
    /// </summary>
    public void OnShareOnFB()
    {
        isSharedOnFB = true;
        if (Singleton<FacebookManager>.Instance.isLoggedIn)
        {
            Singleton<FacebookManager>.Instance.AppRequest();
        }
        else
        {
            Singleton<FacebookManager>.Instance.LogIn();
        }

    }

    /// <summary>
    /// The star alternative to sharing: it spends LEVEL_UNLOCK_STARS, sets the same unlock flag and
    /// closes the panel.
    /// </summary>
    public void OnStarToUnlock20Levels()
    {
        if (Singleton<DataManager>.Instance.totalStars >= Constants.LEVEL_UNLOCK_STARS)
        {
            Singleton<DataManager>.Instance.totalStars -= Constants.LEVEL_UNLOCK_STARS;
            Singleton<DataManager>.Instance.isLevel12To20Unlocked = true;
            levelUnlockerView.Animate(false);
        }
        else
        {
            popUpView.ShowMessage("Not enough STARS to unlock levels");
        }
    }

    /// <summary>
    /// Declining the unlocker sends the player back to the menu scene with the same speed reset and
    /// enemy despawn as OnHome.
    /// </summary>
    public void OnCloseLevelUnlocker()
    {
        levelUnlockerView.Animate(false);
        Singleton<GameManager>.Instance.CorrectGameSpeed();
        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        loadingView.ShowView();
        StartCoroutine(LoadLevelAsync(0));
    }

    #endregion Level_Unlocker_View_Interactions

    #region Settings_View_Interactions
    /// <summary>
    /// Slider values are saved to DataManager first and then applied from there, so the stored and
    /// audible volumes match.
    /// </summary>
    public void OnScrollMusic(tk2dUIScrollbar obj)
    {
        Singleton<DataManager>.Instance.musicVolume = obj.Value;
        SoundManager.Instance.SetMusicVolume(Singleton<DataManager>.Instance.musicVolume);
    }
    public void OnScrollSound(tk2dUIScrollbar obj)
    {
        Singleton<DataManager>.Instance.soundVolume = obj.Value;
        SoundManager.Instance.SetSoundVolume(Singleton<DataManager>.Instance.soundVolume);
        // A button sound plays after each change so the player hears the new level.
        Singleton<SoundManager>.Instance.PlaySFX(Constants.UI_BUTTON_SFX);
    }

    public void OnRestorePurchase()
    {

    }

    public void OnCloseSettings()
    {
        currentActivatedView = GameView.MainView;
        gameSettingsView.HideView();
    }

    /// <summary>
    /// Flips the persistent tutorial setting and keeps GameManager's small-tutorial flag in step,
    /// then updates the settings toggle display.
    /// </summary>
    public void OnTutorialOnOff()
    {

        if (Singleton<DataManager>.Instance.tutorial)
        {
            Singleton<DataManager>.Instance.tutorial = false;
            Singleton<GameManager>.Instance.isSmallTutorial = false;
        }
        else
        {
            Singleton<DataManager>.Instance.tutorial = true;
            Singleton<GameManager>.Instance.isSmallTutorial = true;
        }
        gameSettingsView.SetTutorial(Singleton<DataManager>.Instance.tutorial);
    }

    public void OnMoreInfo()
    {
        Application.OpenURL("www.studio.example");
    }

    #endregion Settings_View_Interactions

    #region Free_Gift_Interactions

    /// <summary>
    /// One gift per calendar day. The key is today's date as day/month/year without leading zeros,
    /// checked and then stored through DataManager.
    /// </summary>
    public void GetFreeGift()
    {
        string dateInString = System.DateTime.Now.ToString("d/M/yyyy");
        if (Singleton<DataManager>.Instance.GetFreeGiftStatus(dateInString))
        {
            popUpView.ShowMessage("Please come next day to claim your free gift");
        }
        else
        {
            // Random.Range with ints excludes the upper bound, so this is 0 or 1: about half the
            // gifts are a star and half a power-up.
            int giftType = Random.Range(0, 2);
            if (giftType == 0)
            {
                Singleton<DataManager>.Instance.totalStars += 1;
                popUpView.ShowMessage("You have been awarded 1 Star as a free gift");
            }
            else
            {
                // randam is 1 to 4, one power-up each.
                int randam = Random.Range(1, 5);
                if (randam == 1)
                {
                    popUpView.ShowMessage("You have been awarded 1 Whirlpool powerup as a free gift");
                    Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Twister, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Twister) + 1);
                }
                else if (randam == 2)
                {
                    popUpView.ShowMessage("You have been awarded 1 Powerful Blast powerup as a free gift");
                    Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Blast, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Blast) + 1);
                }
                else if (randam == 3)
                {
                    popUpView.ShowMessage("You have been awarded 1 Freeze powerup as a free gift");
                    Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Freeze, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Freeze) + 1);
                }
                else if (randam == 4)
                {
                    popUpView.ShowMessage("You have been awarded 1 Sell Weapon At Same Price powerup as a free gift");
                    Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Money, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Money) + 1);
                }
            }
            // The date is stored only after a gift is granted, so a refused claim does not reset
            // the day.
            Singleton<DataManager>.Instance.SetFreeGiftDate(dateInString);
        }

    }

    #endregion Free_Gift_Interactions
    #region Private_Function

    /// <summary>
    /// Escape doubles as the Android back key. Each view state maps to the close or back action its
    /// own button would run, so the state must be set whenever a panel opens.
    /// </summary>
    private void WatchAndroidBackButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isAnyButtonPressed)
        {
            switch (currentActivatedView)
            {
                case GameView.MainView:
                    // The quit prompt is only offered once the main view has finished animating.
                    if (mainView.isFullyAnimated)
                    {
                        popUpView.ShowAlert("Do you want to quit \n Aliens Attack", (AlertFeedback feedback) =>
                        {
                            if (feedback.Equals(AlertFeedback.Ok))
                            {
                                Application.Quit();
                            }
                        });
                    }
                    break;
                case GameView.LevelModeView:
                    if (levelModeView.isFullyAnimated)
                    {
                        OnLevelModeBack();
                    }
                    break;
                case GameView.LevelSelectionView:
                    OnBackLevel();
                    break;
                case GameView.InGameView:
                    OnBackFromInGameView();
                    break;
                case GameView.InGamePause:
                    OnResume();
                    break;
                case GameView.UpgradeView:
                    OnCloseUpgrade();
                    break;
                case GameView.PowerUpView:
                    OnClosePower();
                    break;
                case GameView.StoreView:
                    OnCloseStore();
                    break;
                case GameView.Settings:
                    OnCloseSettings();
                    break;
                case GameView.Help:
                    OnCloseHelp();
                    break;
                case GameView.About:
                    OnCloseAbout();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Weapon buttons fire on press-down, not on click, unlike the speed and upgrade buttons. The
    /// main bar and the touch picker get separate handlers that differ only in the flag they raise.
    /// </summary>
    private void RegisterUIWeaponsEvents()
    {
        foreach (tk2dUIItem onClickUIItem in inGameView.weaponsUIItemReferences)
        {
            onClickUIItem.OnDownUIItem += OnClickUIWeapon;
        }

        foreach (tk2dUIItem onClickUIItem in inGameView.weaponsUIItemRefForTouch)
        {
            onClickUIItem.OnDownUIItem += OnClickUIWeaponForTouch;
        }
    }

    private void RegisterInGameSpeederEvents()
    {
        foreach (tk2dUIItem onClickUIItem in inGameView.gameSpeederObjects)
        {
            onClickUIItem.OnClickUIItem += OnClickSpeederButton;
        }
    }

    /// <summary>
    /// Every cross-system notification this manager reacts to is wired here, once, from Awake. No
    /// matching unsubscription exists in the class, so this component is expected to live as long
    /// as these static events.
    /// </summary>
    private void RegisterGameSpecificEvents()
    {
        GameEvents.onGameOver += OnGameOver;
        GameEvents.onLevelSelected += OnLevelSelected;
        GameEvents.onWaveStateChange += OnWaveStateChange;
        GameEvents.onWaveDefeted += OnWaveDefeted;
        GameEvents.onNewWaveLaunch += OnNewWaveLaunch;
        GameEvents.onLevelHealthChange += OnLevelHealthChange;
        GameEvents.onMoneyUpdated += OnMoneyUpdate;
        GameEvents.onStarUpdated += OnStarUpdated;
        GameEvents.onRealWeaponTouch += OnRealWeaponTouch;
        GameEvents.onWeaponDestroy += OnWeaponDestroy;
        GameEvents.onPowerActivate += OnPowerUpActivate;
        InAppPurchaseManager.onInAppPurchaseSuccess += OnInAppPurchaseSuccess;
        InAppPurchaseManager.onInAppPurchaseFail += OnInAppPurchaseFail;
        FacebookManager.onFacebookLoggedIn += OnLoggedIn;
        FacebookManager.onFacebookAppRequest += OnAppRequest;
        FacebookManager.onFacebookPost += OnFacebookPost;
        VideoAdManager.onVideoFinished += OnVideoAdFinished;
        GameManager.onWeaponSpotTouch += OnWeaponSpotTouch;
    }

    private void RegisterUpgradeViewEvents()
    {
        foreach (UIUpgradeButton upgradeButton in upgradeView.laserWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
        foreach (UIUpgradeButton upgradeButton in upgradeView.freezerWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
        foreach (UIUpgradeButton upgradeButton in upgradeView.missileWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
        foreach (UIUpgradeButton upgradeButton in upgradeView.fireWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
        foreach (UIUpgradeButton upgradeButton in upgradeView.waveWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
        foreach (UIUpgradeButton upgradeButton in upgradeView.tankWeaponButtons)
        {
            upgradeButton.uiItem.OnClickUIItem += OnUpgradeButtons;
        }
    }

    /// <summary>
    /// Shared click handler for every upgrade button. A purchase requires enough stars and at least
    /// one star earned on the weapon's prerequisite level. Only then are stars deducted, the
    /// upgrade level stored and the weapon's availability cleared. Every rejection shows a message
    /// and leaves data unchanged.
    /// </summary>
    private void OnUpgradeButtons(tk2dUIItem uiItem)
    {
        UIUpgradeButton upgradeButton = uiItem.GetComponent<UIUpgradeButton>();
        bool upgradeStatus = false;
        switch (upgradeButton.weaponType)
        {
            case WeaponType.LaserWeapon:

                if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                {
                    // Upgrade1 checks the first prerequisite level. Any other upgrade level checks
                    // the second one.
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.LAZER_WEAPON_UP_1_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 3 to upgrade LASER weapon to upgrade 1");
                            return;
                        }
                    }
                    else
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.LAZER_WEAPON_UP_2_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 13 to upgrade LASER weapon to upgrade 2");
                            return;
                        }
                    }

                    // Stars are spent only after both checks pass, so the early returns above
                    // never charge the player.
                    Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                    // The UpgradeLevel enum value is stored as its integer. The availability calls
                    // use 1 and 2 for the first and second upgrade.
                    Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.LaserWeapon, (int)upgradeButton.upgradeLevel);
                    upgradeStatus = true;

                    popUpView.ShowMessage("Now LASER weapon is more powerfull");
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.LaserWeapon, 1, false);
                    }
                    else
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.LaserWeapon, 2, false);
                    }
                }
                else
                {
                    popUpView.ShowMessage("Not enough STARS to upgrade this item");
                }
                break;
            case WeaponType.FlameWeapon:

                if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                {
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.FLAME_WEAPON_UP_1_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 10 to upgrade FLAME weapon to upgrade 1");
                            return;
                        }
                    }
                    else
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.FLAME_WEAPON_UP_2_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 16 to upgrade FLAME weapon to upgrade 2");
                            return;
                        }
                    }

                    Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                    Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.FlameWeapon, (int)upgradeButton.upgradeLevel);
                    upgradeStatus = true;
                    popUpView.ShowMessage("Now FLAME weapon is more powerfull");
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FlameWeapon, 1, false);
                    }
                    else
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FlameWeapon, 2, false);
                    }
                }
                else
                {
                    popUpView.ShowMessage("Not enough STARS to upgrade this item");
                }
                break;
            case WeaponType.FreezerWeapon:
                if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                {
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.FREEZER_WEAPON_UP_1_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 7 to upgrade FREEZER weapon to upgrade 1");
                            return;
                        }
                    }
                    else
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.FREEZER_WEAPON_UP_2_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 12 to upgrade FREEZER weapon to upgrade 2");
                            return;
                        }
                    }

                    Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                    Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.FreezerWeapon, (int)upgradeButton.upgradeLevel);
                    upgradeStatus = true;

                    popUpView.ShowMessage("Now FREEZER weapon is more powerfull");
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FreezerWeapon, 1, false);
                    }
                    else
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FreezerWeapon, 2, false);
                    }
                }
                else
                {
                    popUpView.ShowMessage("Not enough STARS to upgrade this item");
                }
                break;
            case WeaponType.MissileGunWeapon:
                if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                {
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.MISSILE_WEAPON_UP_1_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 5 to upgrade MISSLIE weapon to upgrade 1");
                            return;
                        }
                    }
                    else
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.MISSILE_WEAPON_UP_2_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 15 to upgrade MISSILE weapon to upgrade 2");
                            return;
                        }
                    }

                    Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                    Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.MissileGunWeapon, (int)upgradeButton.upgradeLevel);
                    upgradeStatus = true;

                    popUpView.ShowMessage("Now MISSILE weapon is more powerfull");
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.MissileGunWeapon, 1, false);
                    }
                    else
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.MissileGunWeapon, 2, false);
                    }
                }
                else
                {
                    popUpView.ShowMessage("Not enough STARS to upgrade this item");
                }
                break;
            case WeaponType.TankWeapon:
                if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                {
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.TANKER_WEAPON_UP_1_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 8 to upgrade TANK weapon to upgrade 1");
                            return;
                        }
                    }
                    else
                    {
                        if (Singleton<DataManager>.Instance.GetLevelData(Constants.TANKER_WEAPON_UP_2_LEVEL).achievedStars == 0)
                        {
                            popUpView.ShowMessage("Complete level 18 to upgrade TANK weapon to upgrade 2");
                            return;
                        }
                    }

                    Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                    Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.TankWeapon, (int)upgradeButton.upgradeLevel);
                    upgradeStatus = true;
                    popUpView.ShowMessage("Now TANK weapon is more powerfull");
                    if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 1, false);
                    }
                    else
                    {
                        Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 2, false);
                    }
                }
                else
                {
                    popUpView.ShowMessage("Not enough STARS to upgrade this item");
                }
                break;
            case WeaponType.WaveWeapon:

                // The wave weapon must be unlocked first. While locked, the click does nothing and
                // shows no message.
                if (Singleton<DataManager>.Instance.isWaveWeaponUnlocked)
                {

                    if (upgradeButton.star <= Singleton<DataManager>.Instance.totalStars)
                    {
                        if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                        {
                            if (Singleton<DataManager>.Instance.GetLevelData(Constants.WAVE_WEAPON_UP_1_LEVEL).achievedStars == 0)
                            {
                                popUpView.ShowMessage("Complete level 11 to upgrade WAVE weapon to upgrade 1");
                                return;
                            }
                        }
                        else
                        {
                            if (Singleton<DataManager>.Instance.GetLevelData(Constants.WAVE_WEAPON_UP_2_LEVEL).achievedStars == 0)
                            {
                                popUpView.ShowMessage("Complete level 17 to upgrade WAVE weapon to upgrade 2");
                                return;
                            }
                        }

                        Singleton<DataManager>.Instance.totalStars -= upgradeButton.star;
                        Singleton<DataManager>.Instance.SetWeaponUpgrade(WeaponType.WaveWeapon, (int)upgradeButton.upgradeLevel);
                        upgradeStatus = true;
                        popUpView.ShowMessage("Now WAVE weapon is more powerfull");
                        if (upgradeButton.upgradeLevel.Equals(UpgradeLevel.Upgrade1))
                        {
                            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.WaveWeapon, 1, false);
                        }
                        else
                        {
                            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.WaveWeapon, 2, false);
                        }
                    }
                    else
                    {
                        popUpView.ShowMessage("Not enough STARS to upgrade this item");
                    }
                }
                break;
            default:
                break;
        }
        // After any successful upgrade the global "upgrade available" flag is cleared and the view
        // refreshed. The early returns skip this block.
        if (upgradeStatus)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = false;
            upgradeView.SetFixtures();
            upgradeView.CheckForDisableWobble(upgradeButton.weaponType);
        }
    }

    private void RegisterHealthEvents()
    {
        GameEvents.onHealthDamage += OnHealthDamage;
    }

    /// <summary>
    /// Computes and caches the repair and sell prices from the weapon's cost and health, then shows
    /// the panel if the weapon is active. Repair = cost × 0.5 × (1 − health). Normally sell = cost
    /// × 0.5 × health. While the money power is active, sell = cost − repair. Example with cost 100
    /// and health 0.6: repair 20, sell 30, or 80 under the power.
    /// </summary>
    void CalculatePriceAndShowWeaponView(Transform weapon, WeaponType weaponType)
    {
        repairingPrice = 0.0f;
        sellingPrice = 0.0f;
        float sellCostFactor = 0.5f;

        float sellHealthFactor = currentTouchedWeaponHealth.normalizedHealthFactor;
        float repairDeductionFactor = 0.0f;
        // Under the money power, full cost and full health are used and the repair price is
        // subtracted, so a damaged weapon sells for its full cost less its repair.
        if (Singleton<PowerManager>.Instance.moneyPower.isActive)
        {
            sellCostFactor = 1.0f;
            sellHealthFactor = 1.0f;
            repairDeductionFactor = 1.0f;
        }

        switch (weaponType)
        {
            case WeaponType.LaserWeapon:
                repairingPrice = Constants.LASER_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.LASER_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            case WeaponType.FlameWeapon:
                repairingPrice = Constants.FLAME_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.FLAME_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            case WeaponType.FreezerWeapon:
                repairingPrice = Constants.FREEZER_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.FREEZER_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            case WeaponType.MissileGunWeapon:
                repairingPrice = Constants.MISSILE_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.MISSILE_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            case WeaponType.TankWeapon:
                repairingPrice = Constants.TANK_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.TANK_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            case WeaponType.WaveWeapon:
                repairingPrice = Constants.WAVE_WEAPON_COST * 0.5f * (1 - currentTouchedWeaponHealth.normalizedHealthFactor);
                sellingPrice = (Constants.WAVE_WEAPON_COST * sellCostFactor) * sellHealthFactor - repairDeductionFactor * repairingPrice;
                break;
            default:
                break;
        }

        // Prices are cached even for an inactive weapon. Only showing the panel depends on
        // isActive.
        if (weapon.GetComponent<Weapon>().isActive)
        {
            inGameView.ShowWeaponView(weapon.position, repairingPrice, sellingPrice);
        }
    }

    /// <summary>
    /// For each weapon it looks at the next upgrade (current + 1). If that upgrade's message was
    /// never shown and its prerequisite level has stars, it flags the upgrade as available and
    /// marks the message shown. For example, laser at upgrade 0 checks the upgrade-1 level. An
    /// upgrade of 2 gives next = 3, which matches neither branch.
    /// </summary>
    void CheckForNewWeaponUpgradeMessage()
    {
        string message = string.Empty;
        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.LaserWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.LAZER_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.LaserWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1).ToString() + " is available for Laser Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.LaserWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.LaserWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.LAZER_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.LaserWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1).ToString() + " is available for Laser Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.LaserWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.LaserWeapon) + 1, true);
        }

        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.FreezerWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.FREEZER_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FreezerWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1).ToString() + " is available for Freezer Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.FreezerWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.FreezerWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.FREEZER_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FreezerWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1).ToString() + " is available for Freezer Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.FreezerWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FreezerWeapon) + 1, true);
        }

        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.MissileGunWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.MISSILE_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.MissileGunWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1).ToString() + " is available for Missile Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.MissileGunWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.MissileGunWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.MISSILE_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.MissileGunWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1).ToString() + " is available for Missile Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.MissileGunWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.MissileGunWeapon) + 1, true);
        }

        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.TankWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.TANKER_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1).ToString() + " is available for Tanker Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.TankWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.TankWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.TANKER_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1).ToString() + " is available for Tanker Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.TankWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon) + 1, true);
        }

        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.WaveWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.WAVE_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.WaveWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1).ToString() + " is available for Wave Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.WaveWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.WaveWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.WAVE_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.WaveWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1).ToString() + " is available for Wave Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.WaveWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.WaveWeapon) + 1, true);
        }

        if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.FlameWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1) == 1 && Singleton<DataManager>.Instance.GetLevelData(Constants.FLAME_WEAPON_UP_1_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FlameWeapon, 1, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1).ToString() + " is available for Flame Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.FlameWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1, true);
        }
        else if (!Singleton<DataManager>.Instance.GetWeaponUpgradeMessageState(WeaponType.FlameWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1) && (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1) == 2 && Singleton<DataManager>.Instance.GetLevelData(Constants.FLAME_WEAPON_UP_2_LEVEL).achievedStars > 0)
        {
            Singleton<DataManager>.Instance.isWeaponUpgradeAvailable = true;
            Singleton<DataManager>.Instance.SetWeaponUpgradeAvailableState(WeaponType.FlameWeapon, 2, true);
            message = "Upgrade " + (Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1).ToString() + " is available for Flame Weapon";
            Singleton<DataManager>.Instance.SetWeaponUpgradeMessageState(WeaponType.FlameWeapon, Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.FlameWeapon) + 1, true);
        }

        // The message text is only used as a flag: later weapons overwrite it, and no text is
        // displayed. Any hit opens the upgrade view through OnUpgradeAlert.
        if (message != string.Empty)
        {
            OnUpgradeAlert(AlertFeedback.Ok);
        }
    }

    /// <summary>
    /// Shows the top bar and restarts the upgrade wobble when one is available. The santa step runs
    /// only while the in-game HUD is inactive, that is, in the menu.
    /// </summary>
    void ShowTopBar()
    {
        if (Singleton<DataManager>.Instance.isWeaponUpgradeAvailable)
        {
            topBarUpgradeWobble.ToggleWobbling(true);
        }
        topBar.Animate(true);
        if (!inGameView.gameObject.activeSelf)
        {
            SetSantaIfAvailable();
        }
    }

    /// <summary>
    /// The santa object is hidden together with the bar, since it is only shown alongside it.
    /// </summary>
    void HideTopBar()
    {
        topBar.Animate(false);
        santa.SetActive(false);
    }

    /// <summary>
    /// Asks for a rating at most four times. rateUsAskedThemeCount moves from "0" to "4" as each
    /// block of five levels (1–5, 6–10, 11–15, 16–20) is fully unlocked. Once the app is rated or
    /// the count reaches "4", it never asks again.
    /// </summary>
    void CheckForAppRateing()
    {

        if (!Singleton<DataManager>.Instance.isAppReated && Singleton<DataManager>.Instance.rateUsAskedThemeCount != "4")
        {

            // The prompt for a stage appears only if none of its five levels are locked. Any
            // locked level returns without advancing the count, so the same stage is checked again
            // after the next level.
            if (Singleton<DataManager>.Instance.rateUsAskedThemeCount == "0")
            {
                for (int i = 1; i <= 5; i++)
                {
                    if (Singleton<DataManager>.Instance.GetLevelData(i).isLock)
                    {
                        return;
                    }
                }
                popUpView.ShowAlert("Rate Aliens Attack \n and GET 2 STARS", OnRateApp);
                Singleton<DataManager>.Instance.rateUsAskedThemeCount = "1";
            }
            else if (Singleton<DataManager>.Instance.rateUsAskedThemeCount == "1")
            {
                for (int i = 6; i <= 10; i++)
                {
                    if (Singleton<DataManager>.Instance.GetLevelData(i).isLock)
                    {
                        return;
                    }
                }
                popUpView.ShowAlert("Rate Aliens Attack \n and GET 2 STARS", OnRateApp);
                Singleton<DataManager>.Instance.rateUsAskedThemeCount = "2";
            }
            else if (Singleton<DataManager>.Instance.rateUsAskedThemeCount == "2")
            {
                for (int i = 11; i <= 15; i++)
                {
                    if (Singleton<DataManager>.Instance.GetLevelData(i).isLock)
                    {
                        return;
                    }
                }
                popUpView.ShowAlert("Rate Aliens Attack \n and GET 2 STARS", OnRateApp);
                Singleton<DataManager>.Instance.rateUsAskedThemeCount = "3";
            }
            else if (Singleton<DataManager>.Instance.rateUsAskedThemeCount == "3")
            {
                for (int i = 16; i <= 20; i++)
                {
                    if (Singleton<DataManager>.Instance.GetLevelData(i).isLock)
                    {
                        return;
                    }
                }
                popUpView.ShowAlert("Rate Aliens Attack \n and GET 2 STARS", OnRateApp);
                Singleton<DataManager>.Instance.rateUsAskedThemeCount = "4";
            }
        }
    }

    /// <summary>
    /// Currently only hides the santa object, so ShowTopBar never displays it.
    /// </summary>
    void SetSantaIfAvailable()
    {
        santa.SetActive(false);
    }
    #endregion Private_Function

    #region Coroutines

    /// <summary>
    /// Waits levelLoadingWaitTime first so the loading view shown just before can appear. The scene
    /// load itself completes in OnLevelWasLoaded.
    /// </summary>
    IEnumerator LoadLevelAsync(int levelNo)
    {
        yield return new WaitForSeconds(levelLoadingWaitTime);
        Application.LoadLevelAsync(levelNo);
    }

    /// <summary>
    /// Flies the reward label along an arc to the money counter while it fades, then returns it to
    /// the pool and credits the money. Progress i rises by deltaTime / speed each frame until it
    /// reaches 1.
    /// </summary>
    IEnumerator ProcessMoneyAnimation(MoneyAnimationData moneyRewardData)
    {
        float i = 0.0f;
        float rate = 1.0f / moneyRewardData.speed;
        tk2dTextMesh rewardText = moneyRewardData.trans.GetComponent<tk2dTextMesh>();

        // Positive rewards are yellow. Zero or negative amounts use the red colour with the same
        // "$" prefix.
        if (moneyRewardData.rewardMoney > 0)
        {
            rewardText.color = Constants.YELLO_COLOR;
            rewardText.text = "$" + moneyRewardData.rewardMoney.ToString();
        }
        else
        {
            rewardText.color = Constants.RED_COLOR;
            rewardText.text = "$" + moneyRewardData.rewardMoney.ToString();
        }
        Color col = rewardText.color;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            // The pivot is the midpoint shifted 1 unit left. Slerping the two offsets from that
            // pivot and adding it back bends the path into a curve instead of a straight line.
            Vector3 center = (moneyRewardData.fromPos + moneyRewardData.toPos) * 0.5f;
            center -= new Vector3(1, 0.0f, 0.0f);
            Vector3 startRelCenter = moneyRewardData.fromPos - center;
            Vector3 endRelCenter = moneyRewardData.toPos - center;
            moneyRewardData.trans.position = Vector3.Slerp(startRelCenter, endRelCenter, moneyRewardCurve.curve.Evaluate(i));
            moneyRewardData.trans.position += center;
            // Alpha runs from 1 down to 0.4 along the same curve value as the position.
            col.a = Mathf.Lerp(1, 0.4f, moneyRewardCurve.curve.Evaluate(i));
            rewardText.color = col;
            yield return 0;
        }
        // The label returns to the pool before the money is added, so the counter update follows
        // the label's arrival.
        PoolManager.Pools[Constants.BULLETS_POOL].Despawn(moneyRewardData.trans);
        Singleton<DataManager>.Instance.totalMoney += moneyRewardData.rewardMoney;
    }

    IEnumerator CallCheckForUpgradeWeaponMesssage(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        CheckForNewWeaponUpgradeMessage();
    }

    IEnumerator ShowBannerAdByDelay(float delayTime, bool isBottom = true)
    {
        yield return new WaitForSeconds(delayTime);
        Singleton<AdmobManager>.Instance.ShowBannerAd(isBottom);
    }

    IEnumerator RateAppAwardByDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        popUpView.ShowMessage("Congratulation!!! \n 2 Star Awarded.");
    }

    IEnumerator FeedbackAwardByDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        popUpView.ShowMessage("Congratulation!!! \n 1 Star Awarded.");
    }

    IEnumerator ShareOnFB(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Singleton<FacebookManager>.Instance.PostImage();
    }

    /// <summary>
    /// Draws attention to the wave start button after the delay. OnWaveStateChange stops the wobble
    /// once a wave starts.
    /// </summary>
    IEnumerator BlinkPlayButtonByDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        inGameView.ToggleWobbleWavePauseButton(true);
    }

    IEnumerator ShowUpgradeMessageByDelay(string msg)
    {
        yield return new WaitForSeconds(1.5f);
        Singleton<UIManager>.Instance.popUpView.ShowMessage(msg);
    }
    #endregion Coroutines

    #region HanderFunction

    /// <summary>
    /// Fires during the main view's hide animation. At 50%, the mode view and top bar start.
    /// </summary>
    void OnMainViewHide(int percent)
    {
        if (percent.Equals(50))
        {
            levelModeView.ShowView();
            ShowTopBar();
        }
    }

    /// <summary>
    /// Loading-view callback that shows the loading screen only when the hide animation reaches 100
    /// percent.
    /// </summary>
    void OnLevelLodeViewHide(int percent)
    {
        if (percent.Equals(100))
        {
            loadingView.ShowView();
        }
    }

    /// <summary>
    /// Back-press variant: the main view starts showing halfway through the hide, at 50 percent.
    /// </summary>
    void OnLevelLodeViewHideOnBackPress(int percent)
    {
        if (percent.Equals(50))
        {
            mainView.ShowView();
        }
    }

    /// <summary>
    /// Stops level music and shows a banner after 0.5 s, at the bottom after a loss and at the top
    /// after a win. Enemies are despawned, and the None state makes the back key do nothing on the
    /// result screen.
    /// </summary>
    void OnGameOver(bool isWin)
    {
        Singleton<SoundManager>.Instance.StopLevelMusic();
        if (!isWin)
        {
            StartCoroutine(ShowBannerAdByDelay(0.5f, true));
        }
        else
        {
            StartCoroutine(ShowBannerAdByDelay(0.5f, false));
        }

        PoolManager.Pools[Constants.ENEMIES_POOL].DespawnAll();
        currentActivatedView = GameView.None;
    }

    /// <summary>
    /// Level tile handler: it tears down the menu (music, banner, level page, paging buttons, top
    /// bar), shows loading and starts the scene load. LoadingView becomes current so the back key
    /// does nothing meanwhile.
    /// </summary>
    void OnLevelSelected(int levelNo)
    {
        Singleton<SoundManager>.Instance.PauseMainMusic();
        Singleton<SoundManager>.Instance.PlayButtonSound();
        Singleton<AdmobManager>.Instance.HideBannerAd();
        currentActivatedView = GameView.LoadingView;
        levelSelectionView.HideView(currentLevelMode, true, 0.0f);
        levelSelectionView.DisableBothButtons();
        loadingView.ShowView();
        HideTopBar();
        StartCoroutine(LoadLevelAsync(levelNo));
    }

    void OnWaveStateChange(bool isStart)
    {
        // Only stops the start-button wobble once a wave actually starts and the button is still
        // wobbling.
        if (isStart && inGameView.wavePauseButton.GetComponent<ScaleWobble>().isWobble)
        {
            inGameView.ToggleWobbleWavePauseButton(false);
        }
    }

    void OnWaveDefeted(int defetedWave)
    {

    }

    void OnNewWaveLaunch(int newWaveNo)
    {
        inGameView.SetCurrentWave(newWaveNo);
        inGameView.ShowNewWaveStart(newWaveNo);
    }

    void OnLevelHealthChange(int newHealth)
    {
        inGameView.SetHealth(newHealth);
    }

    /// <summary>
    /// Refreshes the money text and weapon affordability. At or below
    /// MONEY_PLUS_HIGHLIGHT_THRESHOLD, the "plus money" button is highlighted.
    /// </summary>
    void OnMoneyUpdate(float updatedMoney)
    {
        inGameView.SetMoney(updatedMoney);
        inGameView.UpdateWeaponSelection();
        if (updatedMoney <= Constants.MONEY_PLUS_HIGHLIGHT_THRESHOLD)
        {
            inGameView.ToggleMoneyPlusButton(true);
        }
        else
        {
            inGameView.ToggleMoneyPlusButton(false);
        }
    }

    /// <summary>
    /// Keeps every star display in step with DataManager's total.
    /// </summary>
    void OnStarUpdated(int updatedStar)
    {
        levelModeView.SetStar(updatedStar);
        upgradeView.SetStars(updatedStar);
        inGameView.SetStars(updatedStar);
    }

    /// <summary>
    /// Touches are ignored while weapon touch is disabled, as it is during the tutorial. A touch
    /// stores the weapon, its health and its transform ID, then prices and shows the panel. A
    /// release hides the panel.
    /// </summary>
    void OnRealWeaponTouch(bool isTouch, Transform weapon)
    {
        if (Singleton<GameManager>.Instance.isWeaponTouchEnabled)
        {
            if (isTouch)
            {
                currentSelectedWeaponId = weapon.GetInstanceID();
                _isWeaponViewOpen = true;
                currentTouchedWeapon = weapon.GetComponent<Weapon>();
                currentTouchedWeaponHealth = weapon.GetComponent<Health>();
                CalculatePriceAndShowWeaponView(weapon, currentTouchedWeapon.weaponType);
            }
            else
            {
                _isWeaponViewOpen = false;
                inGameView.HideWeaponView();
            }
        }
    }

    /// <summary>
    /// Closes the sell/repair panel only when the destroyed weapon is the touched one. The
    /// transform instance ID is compared, matching what OnRealWeaponTouch stored.
    /// </summary>
    void OnWeaponDestroy(Weapon weapon)
    {
        if (weapon.transform.GetInstanceID().Equals(currentSelectedWeaponId))
        {
            currentSelectedWeaponId = 0;
            _isWeaponViewOpen = false;
            inGameView.HideWeaponView();
        }
    }

    /// <summary>
    /// Re-prices the open panel when the touched weapon takes damage, so the shown prices follow
    /// its health. Damage to any other weapon, or to non-weapon actors, is ignored.
    /// </summary>
    void OnHealthDamage(GameActor whichActor, Transform trans)
    {
        if (_isWeaponViewOpen && whichActor.Equals(GameActor.Weapon))
        {
            Weapon touchedWeapon = trans.GetComponent<Weapon>();
            if (touchedWeapon.GetInstanceID().Equals(currentTouchedWeapon.GetInstanceID()))
            {
                CalculatePriceAndShowWeaponView(trans, currentTouchedWeapon.weaponType);
            }
        }
    }

    /// <summary>
    /// Activating any power except Freeze while the wave is paused starts the wave and updates the
    /// toggle to match.
    /// </summary>
    void OnPowerUpActivate(Power.SpecialPowerTypes powerType)
    {
        if (Singleton<GameManager>.Instance.isCurrentWaveIsPaused && !powerType.Equals(Power.SpecialPowerTypes.Freeze))
        {
            inGameView.SetWaveToggleButtonState(false);
            GameEvents.RaiseOnWaveStateChange(true);
        }

    }
    /// <summary>
    /// Ok sets the tutorial flags, disables weapon touch and loads scene 22. Any other answer
    /// clears the flags and calls OnPlay again, which now takes the normal path because the
    /// small-tutorial flag is off.
    /// </summary>
    void OnTutorialPlay(AlertFeedback obj)
    {
        if (obj.Equals(AlertFeedback.Ok))
        {
            Singleton<GameManager>.Instance.isTutorial = true;
            Singleton<GameManager>.Instance.isSmallTutorial = true;
            Singleton<GameManager>.Instance.isWeaponTouchEnabled = false;
            Singleton<SoundManager>.Instance.PauseMainMusic();
            mainView.HideView();
            currentActivatedView = GameView.LoadingView;
            loadingView.ShowView();
            StartCoroutine(LoadLevelAsync(22));
        }
        else
        {
            currentActivatedView = GameView.MainView;
            Singleton<GameManager>.Instance.isTutorial = false;
            Singleton<GameManager>.Instance.isSmallTutorial = false;
            OnPlay();
        }
    }

    /// <summary>
    /// Ok clears the tutorial flags, restores weapon touch and returns home. The game resumes in
    /// every case, undoing the pause from OnBackFromInGameView.
    /// </summary>
    void OnSkipTutorialPlay(AlertFeedback obj)
    {
        if (obj.Equals(AlertFeedback.Ok))
        {
            Singleton<GameManager>.Instance.isTutorial = false;
            Singleton<GameManager>.Instance.isSmallTutorial = false;
            Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
            OnHomeFromTutorial();
        }
        Singleton<GameManager>.Instance.ResumeGame();
    }

    /// <summary>
    /// Hides the purchase loading popup, then applies the reward. Star packs add stars, unlock
    /// products go through GameManager, and everything also unlocks the power stored in
    /// isMoneyPowerUnlocked. Money packs resume the game when their message is dismissed, since an
    /// in-game store purchase leaves it paused.
    /// </summary>
    void OnInAppPurchaseSuccess(InAppPurchaseManager.InAppProducts purchase, InAppPurchaseManager.InAppProductsTypes inAppProductType)
    {
        popUpView.HideLoading();
        switch (purchase)
        {
            case InAppPurchaseManager.InAppProducts.None:
                break;
            case InAppPurchaseManager.InAppProducts.Stars10:
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 10 Stars purchase successfull.");
                Singleton<DataManager>.Instance.totalStars += 10;
                break;
            case InAppPurchaseManager.InAppProducts.Stars20:
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 20 Stars purchase successfull.");
                Singleton<DataManager>.Instance.totalStars += 20;
                break;
            case InAppPurchaseManager.InAppProducts.Stars40:
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 40 Stars purchase successfull.");
                Singleton<DataManager>.Instance.totalStars += 40;
                break;
            case InAppPurchaseManager.InAppProducts.Stars100:
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 100 Stars purchase successfull.");
                Singleton<DataManager>.Instance.totalStars += 100;
                break;
            case InAppPurchaseManager.InAppProducts.UpgradeAllWeapons:
                Singleton<GameManager>.Instance.UpgradeAllWeapons();
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n Upgrade All Weapons purchase successfull.");
                break;
            case InAppPurchaseManager.InAppProducts.UnlockAllLevels:
                Singleton<GameManager>.Instance.UnlockAllLevels();
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n Unlock All Levels purchase successfull.");
                // After levels are unlocked, the mode view's lock display is refreshed through
                // LockModes.
                levelModeView.LockModes();
                break;
            case InAppPurchaseManager.InAppProducts.UnlockEverything:
                Singleton<GameManager>.Instance.UpgradeAllWeapons();
                Singleton<GameManager>.Instance.UnlockAllLevels();
                Singleton<DataManager>.Instance.isMoneyPowerUnlocked = true;
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n Unlock Everything purchase successfull.");
                levelModeView.LockModes();
                break;
            case InAppPurchaseManager.InAppProducts.Money300:
                Singleton<DataManager>.Instance.totalMoney += 300.0f;
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 300 $ purchase successfull.", OnMoneyPurchase);
                break;
            case InAppPurchaseManager.InAppProducts.Money600:
                Singleton<DataManager>.Instance.totalMoney += 600.0f;
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 600 $ purchase successfull.", OnMoneyPurchase);
                break;
            case InAppPurchaseManager.InAppProducts.Money1000:
                Singleton<DataManager>.Instance.totalMoney += 1000.0f;
                Singleton<UIManager>.Instance.popUpView.ShowMessage("Congratulations!!! \n 1000 $ purchase successfull.", OnMoneyPurchase);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The failure text is not shown. A generic message appears instead, and dismissing it resumes
    /// the game if it was left paused.
    /// </summary>
    void OnInAppPurchaseFail(string message)
    {
        popUpView.HideLoading();
        Singleton<UIManager>.Instance.popUpView.ShowMessage("Purchase Failed", OnPurchaseFail);
    }

    /// <summary>
    /// After a login, a pending app request takes priority over a pending post. A failed login does
    /// nothing, and both flags stay as they were.
    /// </summary>
    void OnLoggedIn(bool state)
    {
        if (isSharedOnFB)
        {
            if (state)
            {
                Singleton<FacebookManager>.Instance.AppRequest();
            }
        }
        else if (isPostOnFB)
        {
            if (state)
            {
                OnInGameFacebook();
            }
        }
    }

    /// <summary>
    /// A successful app request unlocks levels 12 to 20, closes the unlocker and clears the share
    /// intent. On failure the intent stays set, so a later login repeats the request.
    /// </summary>
    void OnAppRequest(bool state)
    {
        if (state)
        {
            Singleton<DataManager>.Instance.isLevel12To20Unlocked = true;
            levelUnlockerView.Animate(false);
            isSharedOnFB = false;
        }
        else
        {
            popUpView.ShowMessage("Failed to share on Facebook");
        }
    }

    /// <summary>
    /// Runs for either result: it clears the post intent and removes the "sharing" loading popup.
    /// </summary>
    void OnFacebookPost(bool state)
    {
        isPostOnFB = false;
        popUpView.HideLoading();
    }

    void OnVideoAdFinished(bool adWasShown)
    {
        if (adWasShown)
        {
            Singleton<DataManager>.Instance.totalStars += 1;
            popUpView.ShowMessage("Congratulation!!! \n 1 Star Awarded.");
        }
    }

    void OnRateApp(AlertFeedback feedback)
    {
        if (feedback.Equals(AlertFeedback.Ok))
        {
            OnRateUs();
        }
    }

    void OnMoneyPurchase()
    {
        Singleton<GameManager>.Instance.ResumeGame();
    }

    void OnPurchaseFail()
    {
        if (Singleton<GameManager>.Instance.isGamePaused)
        {
            Singleton<GameManager>.Instance.ResumeGame();
        }
    }

    /// <summary>
    /// Pauses the game first when the alert arrives during play. OnCloseUpgrade later resumes it
    /// through the InGameView return target.
    /// </summary>
    void OnUpgradeAlert(AlertFeedback obj)
    {
        if (currentActivatedView.Equals(GameView.InGameView))
        {
            Singleton<GameManager>.Instance.PauseGame();
        }
        if (obj.Equals(AlertFeedback.Ok))
        {
            OnUpgrade();
        }
    }

    /// <summary>
    /// Hiding before showing moves an already open picker to the new spot instead of leaving it at
    /// the old one.
    /// </summary>
    void OnWeaponSpotTouch(Vector3 position)
    {
        inGameView.HideTouchWeaponView();
        inGameView.ShowTouchWeaponView(position);
    }
    #endregion HanderFunction
}
