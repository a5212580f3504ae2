/*
 * Runs a scripted tutorial level as a state machine held in currentTutorialAction. Game events and
 * popup callbacks move it to the next TutorialAction, and PerformTutorialAction shows the UI for
 * whichever step is current. Most steps wait briefly in a coroutine, then pause the game,
 * highlight a control by wobbling it and show a popup whose callback sets the following step.
 * Because PerformTutorialAction reads this shared state, many transitions happen in two parts: a
 * callback sets the step, and a later event such as a weapon purchase or a defeated wave performs
 * it. The run covers weapon placement, waves, weapon damage and repair, the speed button and the
 * four special powers, and ends on game over by clearing the tutorial flags and returning home.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;

#region TUTORIAL_ACTION
/// <summary>
/// Steps of the tutorial. The declared order is not the run order: DamageWeapon, for example, runs
/// before SpeederDesc. Each transition is set explicitly by a handler below, never by incrementing
/// the value.
/// </summary>
public enum TutorialAction
{
    WeaponSpot = 0,
    HandTutorial,
    LazerWeaponDesc,
    WavePlayButtonDesc,
    GameStausDesc,
    FirstWaveDefeated,
    SecondWaveDefeated,
    FreezerWeaponDesc,
    FlameWeaponDesc,
    MissileWeaponDesc,
    WaveWeaponDesc,
    TankerWeaponDesc,
    SpeederDesc,
    DamageWeapon,
    PowerIntro,
    PowerClick,
    TwisterPowerDesc,
    FreezerPowerDesc,
    ShieldPowerDesc,
    BlastPowerDesc,
    BlastPowerInstructionMessage,
    PinchZoomMessage,
    NONE
}
#endregion

/// <summary>
/// Uses wobbleSpots, handTutorialObject, wobbleCurve and blastHandAnimation, so all four must be
/// assigned. Both hand objects need an Animator with a SimpleHand trigger.
/// </summary>
public class Tutorial : MonoBehaviour {

    //only for spot
    public WeaponSpotWobble[] wobbleSpots;
    //only for hand
    public GameObject handTutorialObject;
    //Using for wobbling damaged Weapon
    public Curve wobbleCurve;
    public GameObject blastHandAnimation;

    /// <summary>
    /// Index passed to ShowWeaponSelectionView, incremented after each use. It is 1 for the hand
    /// tutorial, 2 after wave 1, 3 after wave 2, and so on up to 6 after wave 5.
    /// </summary>
    private int currentDisplayWeaon = 1;
    /// <summary>
    /// The step that PerformTutorialAction dispatches on. Both the acknowledgement callbacks and
    /// the event handlers write it.
    /// </summary>
    private TutorialAction currentTutorialAction;
    /// <summary>
    /// Set when the laser description is acknowledged. It makes only the next wave start advance
    /// the tutorial to the game status description.
    /// </summary>
    private bool isWavePauseButtonWobbeling;
    /// <summary>
    /// Guards OnHealthDamage so that only the first weapon damage shows the damage message.
    /// </summary>
    private bool isDamageMessageShow;
    /// <summary>
    /// Each IsPlaced flag makes its weapon's description fire on that weapon's first purchase only.
    /// </summary>
    private bool isLazerWeaponIsPlaced;
    //We are using placeholder for tutorial, so need to handle double placement
    private bool isFreezerWeaponIsPlaced;
    private bool isFlameWeaponIsPlaced;
    private bool isMissileWeaponIsPlaced;
    private bool isWaveWeaponIsPlaced;
    private bool isTankWeaponIsPlaced;

    /// <summary>
    /// False until the hand tutorial is acknowledged. After that, each time the hand is shown its
    /// SimpleHand trigger also fires.
    /// </summary>
    private bool isFirstHandAnimationPlayed;

    //Using for wobbling destroyable Weapon(Tank)
    private ScaleWobble wobbledGameObject;

    //Only for Powerups
    //To ensure 1x speed
    private bool needToTakeFirstPowerupAction;

    //Handle Repair double will be triggered without Any weapon repair after alien attacks, so added this guard
    private bool isRepairPerformed;

    /// <summary>
    /// Starts at the first step with weapon touch off. Touch stays off until the hand tutorial is
    /// acknowledged.
    /// </summary>
    void Start () {
        currentTutorialAction = TutorialAction.WeaponSpot;
        Singleton<UIManager>.Instance.inGameView.ToggleWeaponsTouch(false);
    }

    /// <summary>
    /// GameEvents is reached through the type, so these subscriptions outlive this component.
    /// OnDisable must remove every handler added here.
    /// </summary>
    private void OnEnable() {
        GameEvents.onWeaponTransist += OnWeaponTransist;
        GameEvents.onWaveStateChange += OnWaveStateChange;
        GameEvents.onWaveDefeted += OnWaveDefeted;
        GameEvents.onHealthDamage += OnHealthDamage;
        GameEvents.onGameOver += OnGameOver;
        GameEvents.onRealWeaponTouch += OnRealWeaponTouch;
        GameEvents.onGameSpeedChange += OnGameSpeedChange;
        GameEvents.onPowerupViewActive += OnPowerViewActive;
        GameEvents.onPowerActivate += OnPowerActivate;
        GameEvents.onPowerDeactivate += OnPowerDeactivate;
    }

    private void OnDisable() {
        GameEvents.onWeaponTransist -= OnWeaponTransist;
        GameEvents.onWaveStateChange -= OnWaveStateChange;
        GameEvents.onWaveDefeted -= OnWaveDefeted;
        GameEvents.onHealthDamage -= OnHealthDamage;
        GameEvents.onGameOver -= OnGameOver;
        GameEvents.onRealWeaponTouch -= OnRealWeaponTouch;
        GameEvents.onGameSpeedChange -= OnGameSpeedChange;
        GameEvents.onPowerupViewActive -= OnPowerViewActive;
        GameEvents.onPowerActivate -= OnPowerActivate;
        GameEvents.onPowerDeactivate -= OnPowerDeactivate;
    }

    /// <summary>
    /// Unity calls this after a scene loads. The first step appears two seconds later, measured in
    /// scaled time by WaitForSeconds.
    /// </summary>
    private void OnLevelWasLoaded(int level) {
        StartCoroutine(PerformFirstTutorialAction(2));
    }

    void Update () {
        if(Input.GetKeyDown(KeyCode.S)) {
        }
	}

    #region UTILITY_METHODS
    /// <summary>
    /// Shows the UI for the current step without changing currentTutorialAction; steps that need a
    /// delay hand off to a coroutine. PinchZoomMessage and NONE have no case, so nothing happens
    /// for them.
    /// </summary>
    void PerformTutorialAction() {
        switch (currentTutorialAction) {
            case TutorialAction.WeaponSpot:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WeaponSpot, OnWeaponSpotGotIt);
                // The spots keep wobbling until OnWeaponSpotGotIt turns them off.
                ToggleWeaponSpot(true);
                break;
            case TutorialAction.HandTutorial:
                // Uses index 1, then moves it to 2 for the selection view shown after the first
                // wave.
                Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);
                currentDisplayWeaon++;
                StartCoroutine(PerformHandTutorialAction(0.5f));
                break;
            case TutorialAction.LazerWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.LazerWeaponDesc, OnLazerWeaponDescGotIt);
                break;
            case TutorialAction.WavePlayButtonDesc:
                StartCoroutine(PerformWavePauseDescription(0.5f));
                break;
            case TutorialAction.GameStausDesc:
                StartCoroutine(PerformGameStatusDescription(4));
                break;
            case TutorialAction.FirstWaveDefeated:
                StartCoroutine(PerformFirstWaveDefeated(1));
                break;
            case TutorialAction.FreezerWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FreezerWeaponDesc, OnFreezerWeaponDescGotIt);
                break;
            case TutorialAction.SecondWaveDefeated:
                StartCoroutine(PerformNextWaveWave(1));
                break;
            case TutorialAction.FlameWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FlameWeaponDesc, OnFlameWeaponDescGotIt);
                break;
            case TutorialAction.MissileWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.MissileWeaponDesc, OnMissileWeaponDescGotIt);
                break;
            case TutorialAction.WaveWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WaveWeaponDesc, OnWaveWeaponDescGotIt);
                break;
            case TutorialAction.TankerWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.TankerWeaponDesc, OnTankerWeaponDescGotIt);
                break;
            case TutorialAction.DamageWeapon:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.DamageWeapon, OnDamageWeaponGotIt);
                break;
            case TutorialAction.SpeederDesc:
                StartCoroutine(PerformSpeederButtonAction(0));
                break;
            case TutorialAction.PowerIntro:
                StartCoroutine(PerformPowerupIntroAction(7));
                break;
            case TutorialAction.PowerClick:
                // Resumes the game before the 0.5 s wait; PerformPowerupAction pauses it again
                // when it shows the message.
                Singleton<GameManager>.Instance.ResumeGame();
                Singleton<UIManager>.Instance.inGameView.ToggleWobblePowerViewButton(false);
                StartCoroutine(PerformPowerupAction(0.5f));
                break;
            case TutorialAction.TwisterPowerDesc:
                Singleton<GameManager>.Instance.ResumeGame();
                StartCoroutine(PerformTwisterAction(0.5f));
                break;
            case TutorialAction.FreezerPowerDesc:
                StartCoroutine(PerformFreezerAction(10));
                break;
            case TutorialAction.ShieldPowerDesc:
                // Calls OnClickPowerOpener only when IsPowerupView is false, so a panel that is
                // already open is left alone.
                if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
                    Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
                }
                // Index 2 set to 1 goes with the Shield wobble, as 0, 1 and 3 go with Twister,
                // Freeze and Blast elsewhere. OnPowerActivate later resets the same index to 0.
                Singleton<UIManager>.Instance.inGameView.SetIndividualPower(2, 1);
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Shield, true);
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.ShieldPowerDesc, OnShieldDescGotIt);
                Singleton<GameManager>.Instance.PauseGame();
                break;
            case TutorialAction.BlastPowerDesc:
                StartCoroutine(PerformBlastAction(5));
                break;
            case TutorialAction.BlastPowerInstructionMessage:
                StartCoroutine(PerformBlastInstructionAction(0.5f));
                break;
        }
    }

    /// <summary>
    /// Turns the wobble on or off for every assigned weapon spot.
    /// </summary>
    void ToggleWeaponSpot(bool toggleState) {
        foreach(var wobbleSpot in wobbleSpots) {
            wobbleSpot.ToggleWobbling(toggleState);
        }
    }

    /// <summary>
    /// Shows or hides the placement hand. Every show after the hand tutorial is acknowledged also
    /// fires SimpleHand.
    /// </summary>
    void ToggleHandAnimation(bool toggleState) {
        handTutorialObject.SetActive(toggleState);
        if(toggleState && isFirstHandAnimationPlayed) {
            handTutorialObject.GetComponent<Animator>().SetTrigger("SimpleHand");
        }
    }

    /// <summary>
    /// Unlike the placement hand, the blast hand fires SimpleHand on every show.
    /// </summary>
    void ToggleBlastHandAnimation(bool toggleState) {
        blastHandAnimation.SetActive(toggleState);
        if(toggleState) {
            blastHandAnimation.GetComponent<Animator>().SetTrigger("SimpleHand");
        }
    }

    /// <summary>
    /// Returns the first weapon found with health below full, or null when no weapon is damaged.
    /// Which damaged weapon is chosen depends on the order FindObjectsOfType returns. Every Weapon
    /// is expected to carry a Health component.
    /// </summary>
    GameObject FindLowHealthWeapon() {
        var weapons = FindObjectsOfType<Weapon>();
        foreach(var weapon in weapons) {
            if(weapon.GetComponent<Health>().normalizedHealthFactor < 1f) {
                return weapon.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a new ScaleWobble to the weapon's InnerTransform child, pulsing between scale 1 and 1.2
    /// along wobbleCurve. The component is kept in wobbledGameObject so a later touch can stop it.
    /// The weapon must have a child named InnerTransform.
    /// </summary>
    void WobbleWeapon(GameObject weapon) {
        wobbledGameObject = weapon.transform.FindChild("InnerTransform").gameObject.AddComponent<ScaleWobble>();
        wobbledGameObject.fromScale = Vector3.one;
        wobbledGameObject.toScale = Vector3.one * 1.2f;
        wobbledGameObject.curve = wobbleCurve;
        wobbledGameObject.ToggleWobbling(true);
    }

    /// <summary>
    /// Stops the pulse but leaves the component on the weapon. Does nothing if no weapon was
    /// wobbled.
    /// </summary>
    void StopWobbleWeapon() {
        if(wobbledGameObject != null) {
            wobbledGameObject.ToggleWobbling(false);
        }
    }
    #endregion

    #region COROUTINES
    /// <summary>
    /// Delays the first step; the time is in seconds.
    /// </summary>
    IEnumerator PerformFirstTutorialAction(float time) {
        yield return new WaitForSeconds(time);
        PerformTutorialAction();
    }

    /// <summary>
    /// The popup appears with the hand, half a second after the selection view opens.
    /// </summary>
    IEnumerator PerformHandTutorialAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        ToggleHandAnimation(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.HandTutorial, OnHandTutorialGotIt);
    }

    IEnumerator PerformWavePauseDescription(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WavePlayButtonDesc, OnWavePlayButtonDescGotIt);
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
    }

    /// <summary>
    /// Reached on a wave start, so the four-second wait lets the wave run before the game pauses
    /// for the status description.
    /// </summary>
    IEnumerator PerformGameStatusDescription(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.ShowGameStasticsUI();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.GameStausDesc, OnGameStatusDescGotIt);

    }

    /// <summary>
    /// Reached when the first wave is defeated. Offers the next weapon (index 2) in the selection
    /// view, with the hand pointing at it.
    /// </summary>
    IEnumerator PerformFirstWaveDefeated(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FirstWaveDefeated, OnFirstWaveDefeatedGotIt);
        Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);
        ToggleHandAnimation(true);
        currentDisplayWeaon++;
    }

    /// <summary>
    /// Shared by waves 2 to 5; each call offers the next weapon, with indices 3 through 6.
    /// </summary>
    IEnumerator PerformNextWaveWave(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SecondWaveDefeated, OnNextWaveGotIt);
        Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);
        ToggleHandAnimation(true);
        currentDisplayWeaon++;
    }

    /// <summary>
    /// Pauses and highlights the speed button; OnSpeederDescGotIt resumes the game.
    /// </summary>
    IEnumerator PerformSpeederButtonAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.ShowSpeederButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SpeederDesc, OnSpeederDescGotIt);
    }

    /// <summary>
    /// Seven seconds after the speeder step, this calls SetSpeedToOneAndHide, then reveals the
    /// power panel button with a wobble and pauses.
    /// </summary>
    IEnumerator PerformPowerupIntroAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        SetSpeedToOneAndHide();
        Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(true);
        Singleton<UIManager>.Instance.inGameView.ToggleWobblePowerViewButton(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerIntro, OnPowerupIntroGotIt);
        Singleton<GameManager>.Instance.PauseGame();
    }

    /// <summary>
    /// The message's callback moves the tutorial to the Twister step.
    /// </summary>
    IEnumerator PerformPowerupAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerClick, OnPowerupActionGotIt);
    }

    /// <summary>
    /// Index 0 goes with the Twister wobble. Activating Twister clears it and moves on to the
    /// Freeze step.
    /// </summary>
    IEnumerator PerformTwisterAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(0, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Twister, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.TwisterPowerDesc, OnTwisterDescGotIt);
    }

    /// <summary>
    /// This message has no callback; the step moves on when the Freeze power is deactivated.
    /// </summary>
    IEnumerator PerformFreezerAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
            Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
        }
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(1, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Freeze, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FreezerPowerDesc);
    }

    /// <summary>
    /// Like Freeze, this message has no callback; activating Blast moves on to the instruction
    /// step.
    /// </summary>
    IEnumerator PerformBlastAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
            Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
        }
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(3, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Blast, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerDesc);
    }

    /// <summary>
    /// Shows the blast hand and pauses; acknowledging the message resumes the game and hides the
    /// hand.
    /// </summary>
    IEnumerator PerformBlastInstructionAction(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        ToggleBlastHandAnimation(true);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerInstructionMessage, OnBlastPowerInstGotIt);
    }
    #endregion

    #region UITUTORIAL_CALLBACKS
    /// <summary>
    /// Stops the spot wobble first, then shows the hand tutorial straight away.
    /// </summary>
    void OnWeaponSpotGotIt() {
        ToggleWeaponSpot(false);
        currentTutorialAction = TutorialAction.HandTutorial;
        PerformTutorialAction();
    }

    /// <summary>
    /// Sets the laser description as the next step without showing it; OnWeaponTransist shows it
    /// when the laser is bought.
    /// </summary>
    void OnHandTutorialGotIt() {
        Singleton<UIManager>.Instance.inGameView.ToggleWeaponsTouch(true);
        currentTutorialAction = TutorialAction.LazerWeaponDesc;
        isFirstHandAnimationPlayed = true;
    }

    /// <summary>
    /// Arms the wave start check used by OnWaveStateChange, then shows the wave play description at
    /// once.
    /// </summary>
    void OnLazerWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        Singleton<UIManager>.Instance.inGameView.ShowGamePauseButton();
        isWavePauseButtonWobbeling = true;
        currentTutorialAction = TutorialAction.WavePlayButtonDesc;
        PerformTutorialAction();
    }

    /// <summary>
    /// Each weapon description callback shows the wave button again and sets SecondWaveDefeated,
    /// which the next defeated wave performs.
    /// </summary>
    void OnFreezerWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnTankerWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnWaveWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnMissileWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnFlameWeaponDescGotIt() {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    /// <summary>
    /// The game status step waits for the next wave start, which OnWaveStateChange handles.
    /// </summary>
    void OnWavePlayButtonDescGotIt() {
        currentTutorialAction = TutorialAction.GameStausDesc;
    }

    /// <summary>
    /// Undoes the pause and the wobble from PerformGameStatusDescription. The next step runs when
    /// wave 1 is defeated.
    /// </summary>
    void OnGameStatusDescGotIt() {
        Singleton<GameManager>.Instance.ResumeGame();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(false);
        currentTutorialAction = TutorialAction.FirstWaveDefeated;
    }

    /// <summary>
    /// The freezer description appears when the freezer is first bought.
    /// </summary>
    void OnFirstWaveDefeatedGotIt() {
        currentTutorialAction = TutorialAction.FreezerWeaponDesc;
    }
    
    /// <summary>
    /// Nothing happens here; the next weapon purchase sets its own step.
    /// </summary>
    void OnNextWaveGotIt() {
    }

    /// <summary>
    /// Resumes after the speeder pause and starts the seven-second power intro delay.
    /// </summary>
    void OnSpeederDescGotIt() {
        Singleton<GameManager>.Instance.ResumeGame();
        currentTutorialAction = TutorialAction.PowerIntro;
        PerformTutorialAction();
    }

    /// <summary>
    /// Turns weapon touch back on and pulses one damaged weapon. The game stays paused from
    /// OnHealthDamage until a repair or sell resumes it.
    /// </summary>
    void OnDamageWeaponGotIt() {
        Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
        var weapon = FindLowHealthWeapon();
        if(weapon != null) {
            WobbleWeapon(weapon);
        }
    }

    /// <summary>
    /// Arms OnPowerViewActive so the PowerClick step runs once, at the panel's next report.
    /// </summary>
    void OnPowerupIntroGotIt() {
        needToTakeFirstPowerupAction = true;
    }

    /// <summary>
    /// Moves on to the Twister step at once; PerformTutorialAction resumes the game before that
    /// step's delay.
    /// </summary>
    void OnPowerupActionGotIt() {
        currentTutorialAction = TutorialAction.TwisterPowerDesc;
        PerformTutorialAction();
    }

    /// <summary>
    /// Twister moves on when it is activated in OnPowerActivate, so acknowledging does nothing.
    /// </summary>
    void OnTwisterDescGotIt() {
    }

    /// <summary>
    /// Moves straight to the Blast step, so its five-second delay starts now.
    /// </summary>
    void OnShieldDescGotIt() {
        currentTutorialAction = TutorialAction.BlastPowerDesc;
        PerformTutorialAction();
    }

    /// <summary>
    /// The last acknowledged step; after this the tutorial ends through OnGameOver.
    /// </summary>
    void OnBlastPowerInstGotIt() {
        Singleton<GameManager>.Instance.ResumeGame();
        ToggleBlastHandAnimation(false);
    }
    #endregion

    #region EVENT_CALLBACKS
    /// <summary>
    /// Hides the speed button and resets it to show 1X, raising a speed change with
    /// GameSpeed.EightX in between. That event also reaches OnGameSpeedChange here, which stops the
    /// speed button wobble.
    /// </summary>
    void SetSpeedToOneAndHide() {
        Singleton<UIManager>.Instance.inGameView.HideSpeederButton();
        GameEvents.RaiseOnGameSpeedChange(GameSpeed.EightX);
        Singleton<UIManager>.Instance.inGameView.SetSpeederButtonTo1X();
    }

    /// <summary>
    /// The first Buy of each weapon type shows its description and hides the hand, and the flags
    /// ignore repeat purchases. Laser and Freezer perform the step an earlier callback already set,
    /// while the other four set their step here.
    /// </summary>
    void OnWeaponTransist(Transaction transactionStatus, float transactionAmount, Weapon weapon) {
        if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.LaserWeapon) && !isLazerWeaponIsPlaced) {
            PerformTutorialAction();
            isLazerWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FreezerWeapon) && !isFreezerWeaponIsPlaced){
            PerformTutorialAction();
            isFreezerWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FlameWeapon) && !isFlameWeaponIsPlaced){
            this.currentTutorialAction = TutorialAction.FlameWeaponDesc;
            PerformTutorialAction();
            isFlameWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.MissileGunWeapon) && !isMissileWeaponIsPlaced){
            this.currentTutorialAction = TutorialAction.MissileWeaponDesc;
            PerformTutorialAction();
            isMissileWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.WaveWeapon) && !isWaveWeaponIsPlaced){
            this.currentTutorialAction = TutorialAction.WaveWeaponDesc;
            PerformTutorialAction();
            isWaveWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.TankWeapon) && !isTankWeaponIsPlaced){
            this.currentTutorialAction = TutorialAction.TankerWeaponDesc;
            PerformTutorialAction();
            isTankWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        //Handling Tank repair or sell
        if (transactionStatus.Equals(Transaction.Repair) || transactionStatus.Equals(Transaction.Sell)) {
            if (!isRepairPerformed) {
                isRepairPerformed = true;
                Singleton<GameManager>.Instance.ResumeGame();
                currentTutorialAction = TutorialAction.SpeederDesc;
                PerformTutorialAction();
            }
        }
    }

    /// <summary>
    /// Any wave start or stop ends the wave button wobble. Only the first start after the laser
    /// description moves the tutorial on.
    /// </summary>
    void OnWaveStateChange(bool isStart) {
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(false);
        if(isStart && isWavePauseButtonWobbeling) {
            isWavePauseButtonWobbeling = false;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Waves 1 and 2 perform the step their previous callback set, FirstWaveDefeated and then
    /// SecondWaveDefeated. Waves 3 to 5 set SecondWaveDefeated themselves, so they still work if
    /// another step, such as DamageWeapon, became current in between. Each hides the wave button
    /// and presses the wave toggle if it is off. Any other wave number does nothing.
    /// </summary>
    void OnWaveDefeted(int defetedWave) {
        if(defetedWave == 1) {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if (!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            PerformTutorialAction();
        }
        else if(defetedWave == 2) {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if (!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            PerformTutorialAction();
        }
        else if(defetedWave == 3) {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if (!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
        else if(defetedWave == 4) {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if (!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
        else if (defetedWave == 5) {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Only weapon damage counts, and only the first time: it pauses the game and shows the damage
    /// message.
    /// </summary>
    void OnHealthDamage(GameActor whichActor, Transform trans) {
        if(!isDamageMessageShow && whichActor.Equals(GameActor.Weapon)) {
            isDamageMessageShow = true;
            Singleton<GameManager>.Instance.PauseGame();
            currentTutorialAction = TutorialAction.DamageWeapon;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Runs whether the game was won or lost; the message's OK leads to OnOk. The speed button must
    /// carry a ScaleWobble.
    /// </summary>
    void OnGameOver(bool isWon) {
        Singleton<UIManager>.Instance.popUpView.ShowMessage("Awesome !!! \n Now you ready to defend alien attack", OnOk);
        if( Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>().isWobble ) {
            Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
        }
    }

    /// <summary>
    /// Once weapon touch is enabled, touching a weapon stops the damaged weapon's pulse.
    /// </summary>
    void OnRealWeaponTouch(bool isTouch, Transform weapon) {
        if (Singleton<GameManager>.Instance.isWeaponTouchEnabled && isTouch) {
            StopWobbleWeapon();
        }
    }

    /// <summary>
    /// Any speed change ends the speed button highlight, including the one raised by
    /// SetSpeedToOneAndHide.
    /// </summary>
    void OnGameSpeedChange(GameSpeed gameSpeed) {
        if(Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>().isWobble) {
            Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
        }
    }

    /// <summary>
    /// Runs PowerClick for the first panel report after the power intro, whether isActive is true
    /// or false.
    /// </summary>
    void OnPowerViewActive(bool isActive) {
        if(needToTakeFirstPowerupAction) {
            currentTutorialAction = TutorialAction.PowerClick;
            needToTakeFirstPowerupAction = false;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Every activation resumes the game, Money and None included. For each tutorial power the
    /// wobble stops and its index is reset to 0. Blast and Twister also advance the step. Freeze
    /// advances on deactivation instead. Shield is followed by the Blast step that
    /// OnShieldDescGotIt already started.
    /// </summary>
    void OnPowerActivate(Power.SpecialPowerTypes powerType) {
        Singleton<GameManager>.Instance.ResumeGame();
        switch(powerType) {
            case Power.SpecialPowerTypes.Blast:
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Blast, false);
                Singleton<UIManager>.Instance.inGameView.SetIndividualPower(3, 0);
                currentTutorialAction = TutorialAction.BlastPowerInstructionMessage;
                PerformTutorialAction();
                break;
            case Power.SpecialPowerTypes.Twister:
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Twister, false);
                Singleton<UIManager>.Instance.inGameView.SetIndividualPower(0, 0);
                currentTutorialAction = TutorialAction.FreezerPowerDesc;
                PerformTutorialAction();
                break;
            case Power.SpecialPowerTypes.Freeze:
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Freeze, false);
                Singleton<UIManager>.Instance.inGameView.SetIndividualPower(1, 0);
                break;
            case Power.SpecialPowerTypes.Shield:
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Shield, false);
                Singleton<UIManager>.Instance.inGameView.SetIndividualPower(2, 0);
                break;
            case Power.SpecialPowerTypes.Money:
                break;
            case Power.SpecialPowerTypes.None:
                break;
        }
    }

    /// <summary>
    /// Only the end of Freeze moves the tutorial on, to the Shield step.
    /// </summary>
    void OnPowerDeactivate(Power.SpecialPowerTypes powerType) {
        switch(powerType) {
            case Power.SpecialPowerTypes.Blast:
                break;
            case Power.SpecialPowerTypes.Twister:
                break;
            case Power.SpecialPowerTypes.Freeze:
                currentTutorialAction = TutorialAction.ShieldPowerDesc;
                PerformTutorialAction();
                break;
            case Power.SpecialPowerTypes.Shield:
                break;
            case Power.SpecialPowerTypes.Money:
                break;
            case Power.SpecialPowerTypes.None:
                break;
        }
    }

    /// <summary>
    /// Sets the time scale back to 1, clears both tutorial flags, turns weapon touch on and returns
    /// to the home screen.
    /// </summary>
    void OnOk() {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.isTutorial = false;
        Singleton<GameManager>.Instance.isSmallTutorial = false;
        Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
        Singleton<UIManager>.Instance.OnHomeFromTutorial();
    }
    #endregion
}
