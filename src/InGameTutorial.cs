/*
 * Runs a step-by-step in-game tutorial, with currentTutorialAction naming the step that
 * PerformTutorialAction runs next. Loading levels 1 to 5 starts a level-specific opening: level 1
 * starts the chain after a delay, and levels 2 to 5 mark known weapons as placed and point the
 * hand at one weapon slot. Most steps pause the game and show a popup whose got-it callback sets
 * the next step and may call PerformTutorialAction again. Other steps advance from game events
 * such as purchases, repairs, wave defeats, weapon damage and power activation. OnEnable
 * subscribes only to weapon transactions and wave state changes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class control the tutorial elements in 
/// Game sence.
/// </summary>
public class InGameTutorial : MonoBehaviour {

	/// <summary>
	/// Switched on and off together by ToggleWeaponSpot: the WeaponSpot step starts them and its
	/// got-it callback stops them.
	/// </summary>
	public WeaponSpotWobble[] wobbleSpots;
	/// <summary>
	/// Hand sprite that is moved over a weapon slot's position and shown or hidden by the hand
	/// toggles.
	/// </summary>
	public GameObject handTutorialObject;
	/// <summary>
	/// Given to every ScaleWobble that WobbleWeapon adds, so it shapes the pulse of a damaged
	/// weapon.
	/// </summary>
	public Curve wobbleCurve;
	/// <summary>
	/// Shown during the blast instruction step and hidden again in OnBlastPowerInstGotIt.
	/// </summary>
	public GameObject blastHandAnimation;
	/// <summary>
	/// Activated in the pinch zoom step and deactivated in OnPinchZoomGotIt.
	/// </summary>
	public GameObject pinchZoomAnimation;
	/// <summary>
	/// The step PerformTutorialAction runs. Callbacks and event handlers assign it just before
	/// calling PerformTutorialAction, or leave it set for a later event to run.
	/// </summary>
	private TutorialAction currentTutorialAction;
	private bool isWavePauseButtonWobbeling;
	private bool isDamageMessageShow;
	
	/// <summary>
	/// Set on the first purchase of each weapon type, so that type's description shows only once.
	/// ShowLevel2 to ShowLevel5 preset these flags, so only a weapon new to that level triggers a
	/// description.
	/// </summary>
	private bool isLazerWeaponIsPlaced;
	private bool isFreezerWeaponIsPlaced;
	private bool isFlameWeaponIsPlaced;
	private bool isMissileWeaponIsPlaced;
	private bool isWaveWeaponIsPlaced;
	private bool isTankWeaponIsPlaced;
	
	/// <summary>
	/// Passed to ShowWeaponSelectionView by the wave-defeat steps and then incremented. The first
	/// such step shows 1, the next shows 2.
	/// </summary>
	private int currentDisplayWeaon = 1;
	/// <summary>
	/// Set by OnHandTutorialGotIt. Until then ToggleHandAnimation shows the hand without resetting
	/// its animator trigger.
	/// </summary>
	private bool isFirstHandAnimationPlayed;
	/// <summary>
	/// The ScaleWobble most recently added by WobbleWeapon. It is the one StopWobbleWeapon stops.
	/// </summary>
	private ScaleWobble wobbledGameObject;
	/// <summary>
	/// Armed by the powerup intro got-it and consumed by the first OnPowerViewActive that follows.
	/// </summary>
	private bool needToTakeFirstPowerupAction;
	/// <summary>
	/// Ensures only the first repair or sale resumes the game.
	/// </summary>
	private bool isRepairPerformed;
	private bool isInGameTutorialFinished;
	
	void Start () {
		
		// For debugging, When tutorial mode on but we forget to disable it.
		currentTutorialAction = TutorialAction.HandTutorial;
	}
	
	/// <summary>
	/// Paired with OnDisable, so a disabled tutorial object stops receiving these two events.
	/// </summary>
	private void OnEnable() {
		GameEvents.onWeaponTransist += OnWeaponTransist;
		GameEvents.onWaveStateChange += OnWaveStateChange;
	}
	
	private void OnDisable() {
		GameEvents.onWeaponTransist -= OnWeaponTransist;
		GameEvents.onWaveStateChange -= OnWaveStateChange;
	}
	
	
	/// <summary>
	/// Maps the loaded level index to its opening. Any index other than 1 to 5 starts nothing.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		
		switch (level) {
			case 1:
				ShowLevel1Tutorial();
				break;
			case 2:
				ShowLevel2Tutorial();
				break;
			case 3:
				ShowLevel3Tutorial();
				break;
			case 4:
				ShowLevel4Tutorial();
				break;
			case 5:
				ShowLevel5Tutorial();
				break;

			default:
				break;
		}
	}

	void Update () {
		
		if(Input.GetKeyDown(KeyCode.S)) {
		}
	}
	
	
	/// <summary>
	/// The first step is the one Start set, HandTutorial. The 2-second wait means Start has already
	/// run when the step is read.
	/// </summary>
	private void ShowLevel1Tutorial() {
		
		// RenewTutorial actions.
		isInGameTutorialFinished = false;
		
		// For test case, just to avoid perform tutorial action without this coroutine
		StartCoroutine(PerformFirstTutorialAction(2.0f));
	}
		
	
	private void ShowLevel2Tutorial() {
		// RenewTutorial actions.
		isInGameTutorialFinished = false;
		// Laser is already placed, so buying it shows nothing. The hand points at slot 3. The
		// first flame purchase then shows FlameWeaponDesc, whose got-it finishes tutorial 2.
		isLazerWeaponIsPlaced = true;
		StartCoroutine(PerformHandTutorialForWeapon(2.0f, 3));
	}
	
	private void ShowLevel3Tutorial() {
		// RenewTutorial actions.
		isInGameTutorialFinished = false;
		
		// The hand points at slot 4. The first missile purchase shows MissileWeaponDesc, whose
		// got-it finishes tutorial 3.
		isLazerWeaponIsPlaced = true;
		isFlameWeaponIsPlaced = true;
		StartCoroutine(PerformHandTutorialForWeapon(2.0f, 4));
	}
	
	private void ShowLevel4Tutorial() {
		// RenewTutorial actions.
		isInGameTutorialFinished = false;
		
		// The hand points at slot 2. The first freezer purchase shows FreezerWeaponDesc, whose
		// got-it finishes tutorial 4.
		isLazerWeaponIsPlaced = true;
		isFlameWeaponIsPlaced = true;
		isMissileWeaponIsPlaced = true;
		StartCoroutine(PerformHandTutorialForWeapon(2.0f, 2));		
	}
	
	void ShowLevel5Tutorial() {
		// RenewTutorial actions.
		isInGameTutorialFinished = false;
		
		// The hand points at slot 6. The first wave or tank purchase shows that weapon's
		// description, and only the tank description's got-it finishes tutorial 5.
		isLazerWeaponIsPlaced = true;
		isFlameWeaponIsPlaced = true;
		isMissileWeaponIsPlaced = true;
		isFreezerWeaponIsPlaced = true;
		StartCoroutine(PerformHandTutorialForWeapon(2.0f, 6));		
	}
	
	/// <summary>
	/// Dispatches on currentTutorialAction and does nothing while isInGameTutorialFinished is set;
	/// each ShowLevel method clears it. A step either shows a popup with a callback at once or
	/// starts a delayed coroutine that does so. The freezer-power and blast-power popups have no
	/// callback, so those chains continue only from OnPowerDeactivate and OnPowerActivate.
	/// </summary>
	void PerformTutorialAction() {
		
		if(!isInGameTutorialFinished){
			switch (currentTutorialAction) {
				
				case TutorialAction.WeaponSpot:
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WeaponSpot, OnWeaponSpotGotIt);
					ToggleWeaponSpot(true);
					// Hand will automatically enabled on above action.
					break;
				
				case TutorialAction.HandTutorial:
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
					StartCoroutine(PerformNextWaveWave(1.0f));
					break;
				
				case TutorialAction.FlameWeaponDesc:
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FlameWeaponDesc, OnFlameWeaponDescGotIt);
					break;
				
				case TutorialAction.MissileWeaponDesc:
					// This state is in OnWeaponTransist() event.
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.MissileWeaponDesc, OnMissileWeaponDescGotIt);
					break;
				
				case TutorialAction.WaveWeaponDesc:
					// This state is in OnWeaponTransist() event.
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WaveWeaponDesc, OnWaveWeaponDescGotIt);
					break;
				
				case TutorialAction.TankerWeaponDesc:
					// This state is in OnWeaponTransist() event.
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.TankerWeaponDesc, OnTankerWeaponDescGotIt);
					break;
				
				case TutorialAction.DamageWeapon:
					// This state is in OnHealthDamage() event. Optional Level
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.DamageWeapon, OnDamageWeaponGotIt);
					break;
				
				case TutorialAction.SpeederDesc:
					StartCoroutine(PerformSpeederButtonAction(0f));
					break;
				
				case TutorialAction.PowerIntro:
					StartCoroutine(PerformPowerupIntroAction(7f));
					break;
				
				// The game resumes here and the coroutine pauses it again after 0.5 seconds, so
				// play runs for half a second between the two.
				case TutorialAction.PowerClick:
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
				
				// The power view is opened only when IsPowerupView reports it closed. Power index
				// 2 is the one the Shield branch of OnPowerActivate later sets back to 0.
				case TutorialAction.ShieldPowerDesc:
					
					if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
						Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
					}
					
					Singleton<UIManager>.Instance.inGameView.SetIndividualPower(2, 1);
					Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Shield, true);
					Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.ShieldPowerDesc, OnShieldDescGotIt);
					Singleton<GameManager>.Instance.PauseGame();	
					break;
				
				case TutorialAction.BlastPowerDesc:
					StartCoroutine(PerformBlastAction(5f));
					break;
				
				case TutorialAction.BlastPowerInstructionMessage:
					StartCoroutine(PerformBlastInstructionAction(0.5f));
					break;
				
				case TutorialAction.PinchZoomMessage:
					StartCoroutine(PerformPinchZoomAction(5f));
					break;
					
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Applies the same state to every spot in wobbleSpots. An empty array does nothing.
	/// </summary>
	void ToggleWeaponSpot(bool toggleState) {
		
		foreach (WeaponSpotWobble wobbleSpot in wobbleSpots) {
			wobbleSpot.ToggleWobbling(toggleState);
		}
	}
	
	/// <summary>
	/// Re-fires the SimpleHand trigger on show only after the first hand tutorial was acknowledged.
	/// Hiding never touches the animator.
	/// </summary>
	void ToggleHandAnimation(bool toggleState) {
		
		handTutorialObject.SetActive(toggleState);
//		 Problem: Sprite animator is not updating once you set the active flag
//		 Fix :  Just reset the trigger to Idle state
//		 src: http://answers.unity3d.com/questions/428541/sprite-animator-is-not-updating-once-you-set-the-a.html
		if(toggleState && isFirstHandAnimationPlayed) {
			handTutorialObject.GetComponent<Animator>().SetTrigger("SimpleHand");
		}
		
	}
	
	/// <summary>
	/// Unlike ToggleHandAnimation, this fires the trigger on every show, whatever
	/// isFirstHandAnimationPlayed holds.
	/// </summary>
	void ToggleSimpleHandAnimation(bool toggleState) {
		
		handTutorialObject.SetActive(toggleState);
//		 Problem: Sprite animator is not updating once you set the active flag
//		 Fix :  Just reset the trigger to Idle state
//		 src: http://answers.unity3d.com/questions/428541/sprite-animator-is-not-updating-once-you-set-the-a.html
		if(toggleState){
			handTutorialObject.GetComponent<Animator>().SetTrigger("SimpleHand");
		}
		
	}
	
	void ToggleBlastHandAnimation(bool toggleState) {
		blastHandAnimation.SetActive(toggleState);
		if(toggleState){
			blastHandAnimation.GetComponent<Animator>().SetTrigger("SimpleHand");
		}
	}
	
	/// <summary>
	/// Returns the first Weapon whose normalized health is below full, for example 0.6. It returns
	/// null when every weapon is at 1 or none exist. A Weapon without a Health component makes this
	/// throw. With several damaged weapons, the one picked follows the order FindObjectsOfType
	/// returns.
	/// </summary>
	GameObject FindLowHealthWeapon() {
		
		Weapon[] weapons = FindObjectsOfType<Weapon>();
		
		foreach(Weapon weapon in weapons) {
			if(weapon.GetComponent<Health>().normalizedHealthFactor < 1f) {
				return weapon.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Adds a fresh ScaleWobble to the child named InnerTransform and pulses its scale between 1
	/// and 1.2 along wobbleCurve. The weapon must have that child. Each call adds another
	/// component, and only the last one is kept in wobbledGameObject.
	/// </summary>
	void WobbleWeapon(GameObject weapon) {
		
		wobbledGameObject = weapon.transform.FindChild("InnerTransform").gameObject.AddComponent<ScaleWobble>();
		wobbledGameObject.fromScale = Vector3.one;
		wobbledGameObject.toScale = Vector3.one * 1.2f;
		wobbledGameObject.curve = wobbleCurve;
		wobbledGameObject.ToggleWobbling(true);
	}
	
	/// <summary>
	/// Stops the wobble but leaves the component attached. It relies on WobbleWeapon having
	/// assigned wobbledGameObject first.
	/// </summary>
	void StopWobbleWeapon() {
		wobbledGameObject.ToggleWobbling(false);
	}
	
		
	#region Coroutine Methods
	private IEnumerator PerformFirstTutorialAction(float time) {
		
		yield return new WaitForSeconds(time);
		PerformTutorialAction();
	}
	
	/// <summary>
	/// Places the hand over weapon slot 1 and shows it. The got-it callback only arms
	/// LazerWeaponDesc; that description waits for the laser purchase.
	/// </summary>
	private IEnumerator PerformHandTutorialAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		handTutorialObject.transform.position = Singleton<UIManager>.Instance.inGameView.GetWeaponPosition(1);
		ToggleSimpleHandAnimation(true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.HandTutorial, OnHandTutorialGotIt);
	}

	/// <summary>
	/// Used by levels 2 to 5. It only positions and shows the hand, with no message, and the next
	/// step comes from a purchase.
	/// </summary>
	private IEnumerator PerformHandTutorialForWeapon(float waitTime, int weaponNo) {
		yield return new WaitForSeconds(waitTime);
		handTutorialObject.transform.position = Singleton<UIManager>.Instance.inGameView.GetWeaponPosition(weaponNo);
		ToggleSimpleHandAnimation(true);
	}

	private IEnumerator PerformWavePauseDescription(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.WavePlayButtonDesc, OnWavePlayButtonDescGotIt);
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
	}

	/// <summary>
	/// Waits 4 seconds, then pauses. The got-it callback resumes play, stops the wobble and arms
	/// FirstWaveDefeated for the next wave-defeat event.
	/// </summary>
	private IEnumerator PerformGameStatusDescription(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();
		Singleton<UIManager>.Instance.inGameView.ShowGameStasticsUI();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.GameStausDesc, OnGameStatusDescGotIt);
	}
	
	/// <summary>
	/// Shows the selection view for currentDisplayWeaon, shows the hand, then increments the
	/// counter for the next wave-defeat step.
	/// </summary>
	private IEnumerator PerformFirstWaveDefeated(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FirstWaveDefeated, OnFirstWaveDefeatedGotIt);
		Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);
		ToggleHandAnimation(true);
		currentDisplayWeaon++;
	}
	 
	/// <summary>
	/// Same pattern as PerformFirstWaveDefeated. Its callback OnNextWaveGotIt does nothing, so the
	/// step stays SecondWaveDefeated.
	/// </summary>
	private IEnumerator PerformNextWaveWave(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SecondWaveDefeated, OnNextWaveGotIt);
		Singleton<UIManager>.Instance.inGameView.ShowWeaponSelectionView(currentDisplayWeaon);
		ToggleHandAnimation(true);
		currentDisplayWeaon++;
	}
	
	/// <summary>
	/// Started with a zero wait, so it runs on the next frame. The got-it callback resumes play and
	/// moves to PowerIntro.
	/// </summary>
	private IEnumerator PerformSpeederButtonAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();
		Singleton<UIManager>.Instance.inGameView.ShowSpeederButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.SpeederDesc, OnSpeederDescGotIt);

	}
	
	/// <summary>
	/// Waits 7 seconds, then sets up the speeder button, shows the power view with its button
	/// wobbling, and pauses after the message is up.
	/// </summary>
	private IEnumerator PerformPowerupIntroAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		SetSpeedToOneAndHide();
		Singleton<UIManager>.Instance.inGameView.TogglePowerViewVisibility(true);
		Singleton<UIManager>.Instance.inGameView.ToggleWobblePowerViewButton(true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerIntro, OnPowerupIntroGotIt);
		Singleton<GameManager>.Instance.PauseGame();
	}
	
	private IEnumerator PerformPowerupAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PowerClick, OnPowerupActionGotIt);
	}
	
	/// <summary>
	/// Runs after PowerClick's got-it. It pauses, gives power index 0 a value of 1 and wobbles
	/// Twister. Activating Twister in OnPowerActivate advances to the freezer power step.
	/// </summary>
	private IEnumerator PerformTwisterAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();
		Singleton<UIManager>.Instance.inGameView.SetIndividualPower(0, 1);
		Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Twister, true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.TwisterPowerDesc, OnTwisterDescGotIt);
	}
	
	/// <summary>
	/// Waits 10 seconds, then pauses. The popup has no callback; the shield step follows when the
	/// freeze power deactivates.
	/// </summary>
	private IEnumerator PerformFreezerAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();
		
		if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
			Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
		}
		
		Singleton<UIManager>.Instance.inGameView.SetIndividualPower(1, 1);
		Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Freeze, true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.FreezerPowerDesc, null);
	}
	
	/// <summary>
	/// Same set-up as the freezer step, for power index 3 and Blast. Activating Blast advances to
	/// the blast instruction step.
	/// </summary>
	private IEnumerator PerformBlastAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<GameManager>.Instance.PauseGame();

		if(!Singleton<UIManager>.Instance.inGameView.IsPowerupView) {
			Singleton<UIManager>.Instance.inGameView.OnClickPowerOpener();
		}
		
		Singleton<UIManager>.Instance.inGameView.SetIndividualPower(3, 1);
		Singleton<UIManager>.Instance.inGameView.TogglePowerupsWobble(Power.SpecialPowerTypes.Blast, true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerDesc, null);
	}
	
	/// <summary>
	/// The blast hand stays visible until OnBlastPowerInstGotIt, which also resumes the game paused
	/// here.
	/// </summary>
	private IEnumerator PerformBlastInstructionAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		ToggleBlastHandAnimation(true);

		Singleton<GameManager>.Instance.PauseGame();
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.BlastPowerInstructionMessage, OnBlastPowerInstGotIt);
	}

	/// <summary>
	/// Last step of the level 1 chain. Its got-it resumes play, hides the animation and finishes
	/// tutorial 1.
	/// </summary>
	private IEnumerator PerformPinchZoomAction(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		Singleton<GameManager>.Instance.PauseGame();
		pinchZoomAnimation.SetActive(true);
		Singleton<UIManager>.Instance.popUpView.ShowTutorialMessage(TutorialAction.PinchZoomMessage, OnPinchZoomGotIt);	
	}
	#endregion
	
	#region Event Handlers
	/// <summary>
	/// Stops the spot wobble and runs the hand step at once.
	/// </summary>
	void OnWeaponSpotGotIt() {
		
		ToggleWeaponSpot(false);
		currentTutorialAction = TutorialAction.HandTutorial;
		PerformTutorialAction();
	}
	
	/// <summary>
	/// Arms LazerWeaponDesc without running it; OnWeaponTransist runs it on the first laser
	/// purchase. From here on, ToggleHandAnimation resets the hand animator.
	/// </summary>
	void OnHandTutorialGotIt() {
		// Now show the weapon desc.
		currentTutorialAction = TutorialAction.LazerWeaponDesc;
		isFirstHandAnimationPlayed = true;
	}
	
	/// <summary>
	/// Shows the game pause button with the wave pause button wobbling, then runs the wave play
	/// description at once.
	/// </summary>
	void OnLazerWeaponDescGotIt() {
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		Singleton<UIManager>.Instance.inGameView.ShowGamePauseButton();
		isWavePauseButtonWobbeling = true;
		currentTutorialAction = TutorialAction.WavePlayButtonDesc;
		PerformTutorialAction();
	}
	
	/// <summary>
	/// Shows the wave pause button wobbling and ends tutorial 4. The flame, missile and tank
	/// callbacks below do the same with 2, 3 and 5.
	/// </summary>
	void OnFreezerWeaponDescGotIt() {
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		// This tutorial action class no needed any more.
		Singleton<GameManager>.Instance.FinishInGameTutorial(4);
	}
	
	
	void OnTankerWeaponDescGotIt() {
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		// This tutorial action class no needed any more.
		Singleton<GameManager>.Instance.FinishInGameTutorial(5);
	}
	
	/// <summary>
	/// Arms SecondWaveDefeated without running it, so it runs at the next wave defeat. This
	/// callback finishes no tutorial.
	/// </summary>
	void OnWaveWeaponDescGotIt() {
		
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		currentTutorialAction = TutorialAction.SecondWaveDefeated;
		
	}
	
	void OnMissileWeaponDescGotIt() {
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		// This tutorial action class no needed any more.
		Singleton<GameManager>.Instance.FinishInGameTutorial(3);
	}
	
	void OnFlameWeaponDescGotIt() {
		// Show pause button.
		Singleton<UIManager>.Instance.inGameView.ShowWavePauseButton();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(true);
		// This tutorial action class no needed any more.
		Singleton<GameManager>.Instance.FinishInGameTutorial(2);
	}
	
	/// <summary>
	/// Skips straight to the pinch zoom step.
	/// </summary>
	void OnWavePlayButtonDescGotIt() {
		
		currentTutorialAction = TutorialAction.PinchZoomMessage;
		PerformTutorialAction();
	}
	
	/// <summary>
	/// Undoes the pause and wobble from PerformGameStatusDescription and arms the step for the next
	/// wave-defeat event.
	/// </summary>
	void OnGameStatusDescGotIt() {
		Singleton<GameManager>.Instance.ResumeGame();
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleGameStatus(false);
		currentTutorialAction = TutorialAction.FirstWaveDefeated;
	}
	
	/// <summary>
	/// Arms FreezerWeaponDesc, which runs at the next PerformTutorialAction, such as the one in
	/// OnWaveDefeted.
	/// </summary>
	void OnFirstWaveDefeatedGotIt() {
		currentTutorialAction = TutorialAction.FreezerWeaponDesc;
	}
	
	void OnNextWaveGotIt() {
	}
	
	/// <summary>
	/// Undoes the pause from PerformSpeederButtonAction, then starts the 7-second powerup intro.
	/// </summary>
	void OnSpeederDescGotIt() {
		
		Singleton<GameManager>.Instance.ResumeGame();
		currentTutorialAction = TutorialAction.PowerIntro;
		PerformTutorialAction();
		
	}
	
	/// <summary>
	/// Re-enables weapon touch so the damaged weapon can be tapped. OnRealWeaponTouch then stops
	/// the wobble, and its repair or sale in OnWeaponTransist resumes play.
	/// </summary>
	void OnDamageWeaponGotIt() {
		
		Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;
		GameObject lowHealth = FindLowHealthWeapon();
		
		if(lowHealth != null) {
			WobbleWeapon(lowHealth);
		}
	}

	/// <summary>
	/// Only arms the flag; the chain resumes when OnPowerViewActive is next called.
	/// </summary>
	void OnPowerupIntroGotIt() {
		needToTakeFirstPowerupAction = true;
	}
	
	/// <summary>
	/// Moves on to the twister step, which waits 0.5 seconds and pauses again.
	/// </summary>
	void OnPowerupActionGotIt() {
		currentTutorialAction = TutorialAction.TwisterPowerDesc;
		PerformTutorialAction();
	}
	
	void OnTwisterDescGotIt() {
		// Do nothing because in OnPowerActivate we show next tutorial action.
	}
	
	/// <summary>
	/// Moves on to the blast step, which runs after 5 seconds.
	/// </summary>
	void OnShieldDescGotIt() {
		currentTutorialAction = TutorialAction.BlastPowerDesc;
		PerformTutorialAction();
	}
	
	/// <summary>
	/// Undoes the pause and the blast hand from PerformBlastInstructionAction; no further step is
	/// armed.
	/// </summary>
	void OnBlastPowerInstGotIt() {
		Singleton<GameManager>.Instance.ResumeGame();
		ToggleBlastHandAnimation(false);
	}
	
	/// <summary>
	/// Hides the speeder button, raises a game speed change, and resets the button's display to 1X.
	/// </summary>
	void SetSpeedToOneAndHide() {
		Singleton<UIManager>.Instance.inGameView.HideSpeederButton();
		GameEvents.RaiseOnGameSpeedChange(GameSpeed.EightX);
		Singleton<UIManager>.Instance.inGameView.SetSpeederButtonTo1X();
	}
	
	void OnPinchZoomGotIt() {
		Singleton<GameManager>.Instance.ResumeGame();
		pinchZoomAnimation.SetActive(false);
		Singleton<GameManager>.Instance.FinishInGameTutorial(1);
	}
	#endregion
	
	#region Event Handlers
	
	/// <summary>
	/// At most one purchase branch runs per call, and each weapon type runs its branch once because
	/// of its flag. Each branch hides the hand, since the purchase ends the pointing step. The
	/// repair and sell check runs independently of those branches.
	/// </summary>
	void OnWeaponTransist(Transaction transactionStatus, float transactionAmount, Weapon weapon) {
		
		// cannot raise twice and the weapon is comming for the first time.
		if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.LaserWeapon) && !isLazerWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.LazerWeaponDesc;
			PerformTutorialAction();
			isLazerWeaponIsPlaced = true;
			ToggleHandAnimation(false);
				
		} else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FreezerWeapon) && !isFreezerWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.FreezerWeaponDesc;
			PerformTutorialAction();
			isFreezerWeaponIsPlaced = true;
			ToggleHandAnimation(false);
			
		} else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.FlameWeapon) && !isFlameWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.FlameWeaponDesc;
			PerformTutorialAction();
			isFlameWeaponIsPlaced = true;
			ToggleHandAnimation(false);
			
		} else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.MissileGunWeapon) && !isMissileWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.MissileWeaponDesc;
			PerformTutorialAction();
			isMissileWeaponIsPlaced = true;
			ToggleHandAnimation(false);
			
		} else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.WaveWeapon) && !isWaveWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.WaveWeaponDesc;
			PerformTutorialAction();
			isWaveWeaponIsPlaced = true;
			ToggleHandAnimation(false);
			
		} else if(transactionStatus.Equals(Transaction.Buy) && weapon.weaponType.Equals(WeaponType.TankWeapon) && !isTankWeaponIsPlaced) {
			
			currentTutorialAction = TutorialAction.TankerWeaponDesc;
			PerformTutorialAction();
			isTankWeaponIsPlaced = true;
			ToggleHandAnimation(false);
		}
		
		// A repair or a sell is taken as the answer to the damage step. The game paused in
		// OnHealthDamage is resumed only the first time.
		if(transactionStatus.Equals(Transaction.Repair) || transactionStatus.Equals(Transaction.Sell)) {
			if(!isRepairPerformed) {
				isRepairPerformed = true;
				Singleton<GameManager>.Instance.ResumeGame();
			}
		}
	}
	
	/// <summary>
	/// A wave starting or stopping clears the wave pause button wobble set by the description
	/// callbacks.
	/// </summary>
	void OnWaveStateChange(bool isStart) {
		Singleton<UIManager>.Instance.inGameView.ToggleWobbleWavePauseButton(false);
	}

	/// <summary>
	/// Handles waves 1 to 5 and ignores other values. Each hides the wave pause button and, when
	/// the wave toggle reads off, presses it virtually. Waves 1 and 2 run whatever step is armed;
	/// waves 3 to 5 force SecondWaveDefeated first.
	/// </summary>
	void OnWaveDefeted(int defetedWave) {
		
		if(defetedWave == 1) {
			Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
			if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
				// Wave play button is disable.
				Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
			}
			
			PerformTutorialAction();

		} else if(defetedWave == 2) {
			
			Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
			if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
				// Wave play button is disable.
				Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
			}
			
			PerformTutorialAction();

		} else if(defetedWave == 3) {
			
			Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
			if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
				// Wave play button is disable.
				Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
			}
			
			currentTutorialAction = TutorialAction.SecondWaveDefeated;
			PerformTutorialAction();

		} else if(defetedWave == 4) {
			
			Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
			if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
				// Wave play button is disable.
				Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
			}
			
			currentTutorialAction = TutorialAction.SecondWaveDefeated;
			PerformTutorialAction();

		} else if(defetedWave == 5) {
			
			Singleton<UIManager>.Instance.inGameView.HideWavePauseButton();
			if(!Singleton<UIManager>.Instance.inGameView.GetWaveToggleState()) {
				// Wave play button is disable.
				Singleton<UIManager>.Instance.inGameView.VirtuallyPressWaveToggleButton();
			}
			
			currentTutorialAction = TutorialAction.SecondWaveDefeated;
			PerformTutorialAction();

		}
	}
	
	/// <summary>
	/// Pauses before the message. The chain then runs through OnDamageWeaponGotIt,
	/// OnRealWeaponTouch and the repair or sell branch of OnWeaponTransist, which resumes play.
	/// </summary>
	void OnHealthDamage(GameActor whichActor, Transform trans) {
		
		if(!isDamageMessageShow && whichActor.Equals(GameActor.Weapon) && Singleton<DataManager>.Instance.smallTutorial) {
			// This means this is the first and only damage in tutorial!
			isDamageMessageShow = true;
			Singleton<GameManager>.Instance.PauseGame();
			currentTutorialAction = TutorialAction.DamageWeapon;
			PerformTutorialAction();
		}
	}
	
	void OnGameOver(bool isWon) {
		
		Singleton<UIManager>.Instance.popUpView.ShowMessage("Awesome !!! \n Now you ready to defend alien attack", OnOk);
		
		// Untoggle the wobbling of speeder button if tutorial is not finished
		// The speeder button is assumed to carry a ScaleWobble. The wobble is cleared only when it
		// is running.
		ScaleWobble speedWobble = Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>();
		if(speedWobble.isWobble) {
			Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
		} 
	}

	/// <summary>
	/// A touch stops the damaged weapon's wobble only while weapon touch is enabled, which
	/// OnDamageWeaponGotIt sets.
	/// </summary>
	void OnRealWeaponTouch(bool isTouch, Transform weapon) {
		
		if(Singleton<GameManager>.Instance.isWeaponTouchEnabled && isTouch) {
			StopWobbleWeapon();
		}
	}
	
	/// <summary>
	/// Any speed change stops the speeder button wobble set in PerformSpeederButtonAction. The
	/// button must carry a ScaleWobble.
	/// </summary>
	void OnGameSpeedChange(GameSpeed gameSpeed) {
		
		// Untoggle the wobbling of speeder button
		ScaleWobble speedWobble = Singleton<UIManager>.Instance.inGameView.gameSpeederButton.GetComponent<ScaleWobble>();
		if(speedWobble.isWobble) {
			Singleton<UIManager>.Instance.inGameView.ToggleWobbleSpeedButton(false);
		} 
	}
	
	/// <summary>
	/// isActive is not checked, so the first call after the intro got-it advances whether the view
	/// opens or closes. Clearing the flag keeps it to one call.
	/// </summary>
	void OnPowerViewActive(bool isActive) {
		// Need to take first powerup action.
		if(needToTakeFirstPowerupAction) {
			currentTutorialAction = TutorialAction.PowerClick;
			needToTakeFirstPowerupAction = false;
			PerformTutorialAction();
		}
	}
	
	/// <summary>
	/// Always resumes first. Each tutorial power stops its wobble and sets its power index back to
	/// 0. Only Twister and Blast advance the chain; Freeze advances later, on deactivation.
	/// </summary>
	void OnPowerActivate(Power.SpecialPowerTypes powerType) {
		Singleton<GameManager>.Instance.ResumeGame();

		switch (powerType) {
		case Power.SpecialPowerTypes.Money:
			// Money powerup is not available in TUtorial version.
			break;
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
		
		default:
			break;
		}
	}
	
	/// <summary>
	/// Only the end of Freeze advances the chain, to the shield step.
	/// </summary>
	void OnPowerDeactivate(Power.SpecialPowerTypes powerType) {
		
		switch (powerType) {
		case Power.SpecialPowerTypes.Money:
			// Money powerup is not available in TUtorial version.
			break;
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
		
		default:
			break;
		}
	}
	
	#endregion

	#region Game finish.

	/// <summary>
	/// Callback of the game-over message in OnGameOver. It leaves tutorial mode before returning
	/// home.
	/// </summary>
	void OnOk() 
	{
		// Restore the time scale
		Time.timeScale = 1;

		// Stop tutoring
		Singleton<GameManager>.Instance.isTutorial = false;
		Singleton<GameManager>.Instance.isSmallTutorial = false;
		
		Singleton<GameManager>.Instance.isWeaponTouchEnabled = true;

		// After Ok, back to main menu.
		Singleton<UIManager>.Instance.OnHomeFromTutorial();
	}

	#endregion
}
