/*
 * Runs a scripted tutorial level one step at a time: the field currentTutorialAction picks what
 * PerformTutorialAction shows, and either a popup's "got it" callback or a game event moves it on.
 * Some callbacks set the next step and run it at once. Others only set it and wait for an event to
 * run it, such as a weapon purchase, a wave starting or being defeated, a weapon taking damage,
 * the power view opening, or a power starting or ending. Coroutines add delays before popups, and
 * many steps pause the GameManager, which a later callback or event resumes. Per-feature flags
 * make each weapon-type purchase, the damage message and the first repair or sell act only once.
 * Game over shows a closing message whose OK resets the time scale and tutorial flags and returns
 * home.
 */
using UnityEngine;
using TouchScript.Gestures;
using System.Collections;
using System;
using TouchScript;
using TouchScript.Layers;

public class TutorialSimple : MonoBehaviour 
{
    public WeaponSpotWobble[] wobbleSpots;

    public GameObject handTutorialObject;

    public Curve wobbleCurve;

    public GameObject blastHandAnimation;

    /// <summary>
    /// The step that the next PerformTutorialAction call will run. Setting it does not show
    /// anything; some handlers set it and leave the run to a later event.
    /// </summary>
    TutorialAction currentTutorialAction;

    /// <summary>
    /// Set only after the laser description is dismissed. It lets the next wave start run the
    /// pending step exactly once.
    /// </summary>
    bool isWavePauseButtonWobbeling;

    bool isDamageMessageShow;

    bool isLazerWeaponIsPlaced;

    bool isFreezerWeaponIsPlaced;

    bool isFlameWeaponIsPlaced;

    bool isMissileWeaponIsPlaced;

    bool isWaveWeaponIsPlaced;

    bool isTankWeaponIsPlaced;

    /// <summary>
    /// Stays false until the first hand tutorial is dismissed. Until then ToggleHandAnimation only
    /// activates the hand object and does not fire the "SimpleHand" trigger.
    /// </summary>
    bool isFirstHandAnimationPlayed;

    /// <summary>
    /// The value passed to ShowWeaponSelectionView, incremented after each use. Traced through the
    /// code: the hand tutorial passes 1, the first wave defeat passes 2, and each
    /// SecondWaveDefeated step passes 3, 4, 5 and so on.
    /// </summary>
    int currentDisplayWeaon = 1;

    /// <summary>
    /// Holds only the ScaleWobble most recently added by WobbleWeapon. StopWobbleWeapon acts on
    /// this one.
    /// </summary>
    ScaleWobble wobbledGameObject;

    /// <summary>
    /// Armed when the power intro popup is dismissed. The next OnPowerViewActive call consumes it
    /// to start the PowerClick step.
    /// </summary>
    bool needToTakeFirstPowerupAction;

    /// <summary>
    /// Makes only the first Repair or Sell transaction resume the game. That resume undoes the
    /// pause from the damage step.
    /// </summary>
    bool isRepairPerformed;

	void Start () 
    {
        // The first step is only stored here. OnLevelWasLoaded runs it after a delay.
        currentTutorialAction = TutorialAction.WeaponSpot;

        // Weapon touch stays off until the hand tutorial popup is dismissed in
        // OnHandTutorialGotIt.
        Singleton<UIManager>.Instance.inGameView.ToggleWeaponsTouch(false);
	}

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable. This keeps the static events from
        // calling into a disabled object, and a re-enable from subscribing twice.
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

    void OnDisable()
    {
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

    void OnLevelWasLoaded(int level)
    {
        // Runs the stored step two seconds after a level finishes loading, rather than right away
        // in Start.
        StartCoroutine(PerformFirstTutorialAction(2.0f));
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.S))
        {

        }
    }

    #region Tutorial Action perform

    void PerformTutorialAction()
    {
        // Dispatches on the stored step. Some cases show a popup at once, some start a delayed
        // coroutine, and some also pause or resume the game. None of them changes
        // currentTutorialAction itself; the callback or event that follows does.
        switch (currentTutorialAction)
        {
            case TutorialAction.WeaponSpot:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WeaponSpot, OnWeaponSpotGotIt);
                ToggleWeaponSpot(true);
                break;
            case TutorialAction.HandTutorial:
                // Shows the weapon for the current counter (1 on the first pass) and then
                // increments it, so later steps offer the next weapon.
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
                StartCoroutine(PerformGameStatusDescription(4.0f));
                break;
            case TutorialAction.FirstWaveDefeated:
                StartCoroutine(PerformFirstWaveDefeated(1.0f));
                break;
            case TutorialAction.FreezerWeaponDesc:
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FreezerWeaponDesc, OnFreezerWeaponDescGotIt);
                break;
            case TutorialAction.SecondWaveDefeated:
                StartCoroutine(PerformNextWaveWave(1f));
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
                StartCoroutine(PerformSpeederButtonAction(0.0f));
                break;
            case TutorialAction.PowerIntro:
                StartCoroutine(PerformPowerupIntroAction(7f));
                break;
            case TutorialAction.PowerClick:
                // The game is resumed and the power-view button stops wobbling before the 0.5 s
                // wait. PerformPowerupAction pauses again when it shows the popup.
                Singleton<GameManager>.Instance.ResumeGame();
                Singleton<UIManager>.Instance.inGameView.ToggleWobblePowerViewButton(false);
                StartCoroutine(PerformPowerupAction(0.5f));
                break;
            case TutorialAction.TwisterPowerDesc:
                Singleton<GameManager>.Instance.ResumeGame();
                StartCoroutine(PerformTwisterAction(0.5f));
                break;
            case TutorialAction.FreezerPowerDesc:
                StartCoroutine(PerformFreezerAction(10f));
                break;
            case TutorialAction.ShieldPowerDesc:
				// Opens the power view only if it is not already open, so the shield button can
				// wobble in view. Index 2 is the one paired with Shield here and in
				// OnPowerActivate.
				if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView )
					Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
				Singleton<UIManager>.Instance.inGameView.SetIndividualPower(2, 1);
                Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Shield, true);
                Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.ShieldPowerDesc, OnShieldDescGotIt);
                Singleton<GameManager>.Instance.PauseGame();
                break;
            case TutorialAction.BlastPowerDesc:
                StartCoroutine(PerformBlastAction(5.0f));
                break;
            case TutorialAction.BlastPowerInstructionMessage:
                StartCoroutine(PerformBlastInstructionAction(0.5f));
                break;
        }
    }

    /// <summary>
    /// Turns wobbling on or off for every entry in wobbleSpots, as set in the inspector.
    /// </summary>
    void ToggleWeaponSpot(bool toggleState)
    {
        foreach (WeaponSpotWobble _spot in wobbleSpots)
        {
            _spot.ToggleWobbling(toggleState);
        }
    }

    /// <summary>
    /// Shows or hides the tap-hand object. The "SimpleHand" trigger is fired only on shows after
    /// the first hand tutorial has been dismissed.
    /// </summary>
    void ToggleHandAnimation(bool toggleState)
    {
        handTutorialObject.SetActive(toggleState);

        if(toggleState && isFirstHandAnimationPlayed)
        {
            handTutorialObject.GetComponent<Animator>().SetTrigger("SimpleHand");
        }
    }

    /// <summary>
    /// Unlike ToggleHandAnimation, this fires the "SimpleHand" trigger on every show.
    /// </summary>
    void ToggleBlastHandAnimation(bool toggleState)
    {
        blastHandAnimation.SetActive(toggleState);

        if(toggleState)
        {
            blastHandAnimation.GetComponent<Animator>().SetTrigger("SimpleHand");
        }
    }

    /// <summary>
    /// Returns the first Weapon in the scene whose normalised health is below 1.0, or null if every
    /// weapon is at full health. FindObjectsOfType gives no guaranteed order, so with several
    /// damaged weapons the choice is not fixed.
    /// </summary>
    GameObject FindLowHealthWeapon()
    {
        Weapon[] weapons = FindObjectsOfType<Weapon>();

        foreach(Weapon weapon in weapons)
        {
            // Health is read from every Weapon without a null check, so each Weapon found needs a
            // Health component.
            if(weapon.GetComponent<Health>().normalizedHealthFactor <1.0f)
            {
                return weapon.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a new ScaleWobble to the weapon's direct child named "InnerTransform". It pulses
    /// between scale 1 and 1.2 along wobbleCurve. Each call adds another component, and only the
    /// newest is kept in wobbledGameObject.
    /// </summary>
    void WobbleWeapon(GameObject weapon)
    {
        wobbledGameObject = weapon.transform.FindChild("InnerTransform").gameObject.AddComponent<ScaleWobble>();
        wobbledGameObject.fromScale = Vector3.one;
        wobbledGameObject.toScale = Vector3.one * 1.2f;
        wobbledGameObject.curve = wobbleCurve;

        wobbledGameObject.ToggleWobbling(true);
    }

    void StopWobbleWeapon()
    {
        // Stops only the wobble stored by the last WobbleWeapon call.
        wobbledGameObject.ToggleWobbling(false);
    }

    #endregion

    #region Coroutione Events
    /// <summary>
    /// Waits in Unity's scaled time, then runs whatever step is stored at that moment.
    /// </summary>
    IEnumerator PerformFirstTutorialAction(float time)
    {
        yield return new WaitForSeconds(time);

        PerformTutorialAction();
    }

    /// <summary>
    /// Shows the hand and the popup after the delay. The popup's callback then turns weapon touch
    /// on.
    /// </summary>
    IEnumerator PerformHandTutorialAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        ToggleHandAnimation(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.HandTutorial, OnHandTutorialGotIt);
    }

    IEnumerator PerformWavePauseDescription(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WavePlayButtonDesc, OnWavePlayButtonDescGotIt);
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
    }

    /// <summary>
    /// Waits four seconds after the wave starts, then pauses the game and highlights the status UI.
    /// OnGameStatusDescGotIt undoes both.
    /// </summary>
    IEnumerator PerformGameStatusDescription(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.ShowGameStasticsUI();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.GameStausDesc, OnGameStatusDescGotIt);
    }

    IEnumerator PerformFirstWaveDefeated(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FirstWaveDefeated, OnFirstWaveDefeatedGotIt);

        // Uses the counter, which is 2 at this point in the normal order, and then increments it.
        Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);

        ToggleHandAnimation(true);
        currentDisplayWeaon++;
    }

    /// <summary>
    /// Runs after waves 2 to 5 are defeated. Each run offers the next weapon and advances the
    /// counter. Its callback, OnNextWaveGotIt, does nothing, so the step only moves on when a new
    /// weapon type is bought.
    /// </summary>
    IEnumerator PerformNextWaveWave(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SecondWaveDefeated, OnNextWaveGotIt);

        Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);

        ToggleHandAnimation(true);
        currentDisplayWeaon++;
    }
     
    /// <summary>
    /// Pauses the game and makes the speeder button appear and wobble. OnSpeederDescGotIt resumes
    /// and moves on to PowerIntro.
    /// </summary>
    IEnumerator PerformSpeederButtonAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.ShowSpeederButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SpeederDesc, OnSpeederDescGotIt);
    }

    /// <summary>
    /// After seven seconds the speeder button is hidden and reset, the power view is shown with its
    /// button wobbling, and the game pauses. The next step waits for the player to open the power
    /// view.
    /// </summary>
    IEnumerator PerformPowerupIntroAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Raising the speed-change event here also reaches this class's own OnGameSpeedChange,
        // which stops the speeder button wobble if it is running.
        SetSpeedToOneAndHide();
        Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(true);
        Singleton<UIManager>.Instance.inGameView.ToggleWobblePowerViewButton(true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerIntro, OnPowerupIntroGotIt);
        Singleton<GameManager>.Instance.PauseGame();
    }

    /// <summary>
    /// Pauses the game again after the short unpaused delay set up by the PowerClick case.
    /// </summary>
    IEnumerator PerformPowerupAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerClick, OnPowerupActionGotIt);
    }

    IEnumerator PerformTwisterAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(0, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Twister, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.TwisterPowerDesc, OnTwisterDescGotIt);
    }

    /// <summary>
    /// The ten-second wait runs after the Twister power has been activated. The popup has no
    /// callback; the step moves on when the freeze power ends, in OnPowerDeactivate.
    /// </summary>
    IEnumerator PerformFreezerAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
		// Opens the power view only if it is closed, as in the Shield and Blast steps. Index 1 is
		// paired with Freeze here and in OnPowerActivate.
		if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView )
			Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(1, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Freeze, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FreezerPowerDesc);
    }

    /// <summary>
    /// The popup has no callback. The step moves on when the Blast power is activated, in
    /// OnPowerActivate. Index 3 is paired with Blast throughout.
    /// </summary>
    IEnumerator PerformBlastAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.Instance.PauseGame();
		if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView )
			Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
        Singleton<UIManager>.Instance.inGameView.SetIndividualPower(3, 1);
        Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Blast, true);
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerDesc);
    }

    /// <summary>
    /// Shows the blast hand and pauses the game. OnBlastPowerInstGotIt resumes the game and hides
    /// the hand.
    /// </summary>
    IEnumerator PerformBlastInstructionAction(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ToggleBlastHandAnimation(true);
        Singleton<GameManager>.Instance.PauseGame();
        Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerInstructionMessage,OnBlastPowerInstGotIt);
    }
    #endregion 

    #region OnClickGotIt

    /// <summary>
    /// Stops the spot wobble before the next step so the two highlights do not overlap. It then
    /// runs the hand tutorial at once.
    /// </summary>
    void OnWeaponSpotGotIt()
    {
        ToggleWeaponSpot(false);
        currentTutorialAction = TutorialAction.HandTutorial;
        PerformTutorialAction();
    }

    /// <summary>
    /// Only stores LazerWeaponDesc. That step runs from OnWeaponTransist when a laser weapon is
    /// first bought.
    /// </summary>
    void OnHandTutorialGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ToggleWeaponsTouch(true);
        currentTutorialAction = TutorialAction.LazerWeaponDesc;
        // From now on, showing the hand fires its animation trigger.
        isFirstHandAnimationPlayed = true;
    }

    /// <summary>
    /// Arms isWavePauseButtonWobbeling, then shows the wave-play description right away. The step
    /// after that waits for the wave to start.
    /// </summary>
    void OnLazerWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        Singleton<UIManager>.Instance.inGameView.ShowGamePauseButton();
        isWavePauseButtonWobbeling = true;
        currentTutorialAction = TutorialAction.WavePlayButtonDesc;
        PerformTutorialAction();
    }

    /// <summary>
    /// The freezer, tanker, wave, missile and flame handlers all do the same thing. Each shows the
    /// wave pause button, makes it wobble and stores SecondWaveDefeated. OnWaveDefeted runs that
    /// step when the next wave falls.
    /// </summary>
    void OnFreezerWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnTankerWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnWaveWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnMissileWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    void OnFlameWeaponDescGotIt()
    {
        Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
        currentTutorialAction = TutorialAction.SecondWaveDefeated;
    }

    /// <summary>
    /// Only stores the status step. OnWaveStateChange runs it when the player starts the wave.
    /// </summary>
    void OnWavePlayButtonDescGotIt()
    {
        currentTutorialAction = TutorialAction.GameStausDesc;
    }

    /// <summary>
    /// The first wave defeat runs the step set here.
    /// </summary>
    void OnGameStatusDescGotIt()
    {
        // Undoes the pause and the status wobble started in PerformGameStatusDescription.
        Singleton<GameManager>.Instance.ResumeGame();
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(false);
        currentTutorialAction = TutorialAction.FirstWaveDefeated;
    }

    /// <summary>
    /// Stores the freezer description. It runs from OnWeaponTransist on the first freezer purchase.
    /// </summary>
    void OnFirstWaveDefeatedGotIt()
    {
        currentTutorialAction = TutorialAction.FreezerWeaponDesc;
    }

    void OnNextWaveGotIt()
    {

    }

    void OnSpeederDescGotIt()
    {
        Singleton<GameManager>.Instance.ResumeGame();
        currentTutorialAction = TutorialAction.PowerIntro;
        PerformTutorialAction();
    }

    /// <summary>
    /// Turns on touch on placed weapons and pulses one damaged weapon. Touching any weapon then
    /// stops the pulse through OnRealWeaponTouch. If no weapon is below full health, nothing
    /// pulses.
    /// </summary>
    void OnDamageWeaponGotIt()
    {
        Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
        GameObject weapon = FindLowHealthWeapon();

        if(weapon!= null)
        {
            WobbleWeapon(weapon);
        }
    }

    /// <summary>
    /// Does not run a step; it waits for the player to open the power view.
    /// </summary>
    void OnPowerupIntroGotIt()
    {
        needToTakeFirstPowerupAction = true;
    }

    /// <summary>
    /// Moves straight on to the Twister step, which resumes the game and pauses it again after 0.5
    /// s.
    /// </summary>
    void OnPowerupActionGotIt()
    {
        currentTutorialAction = TutorialAction.TwisterPowerDesc;
        PerformTutorialAction();
    }

    void OnTwisterDescGotIt()
    {
    }

    /// <summary>
    /// Moves straight on to the Blast step, which waits five seconds before its popup.
    /// </summary>
    void OnShieldDescGotIt()
    {
        currentTutorialAction = TutorialAction.BlastPowerDesc;
        PerformTutorialAction();
    }

    void OnBlastPowerInstGotIt()
    {
        Singleton<GameManager>.Instance.ResumeGame();
        ToggleBlastHandAnimation(false);
    }
    #endregion

    #region Game Event Triggers

    /// <summary>
    /// Reacts to weapon transactions. The else-if chain handles at most one Buy branch per event,
    /// and each weapon type's flag makes its branch run only on its first purchase.
    /// </summary>
    void OnWeaponTransist(Transaction transactionStatus, float transactionAmount, Weapon weapon)
    {
        // The laser and freezer branches run whatever step is stored. The earlier callbacks have
        // set it to LazerWeaponDesc or FreezerWeaponDesc. The other four weapon types store their
        // own description step first.
        if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.LaserWeapon) && !isLazerWeaponIsPlaced)
        {
            PerformTutorialAction();
            isLazerWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FreezerWeapon) && !isFreezerWeaponIsPlaced)
        {
            PerformTutorialAction();
            isFreezerWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FlameWeapon) && !isFlameWeaponIsPlaced)
        {
            currentTutorialAction = TutorialAction.FlameWeaponDesc;
            PerformTutorialAction();
            isFlameWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.MissileGunWeapon) && !isMissileWeaponIsPlaced)
        {
            currentTutorialAction = TutorialAction.MissileWeaponDesc;
            PerformTutorialAction();
            isMissileWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.WaveWeapon) && !isWaveWeaponIsPlaced)
        {
            currentTutorialAction = TutorialAction.WaveWeaponDesc;
            PerformTutorialAction();
            isWaveWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }
        else if (transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.TankWeapon) && !isTankWeaponIsPlaced)
        {
            currentTutorialAction = TutorialAction.TankerWeaponDesc;
            PerformTutorialAction();
            isTankWeaponIsPlaced = true;
            ToggleHandAnimation(false);
        }

        // Checked apart from the Buy chain. The first Repair or Sell after the damage pause
        // resumes the game.
        if(transactionStatus.Equals(Transaction.Repair) || transactionStatus.Equals(Transaction.Sell))
        {
            if(!isRepairPerformed)
            {
                isRepairPerformed = true;
                Singleton<GameManager>.Instance.ResumeGame();
            }
        }
    }

    /// <summary>
    /// Every wave state change, start or stop, stops the wave pause button from wobbling.
    /// </summary>
    void OnWaveStateChange(bool isStart)
    {
        Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(false);

        // Advances only on a wave start while the flag is set. The flag is cleared here, so this
        // runs the stored step (GameStausDesc in the normal order) once.
        if (isStart && isWavePauseButtonWobbeling)
        {
            isWavePauseButtonWobbeling = false;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Handles waves 1 to 5; other numbers are ignored. Each handled wave hides the wave pause
    /// button and presses the wave toggle when its state reads false. Waves 1 and 2 run the step
    /// the callbacks stored, and waves 3 to 5 force SecondWaveDefeated before running it.
    /// </summary>
    void OnWaveDefeted(int defetedWave)
    {
        if (defetedWave == 1)
        {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();

            // GetWaveToggleState is read first so the button is pressed only when its state is
            // false, not toggled on every defeat.
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState())
            {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            PerformTutorialAction();
        }
        else if (defetedWave == 2)
        {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState())
            {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            PerformTutorialAction();
        }
        else if (defetedWave == 3)
        {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState())
            {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
        else if (defetedWave == 4)
        {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState())
            {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
        else if (defetedWave == 5)
        {
            Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
            if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState())
            {
                Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
            }
            currentTutorialAction = TutorialAction.SecondWaveDefeated;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Only the first damage to a weapon counts; later damage and damage to other actors are
    /// ignored. The game stays paused until the first repair or sell in OnWeaponTransist.
    /// </summary>
    void OnHealthDamage(GameActor whichActor, Transform trans)
    {
        if(!isDamageMessageShow && whichActor.Equals(GameActor.Weapon))
        {
            isDamageMessageShow = true;
            Singleton<GameManager>.Instance.PauseGame();
            currentTutorialAction = TutorialAction.DamageWeapon;
            PerformTutorialAction();
            
        }
    }

    /// <summary>
    /// isWon is not read. The same closing message is shown for a win or a loss, and OnOk runs when
    /// it is dismissed.
    /// </summary>
    void OnGameOver(bool isWon)
    {
        Singleton<UIManager>.Instance.popUpView.ShowMessage("Awesome !!! \n Now you ready to defend alien attack", OnOk);

        if (Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>().isWobble)
        {
            Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
        }
    }

    /// <summary>
    /// Stops the damaged-weapon pulse on a touch, but only once weapon touch has been enabled in
    /// GameManager.
    /// </summary>
    void OnRealWeaponTouch(bool isTouch, Transform weapon)
    {
        if(Singleton<GameManager>.Instance.isWeaponTouchEnabled && isTouch)
        {
            StopWobbleWeapon();
        }
    }

    /// <summary>
    /// Any speed change, including the one raised by SetSpeedToOneAndHide, stops the speeder button
    /// wobble if it is running.
    /// </summary>
    void OnGameSpeedChange(GameSpeed gameSpeed)
    {
        if (Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>().isWobble)
        {
            Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
        }
    }

    /// <summary>
    /// Ignores the isActive value. The first call after the power intro is dismissed starts the
    /// PowerClick step, and the flag is cleared so this happens only once.
    /// </summary>
    void OnPowerViewActive(bool isActive)
    {
        if(needToTakeFirstPowerupAction)
        {
            currentTutorialAction = TutorialAction.PowerClick;
            needToTakeFirstPowerupAction = false;
            PerformTutorialAction();
        }
    }

    /// <summary>
    /// Every activation resumes the game. For the power in use, it stops the wobble and sets its
    /// index's second argument back to 0. Blast and Twister also move on to their next step; Freeze
    /// and Shield wait for other events.
    /// </summary>
    void OnPowerActivate(Power.SpecialPowerTypes powerType)
    {
        Singleton<GameManager>.Instance.ResumeGame();
        switch (powerType)
        {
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
    /// Only the end of Freeze matters here: it starts the Shield step. The other power types do
    /// nothing.
    /// </summary>
    void OnPowerDeactivate(Power.SpecialPowerTypes powerType)
    {
        switch (powerType)
        {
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
    #endregion

    #region Resue codes

    /// <summary>
    /// Hides the speeder button and raises the speed-change event with GameSpeed.EightX. It then
    /// sets the speeder button's display to 1X.
    /// </summary>
    void SetSpeedToOneAndHide()
    {
        Singleton<UIManager>.Instance.inGameView.HideSpeederButton();
        GameEvents.RaiseOnGameSpeedChange(GameSpeed.EightX);
        Singleton<UIManager>.Instance.inGameView.SetSpeederButtonTo1X();
    }

    /// <summary>
    /// Ends the tutorial. It sets the time scale back to 1, clears both tutorial flags, turns
    /// weapon touch on and returns to the home screen.
    /// </summary>
    void OnOk()
    {
		Time.timeScale = 1.0f;
		Singleton<GameManager>.Instance.isTutorial = false;
		Singleton<GameManager>.Instance.isSmallTutorial = false;
		Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
        Singleton<UIManager>.Instance.OnHomeFromTutorial();
    }
    #endregion
}
