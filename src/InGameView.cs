using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * This class controls all UI events in the game. Like pausing the game, opening pause menu, controlling gameplay fixtures.
 */
public class InGameView : BaseView
{
	//**** INPECTOR OBJECT REFERENCE*******//
	public GameObject inGameControlViewObject;	  // Reference for gameobject which has all ingame UI
	public GameObject weaponView;				  // Reference for gameobject which has itens to  control  weapon
	public GameObject weaponPlaceConfirmationView; // Reference for gameobject which has itens to control weapon placing 
	public Transform weaponSelectionView;		  // Reference for gameobject which has itens to control weapon selection
	public Transform weaponRoundSelectionView;	 // Reference for round weapon selection view
	public GameObject weaponSelectionRoundObj;	 // Reference for round weapon selection object
	public GameObject weaponSelectionHorizontalObj;  // Reference for horizontal weapon selection object
	public Transform gameStatusView;			  // Reference for gameobject which has itens show game status (phellth and gold)
	public Transform wavePauseButton;			  // Reference for ingame button, to pause / start wave any time
	public Transform gameSpeederButton;			  // Refernce for ingame button, to fastforward game to 1x, 2x, 4x, 8x
	public Transform gamePauseButton;			  // Reference for ingame button, to pause whole game and bring up pause menu
	public tk2dTextMesh weaponRepairText;		  // Reference for repair text from weapon controller
	public tk2dTextMesh weaponSellText;			  // Reference for weapon text from weapon controller
	public AnimationHelper genericView;			  // Reference for gameobject which has pause / win / lose screens
	public GameObject pauseViewObject;			  // Reference for pause screen
	public GameObject winViewObject;			  // Reference for win screen
	public GameObject loseViewObject;			  // Reference for lose screen
	public tk2dUIToggleButton waveToggleButton;	  // Reference for wave pause / start toggle button 
	public SpriteRenderer blackSprite;			  // Reference for black sprite
	//*****WEAPONS VIEW ASSIGNABLES */
	public UIWeapon laserWeapon;				  // Reference for weapon menu class for laser weapon
	public UIWeapon freezeWeapon;				 // Reference for weapon menu class for freeze weapon
	public UIWeapon missileWeapon;				// Reference for weapon menu class for missile weapon
	public UIWeapon tankWeapon;					// Reference for weapon menu class fro tank weapon
	public UIWeapon waveWeapon;					// Reference for weapon menu class for wave weapon
	public UIWeapon flameWeapon;				// Reference for weapon menu class for flame weapon
	public tk2dUIItem[] weaponsUIItemReferences; // Reference for all weapon tiems array
	public tk2dUIItem[] weaponsUIItemRefForTouch; // Reference for all weapon tiems array
	public SpriteRenderer[] weaponsSprites;	  // Reference for weapons sprite array
	public GameObject[] weaponsLockSprites;		  // Reference for weapons lock sprites
	public GameObject waveWeaponLockSprite;		  // Reference for wave weapon lock sprite
	//********GAME CONTROL*******///
	public tk2dUIItem[] gameSpeederObjects;		// Reference for game speeder object array with speeds like 1x, 2x, 4x, 8x
	//************GAME STATUS*********//
	public tk2dTextMesh healthText;				// Reference for health text (phellth or castle side)
	public tk2dTextMesh totalMoneyText;			  // Reference for total gold text
	public tk2dTextMesh currentWaveText;		  // Reference for current wave text
	public tk2dTextMesh totalWaveText;			  // Reference for total wave text to complete a level
	public tk2dTextMesh waveDefetedText;		  // Reference for wave defeted message
	public tk2dTextMesh newWaveText;			  // Reference for new wave started message
	public SpriteRenderer levelImageReference;	  // Reference for level sprite image to show map preview
	public Sprite[] levelsSprite;				  // Reference for level sprites
	public Curve viewAnimationCurve;			  // Refernce for animation curve to show pause/win/lose views
	public SpriteRenderer[] stars;				  // Reference for stars to show level rating
	public ParticleSystem[] starParticleSystem;   // Reference for star particle systems
	public Curve starAnimationCurve;			  // Reference for animation curve to show stars
	///**************SELL / REPAIR TRANSFORM DUE TO EDGE CASES ********///
	public Transform repairButton;				  // Transform reference for repair button
	public Transform sellButton;				  // Transform reference for sell button
	//**************SPECIAL POWERS*****//
	public AnimationHelper specialPowerView;	  // Reference for special powers viwew, which shows  all available special powers
	public AnimationHelper inGamePurchasePowerView; // Reference for in game power making purchase
	public SpecialPowerButton[] specialPowerButtons; // Reference for special power buttons
	public ScaleWobble[] specialPowerScaleWobbleButtons; // Reference fot wobble attached to special power button
	public AnimationHelper timerView;			  // Animation helper for timer view which shows time remaining for freze / blast power
	public tk2dTextMesh timerText;				  // Text reference for timer view
	//***************TEST BUTTONS TOOLS******//
	public GameObject testButtons;				  // Reference for test buttons which helps us quickly complete a level
	//*******RATING TO SHOW A MONEY POPUP********//
	public GameObject moneyPlus;				  // Reference for money popup gameobject
	public ScaleWobble facebookWobble;			  // Referece for facebook button when game won
	public tk2dTextMesh healthAnimationText;	  // Reference for text which animates health after a level won
	public tk2dTextMesh totalStars;				  // Reference for stars earned will be reflected to view
	public ScaleWobble powerViewButton;			  // Reference for the power wobble
	//****************ASSIGNABLES OVER ***************************///
	private UIWeapon[] uiWeapons;				  // Reference for list of weapons to show them to UI
	private UIWeapon[] uiWeaponsForTouch;		  // Reference for list of weapons to select them from touch
	private bool isPowerViewOpen;				  // Is powerup views is open
	private bool isTouchWeaponView;				  // Is weapon selection view showing up
	private int weaponConfirmationHideTouchCount; // Reference for weapon confirmation view times the user touches the screen to take it off
	/**********PROPERTIES FOR INGAME VIEW ************/
	//Checks if power view is open
	public bool IsPowerupView{
		get { return specialPowerView.isOpen; }
	}
	//Checks if weapon place confirmation view is open
	public bool IsConfirmationView{
		get { return weaponPlaceConfirmationView.activeSelf; }
	}

	/******BUILT IN METHODS FOR GAME LOOP CYCLE START*********/
	public override void Awake()
	{
		base.Awake();		// Call parent virtual method
	}

	public override void Start()
	{
		base.Start();	// Calling parent class virtual method
	}

	/**
	 * Add game event listeners for gameView in enabling time
	 */
	void OnEnable()
	{
		//adding game event listener
		GameEvents.onUIWeaponSelected += OnUIWeaponSelected;
	}

	/**
	 * Remove game event listeners for gameView in disabling time
	 */
	void OnDisable()
	{
		//removing game event listener
		GameEvents.onUIWeaponSelected -= OnUIWeaponSelected;
	}

	/**
	 * Remove the power deactivate listener that InitializeInGameView added
	 */
	void OnDestroy()
	{
		GameEvents.onPowerDeactivate -= OnPowerDeactivate;
	}

	//Update will have your game loop cycle
	public override void Update()
	{
		base.Update(); // Call parent update method

		if(Input.GetKey(KeyCode.Q))
		{
			uiWeaponsForTouch[0].DisableWeapon();
			uiWeaponsForTouch[1].DisableWeapon();

		}

		//when touch released we need to check whether user clicked inside weapon menu view
		//if controll is inside view we will destroy menu view or not we will destroy it
		if(Utility.GetTouchUpState() && isTouchWeaponView)
		{
			HideTouchWeaponView();
		}

		/********WEAPON VIEW CONFIRMATION VIEW ******************/
		if(Utility.GetTouchUpState() && IsConfirmationView && weaponConfirmationHideTouchCount > 0)
		{
			weaponConfirmationHideTouchCount = 0;
			//if we touch outside of the control bounds then the weapon placed will  be destroyed
			if(IsConfirmationView)
			{
				HideWeaponConfirmationView();
				Singleton<GameManager>.Instance.DestroyUnplacedWeapon();
			}
		}
		else if(Utility.GetTouchUpState() && IsConfirmationView)
		{
			//only if control is outside the view we register counts
			weaponConfirmationHideTouchCount++; 
		}
	}

	/**
	 * Set stars in view
	 * This will set the total stars text
	 */
	public void SetStars(int stars)
	{
		//Setting total star on to text
		totalStars.text = stars.ToString();
	}

	/******BUILT IN METHODS FOR GAME LOOP CYCLE FINISH*******/

	//=============YOUR CUSTOM METHODS START HERE========//

	/********************ENVIROMENT CONTROL PART START******************/
	/**
	 * Initially required fields for in game view have initialized from here
	 */
	public void InitializeInGameView()
	{
		//Add Event Handler
		for(int i = 0; i < gameSpeederObjects.Length; i ++)
		{
			// Handlers are added with +=, so each call subscribes again. This method is meant to
			// run once per view.
			gameSpeederObjects[i].OnClickUIItem += OnClickSpeederButton;
		}

		//Assign ui weapons have target method to action and animate.
		uiWeapons = new UIWeapon[weaponsUIItemReferences.Length];

		//New uiweapons for touch
		uiWeaponsForTouch = new UIWeapon[weaponsUIItemRefForTouch.Length];

		//Assign every available weapons attached on UIData script
		for(int w = 0; w < weaponsUIItemReferences.Length; w ++)
		{
			uiWeapons[w] = weaponsUIItemReferences[w].GetComponent<UIWeapon>();
		}

		//Assign every available weapons attached on UIData script into thw new weapons for touch methods
		for(int w = 0; w < weaponsUIItemRefForTouch.Length; w ++)
		{
			uiWeaponsForTouch[w] = weaponsUIItemRefForTouch[w].GetComponent<UIWeapon>();
		}

		//Assign event handler for power buttons
		for(int p = 0; p < specialPowerButtons.Length; p ++)
		{
			specialPowerButtons[p].uiItem.OnClickUIItem += OnClickPower;
		}

		//Adding game event listener for power deactivte event
		GameEvents.onPowerDeactivate += OnPowerDeactivate;
		//Initally hide test tools
		testButtons.SetActive(false);




	}

	/**
	 * Some fixtures cannot be initialized before data manager load data. 
	 * In order to properly placed those fixtures after loaded we need this
	 */
	public void SetInGameViewFixtures()
	{
		//Setting correct tanker prices
		SetTankerPrice();
	}

	/********************ENVIROMENT CONTROL PART  END******************/

	/********************INGAME UI HELPER METHODS START******************/
	/**
	 * Show view if not showen
	 * This will show view again if hidden by either parent or using gameobject activation method
	 */
	public override void ShowView(float delayTime = 0)
	{
		//Show all inner view if not shown or intended position is respected
		ShowAllInnerViewIfNot();

		//Show this view by setting parent gameobject active
		//Before this we need to check all inner views are open and in place 
		//If all sliders are shown in place we can directly do this
		gameObject.SetActive(true);
	}

	/**
	 * Hide view if shown
	 */
	public override void HideView(float delayTime = 0)
	{
		//We dont need to hide this view itself or need to slide it to outside
		//This will make this entire ingame invisible
		gameObject.SetActive(false);
	}

	/**
	 * Sets wave toggle button as toggled on 
	 * If toggled on then wave is  running and player can pause it
	 */
	public void SetWaveToggleButtonState(bool isOn)
	{
		waveToggleButton.IsOn = isOn;
	}

	/**
	 * Sets wave toggle button visibility for edit mode or  play mode
	 * Edit mode this should be invisible, play mode it should be visible
	 */
	public void SetVisibilityOfWaveToggleButton(bool isVisible)
	{
		waveToggleButton.gameObject.SetActive(isVisible);
	}


	/********************INGAME UI HELPER METHODS END******************/

	//-------GAME CONTROL UI-------//

	/**
	 * Will set game controller button, spedder momentum to 1x speed
	 */
	public void SetSpeederButtonTo1X()
	{
		//Initially all fields will be closed. We open the 1x field alone
		//This here will check wheteher my object is active and set 1x object to active again
		if(!gameSpeederObjects[0].gameObject.activeSelf)
		{
			gameSpeederObjects[0].gameObject.SetActive(true);
			gameSpeederObjects[1].gameObject.SetActive(false);
			gameSpeederObjects[2].gameObject.SetActive(false);
			gameSpeederObjects[3].gameObject.SetActive(false);
		}
	}

	//---------GAME STATUS-------//
	/**
	- This will set Health text in infame view UI.
	 */
	public void SetHealth(int health)
	{
		healthText.text = health.ToString();
	}

	/**
	- This will set total money caculated while playing game
	 */
	public void SetMoney(float money)
	{
		//Shrink the text a little for bigger amounts
		if(money < 1000f)
		{
			totalMoneyText.scale = Vector3.one * 0.9f;
		}
		else
		{
			totalMoneyText.scale = Vector3.one * 0.8f;
		}
		totalMoneyText.text = money.ToString();
	}

	/**
	- This will set total over all waves for a level to complete
	 */
	public void SetTotalWave(int totalWave)
	{
		totalWaveText.text = totalWave.ToString();
	}

	public void SetCurrentWave (int currentWave)
	{
		currentWaveText.text = currentWave.ToString();
	}

	/**
	-Show wave defeted text if last wave is defeted by player
	 */
	public void ShowWaveDefetedStatus(string message)
	{
		waveDefetedText.text = message;
		StartCoroutine(AnimateWaveDefeted(0.8f, 2));

	}

	/**
	 * Temparorily show new wave started message on view
	 */
	public void ShowNewWaveStart(int waveNo)
	{
		newWaveText.text = waveNo.ToString();
		StartCoroutine(AnimateWaveText(0.5f, 0.8f));
	}

	/**
	 * Set level image sprite in game view
	 */
	public void SetLevelSprite(int levelNo)
	{
		// levelNo is 1-based, so level 1 uses levelsSprite[0].
		levelImageReference.sprite = levelsSprite[levelNo - 1];
	}


	/******************PAUSE / WIN/ LOSE GENERAL VIEW**************/

	/**
	 * Temparorily kills game inGameview
	 * Active underlying game controllers to make the illusion that game is paused
	 */
	public void ShowPauseView()
	{
		//Kill inGameControlView
		inGameControlViewObject.SetActive(false);
		// Only one of the pause, win and lose panels is active at a time. Each Show method
		// activates its own and turns the other two off.
		if(!pauseViewObject.activeSelf) 
			pauseViewObject.SetActive(true);
		if(winViewObject.activeSelf) 
			winViewObject.SetActive(false);
		if(loseViewObject.activeSelf) 
			loseViewObject.SetActive(false);
		StartCoroutine(AnimateBlackAlpha(0.5f, true));
		genericView.Animate(true);
	}

	/**
	 * Hide paused view
	 */
	public void HidePauseView()
	{
		StartCoroutine(AnimateBlackAlpha(0.5f, false));
		genericView.Animate(false);
		// The in-game controls are re-enabled at once, while the backdrop and panel animate out.
		inGameControlViewObject.SetActive(true);
	}

	/**
	 * Show victory view
	 */
	public void ShowVictoryView(int star)
	{
		//Kill inGameControlView
		inGameControlViewObject.SetActive(false);
		if(!winViewObject.activeSelf) 
			winViewObject.SetActive(true);
		if(pauseViewObject.activeSelf) pauseViewObject.SetActive(false);
		if(loseViewObject.activeSelf) 
			loseViewObject.SetActive(false);

		//Animate stars
		for(int i = 0; i < stars.Length; i ++)
		{
			// Every star is reset to zero first, so a replayed win never shows stars left over
			// from an earlier one.
			stars[i].transform.localScale = Vector3.zero;

			//Only animate stars if active
			if(i < star)
			{
				//Calling star ainmation method
				StartCoroutine(AnimateStar(0.8f, i, 0.6f * i));

			}
		}

		//Calling animate health after animating stars
		StartCoroutine(AnimateHealth((0.6f * stars.Length) / Singleton<GameManager>.Instance.thisLevelHealth));

		//Animate background
		StartCoroutine(AnimateBlackAlpha(0.5f, true));
		genericView.Animate(true);

		//Show facebook wobble
		facebookWobble.ToggleWobbling(true);
	}

	/*
	 * Hide visctory view and show inGameView again
	 */
	public void HideVictoryView()
	{
		//Stop facebook wobble
		facebookWobble.ToggleWobbling(false);
		StartCoroutine(AnimateBlackAlpha(0.5f, false));
		genericView.Animate(false);
		inGameControlViewObject.SetActive(true);
	}

	/**
	 * Show defeat view
	 */
	public void ShowDefeatView()
	{
		//Kill inGameControlView
		inGameControlViewObject.SetActive(false);
		if(!loseViewObject.activeSelf) 
			loseViewObject.SetActive(true);
		if(pauseViewObject.activeSelf) pauseViewObject.SetActive(false);
		if(winViewObject.activeSelf) 
			winViewObject.SetActive(false);
		StartCoroutine(AnimateBlackAlpha(0.5f, true));
		genericView.Animate(true);

	}

	/**
	 * Hide defet view
	 */
	public void HideDefeatView()
	{
		StartCoroutine(AnimateBlackAlpha(0.5f, false));
		genericView.Animate(false);
		inGameControlViewObject.SetActive(true);
	}



	/**************WEAPON VIEW/ HEP PANEL**************/

	/**
	 * Shows weapon panel after instantiated
	 */
	public void ShowWeaponView(Vector3 screenPoint, float repairPrice, float sellingPrice)
	{
		//Setting repair/sell button according to screen point
		Vector3 touchUIPos = Utility.GetTouchPositionRelativeToScreenSpace(screenPoint, Camera.main);

		//Corner case: buttons too close to the screen edges are moved
		if(touchUIPos.x > 55f && touchUIPos.x < Screen.width - 55)
		{
			repairButton.localPosition = Constants.STNDARD_REPAIR_BUTTON_POSITION;
			sellButton.localPosition = Constants.STNDARD_SELL_BUTTON__POSITION;
		}
		else
		{
			repairButton.localPosition = Constants.CORNER_REPAIR_BUTTON_POSITION;
			sellButton.localPosition = Constants.CORNER_SELL_BUTTON__POSITION;
		}

		weaponView.transform.position = screenPoint;
		// Prices are rounded to whole numbers for display, so 12.5 rounds to 12 (banker's
		// rounding) and 12.6 shows as 13.
		weaponRepairText.text = Mathf.RoundToInt(repairPrice) + "$";
		weaponSellText.text = Mathf.RoundToInt(sellingPrice) + "$";
		weaponView.SetActive(true);
	}

	/**
	 * HIde weapon panel.
	 */
	public void HideWeaponView()
	{
		weaponView.SetActive(false);
		weaponRepairText.text = "0";
		weaponSellText.text= "0";
	}

	//-------WEAPON MENU------//

	/**
	 * Updates weapon selection 
	 * This method will check whether player can buy a weapon
	 * If yes then weapons for useable display
	 * Else it will be transparent
	 */
	public void UpdateWeaponSelection()
		{
		// uiWeapons order: 0 laser, 1 freeze, 2 missile, 3 tank, 4 wave, 5 flame. A weapon is
		// enabled when the money is at least its cost; for example, money equal to the cost
		// enables it.
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.LASER_WEAPON_COST)
		{
			uiWeapons[0].EnableWeapon();
		}

		else
		{
			uiWeapons[0].DisableWeapon();
		}

		//Update freeze weapon
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.FREEZER_WEAPON_COST)
		{
			uiWeapons[1].EnableWeapon();
		}

		else
		{
			uiWeapons[1].DisableWeapon();
		}

		//Update missile weapon
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.MISSILE_WEAPON_COST)
		{
			uiWeapons[2].EnableWeapon();
		}

		else
		{
			uiWeapons[2].DisableWeapon();
		}

		//Update Tank Weapon Cost
		//Find out last upgraded tank weapon
		int tempLastTankUpgrade = Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon);

		// The tank price follows its upgrade level. Level 0 and level 1 have their own costs, and
		// any other level uses the UP2 cost.
		if(tempLastTankUpgrade == 0)
		{
			if(Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST)
			{
				uiWeapons[3].EnableWeapon();
			}
			else
			{
				uiWeapons[3].DisableWeapon();
			}
		}

		else if(tempLastTankUpgrade == 1)
		{
			if(Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST_UP1)
			{
				uiWeapons[3].EnableWeapon();
			}
			else
			{
				uiWeapons[3].DisableWeapon();
			}
		}

		else
		{
			if(Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST_UP2)
			{
				uiWeapons[3].EnableWeapon();
			}
			else
			{
				uiWeapons[3].DisableWeapon();
			}
		}

		//WAVE WEAPON
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.WAVE_WEAPON_COST)
		{
			uiWeapons[4].EnableWeapon();
		}

		else
		{
			uiWeapons[4].DisableWeapon();
		}

		//FLAME WEAPON
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.FLAME_WEAPON_COST)
		{
			uiWeapons[5].EnableWeapon();
		}

		else
		{
			uiWeapons[5].DisableWeapon();
		}
	}

	/**
	 * For each default weapons we need to show lock/Unlock option
	 * This will ensure that lock and unlock does appear
	 */
	public void UpdateWeaponsSelectionOnLevelConfig(System.Collections.Generic.Dictionary<WeaponType, bool> weaponState)
	{
		// Weapon types missing from the dictionary keep their current lock state.
		foreach(KeyValuePair<WeaponType, bool> weaponSelectionData in weaponState)
		{
			switch(weaponSelectionData.Key)
			{
				case WeaponType.LaserWeapon:
					// A true value in weaponState locks the weapon, and false unlocks it.
					if(weaponSelectionData.Value)
					{
						uiWeapons[0].SetLock();
					}
					else
					{
						uiWeapons[0].SetUnLock();
					}
					break;

				case WeaponType.FlameWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeapons[5].SetLock();
					}
					else
					{
						uiWeapons[5].SetUnLock();
					}
					break;

				case WeaponType.FreezerWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeapons[1].SetLock();
					}
					else
					{
						uiWeapons[1].SetUnLock();
					}
					break;

				case WeaponType.MissileGunWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeapons[2].SetLock();
					}

					else
					{
						uiWeapons[2].SetUnLock();
					}

					break;

				case WeaponType.TankWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeapons[3].SetLock();
					}

					else
					{
						uiWeapons[3].SetUnLock();
					}
					break;

				case WeaponType.WaveWeapon:
					// The wave weapon also locks while it has not been unlocked in saved data,
					// except in the tutorial, which always unlocks it.
					if(weaponSelectionData.Value || !Singleton<DataManager>.Instance.isWaveWeaponUnlocked)
					{
						if(Singleton<DataManager>.Instance.tutorial != true)
						{
							uiWeapons[4].SetLock();
						}
						else
						{
							uiWeapons[4].SetUnLock();
						}
					}

					else
					{
						uiWeapons[4].SetUnLock();
					}

					break;
			}
		}
	}

	//***********NEW METHODS TO UPDATE STUFF*********//
	/**
	 * Updates weapon selection 
	 * This method will check whether player can buy a weapon
	 * If yes then weapons for usable display
	 * Else it will be transparent
	 */
	public void UpdateTouchWeaponSelection()
	{
		// Touch weapons come in pairs by index: 0–1 laser, 2–3 freeze, 4–5 missile, 6–7 tank, 8–9
		// wave, 10–11 flame. Both entries of a pair are always switched together.
		if(Singleton<DataManager>.Instance.totalMoney >= Constants.LASER_WEAPON_COST)
		{
			//OneWayWeapon
			uiWeaponsForTouch[0].EnableWeapon();
			uiWeaponsForTouch[1].EnableWeapon();
		}
		else
		{
			uiWeaponsForTouch[0].DisableWeapon();
			uiWeaponsForTouch[1].DisableWeapon();
		}

		//Update freeze weapon
		//FORWARD//BACKWARD
		if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.FREEZER_WEAPON_COST)
		{
			uiWeaponsForTouch[2].EnableWeapon();
			uiWeaponsForTouch[3].EnableWeapon();
		}

		else
		{
			uiWeaponsForTouch[2].DisableWeapon();
			uiWeaponsForTouch[3].DisableWeapon();
		}

		//Update missile weapon
		//BACK / FORWARD
		if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.MISSILE_WEAPON_COST)
		{
			uiWeaponsForTouch[4].EnableWeapon();
			uiWeaponsForTouch[5].EnableWeapon();
		}

		else
		{
			uiWeaponsForTouch[4].DisableWeapon();
			uiWeaponsForTouch[5].DisableWeapon();
		}

		//Update Tank Weapon Cost
		//Find out last upgraded tank weapon
		int tempLastTankUpgrade = Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon);


		//BACK/FORWARD
		if(tempLastTankUpgrade == 0)
		{
			if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST)
			{
				uiWeaponsForTouch[6].EnableWeapon();
				uiWeaponsForTouch[7].EnableWeapon();
			}
			else
			{
				uiWeaponsForTouch[6].DisableWeapon();
				uiWeaponsForTouch[7].DisableWeapon();
			}
		}

		else if(tempLastTankUpgrade == 1)
		{
			if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST_UP1)
			{
				uiWeaponsForTouch[6].EnableWeapon();
				uiWeaponsForTouch[7].EnableWeapon();
			}
			else
			{
				uiWeaponsForTouch[6].DisableWeapon();
				uiWeaponsForTouch[7].DisableWeapon();
			}
		}

		else
		{
			if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.TANK_WEAPON_COST_UP2)
			{
				uiWeaponsForTouch[6].EnableWeapon();
				uiWeaponsForTouch[7].EnableWeapon();
			}
			else
			{
				uiWeaponsForTouch[6].DisableWeapon();
				uiWeaponsForTouch[7].DisableWeapon();
			}
		}

		//WAVE WEAPON
		//Back/FORWARD
		if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.WAVE_WEAPON_COST)
		{
			uiWeaponsForTouch[8].EnableWeapon();
			uiWeaponsForTouch[9].EnableWeapon();
		}

		else
		{
			uiWeaponsForTouch[8].DisableWeapon();
			uiWeaponsForTouch[9].DisableWeapon();
		}

		//FLAME WEAPON
		//Back/Forward
		if(Singleton<GameManager>.Instance.isSmallTutorial != true && Singleton<DataManager>.Instance.totalMoney >= Constants.FLAME_WEAPON_COST)
		{
			uiWeaponsForTouch[10].EnableWeapon();
			uiWeaponsForTouch[11].EnableWeapon();
		}

		else
		{
			uiWeaponsForTouch[10].DisableWeapon();
			uiWeaponsForTouch[11].DisableWeapon();
		}
	}

	


	/**
	 * For each default weapons we need to show lock/Unlock option
	 * This will ensure that lock and unlock does appear
	 */
	public void UpdateTouchWeaponsSelectionOnLevelConfig(System.Collections.Generic.Dictionary<WeaponType, bool> weaponState)
	{
		foreach(KeyValuePair<WeaponType, bool> weaponSelectionData in weaponState)
		{
			switch(weaponSelectionData.Key)
			{
				case WeaponType.LaserWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeaponsForTouch[0].SetLock();
						uiWeaponsForTouch[1].SetLock();
					}
					else
					{
						uiWeaponsForTouch[0].SetUnLock();
						uiWeaponsForTouch[1].SetUnLock();
					}
					break;

				case WeaponType.FlameWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeaponsForTouch[10].SetLock();
						uiWeaponsForTouch[11].SetLock();
					}
					else
					{
						uiWeaponsForTouch[10].SetUnLock();
						uiWeaponsForTouch[11].SetUnLock();
					}
					break;

				case WeaponType.FreezerWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeaponsForTouch[2].SetLock();
						uiWeaponsForTouch[3].SetLock();
					}
					else
					{
						uiWeaponsForTouch[2].SetUnLock();
						uiWeaponsForTouch[3].SetUnLock();
					}
					break;

				case WeaponType.MissileGunWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeaponsForTouch[4].SetLock();
						uiWeaponsForTouch[5].SetLock();
					}

					else
					{
						uiWeaponsForTouch[4].SetUnLock();
						uiWeaponsForTouch[5].SetUnLock();
					}

					break;

				case WeaponType.TankWeapon:
					if(weaponSelectionData.Value)
					{
						uiWeaponsForTouch[6].SetLock();
						uiWeaponsForTouch[7].SetLock();
					}

					else
					{
						uiWeaponsForTouch[6].SetUnLock();
						uiWeaponsForTouch[7].SetUnLock();
					}
					break;

				case WeaponType.WaveWeapon:
					if(weaponSelectionData.Value || !Singleton<DataManager>.Instance.isWaveWeaponUnlocked)
					{
						if(Singleton<DataManager>.Instance.tutorial != true)
						{
							uiWeaponsForTouch[8].SetLock();
							uiWeaponsForTouch[9].SetLock();
						}
						else
						{
							uiWeaponsForTouch[8].SetUnLock();
							uiWeaponsForTouch[9].SetUnLock();
						}
					}

					else
					{
						uiWeaponsForTouch[8].SetUnLock();
						uiWeaponsForTouch[9].SetUnLock();
					}

					break;
			}
		}
	}

	

	/*******POWERUPS RELATED***********/

	/**
	 * This would be used to quickly open and close the powerups view :)
	 */
	public void OnClickPowerOpener()
	{
		// The in-game store is closed first, so the store and the power view are never open
		// together.
		if(Singleton<UIManager>.Instance.inGameStoreView.animationHelper.isOpen)
		{
			Singleton<UIManager>.Instance.OnInGameStore();	//Closing in game store view :)
		}

		if(isPowerViewOpen == false)
		{
			//Set fixtures before toggle
			SetPowerFixtures();
			TogglePowerView(true);
			GameEvents.RaiseOnPowerupViewActive(true);
		}
		else
		{
			TogglePowerView(false);
			GameEvents.RaiseOnPowerupViewActive(false);
		}
	}

	/************INGAME VIEW ANIMATOR METHODS*********/

	/**
	 * Shows weapon selection view 
	 * Reveal remaining weapon icons as well relatibve to total weapon icons
	 */
	public void ShowWeaponSelectionView(int weaponVisisbleCount)
	{
		//Set default values as if 6  is active(From Start Design)
		Vector3 newPos = Constants.WEAPON_UI_6_POS;
		Transform animateTransform = weaponsUIItemReferences[0].transform;	//doing this so that unity doesnt shows null cxception

		// The item that grows in for each visible count follows reveal order 0, 1, 5, 2, 4, 3, not
		// array order. GetWeaponPosition must keep the same mapping.
		switch(weaponVisisbleCount)
		{
			case 1:
				newPos = Constants.WEAPON_UI_1_POS;
				animateTransform = weaponsUIItemReferences[0].transform;
				break;

			case 2:
				newPos = Constants.WEAPON_UI_2_POS;
				animateTransform = weaponsUIItemReferences[1].transform;
				break;

			case 3:
				newPos = Constants.WEAPON_UI_3_POS;
				animateTransform = weaponsUIItemReferences[5].transform;
				break;

			case 4:
				newPos = Constants.WEAPON_UI_4_POS;
				animateTransform = weaponsUIItemReferences[2].transform;
				break;

			case 5:
				newPos = Constants.WEAPON_UI_5_POS;
				animateTransform = weaponsUIItemReferences[4].transform;
				break; 

			case 6:
				newPos = Constants.WEAPON_UI_6_POS;
				animateTransform = weaponsUIItemReferences[3].transform;
				break;

			// Counts outside 1–6 keep the six-weapon position and regrow item 0.
			default:
				//Default value we set initially in the code
				break;
		}

		StartCoroutine(AnimateWeaponSelectionView(0.5f, animateTransform, newPos));

	}

	public Vector3 GetWeaponPosition(int weaponVisisbleCount)
	{
		Vector3 returnPos = Vector3.zero;

		switch(weaponVisisbleCount)
		{
			case 1:
				
				returnPos = weaponsUIItemReferences[0].transform.position;
				break;

			case 2:
				
				returnPos = weaponsUIItemReferences[1].transform.position;
				break;

			case 3:

				returnPos = weaponsUIItemReferences[5].transform.position;
				break;

			case 4:

				returnPos = weaponsUIItemReferences[2].transform.position;
				break;

			case 5:

				returnPos = weaponsUIItemReferences[4].transform.position;
				break; 

			case 6:

				returnPos = weaponsUIItemReferences[3].transform.position;
				break;

			// Counts outside 1–6 return Vector3.zero.
			default:
				//Default value we set initially in the code
				break;
		}

		return returnPos;
	}

	/**
	 * This will hide weapon selection view
	 * But hiding only parent parameter will not suffice
	 * We need to access detach each weapons from parent and make them small
	 */
	public void HideWeaponSelectionView()
	{
		// Items are scaled to zero so that ShowWeaponSelectionView can grow them back one at a
		// time.
		weaponSelectionView.position = Constants.WEAPON_UI_HIDE_POS;
		foreach(tk2dUIItem weaponChildView in weaponsUIItemReferences)
		{
			weaponChildView.transform.localScale = Vector3.zero;
		}
	}

	/**
	 * Hide all game buttons. we need this method before the game really starts
	 */
	public void HideAllGameButtons()
	{
		wavePauseButton.position = new Vector3(wavePauseButton.position.x, Constants.GAME_BUTTONS_Y_HIDE_POS, wavePauseButton.position.z);
		gameSpeederButton.position = new Vector3(gameSpeederButton.position.x, Constants.GAME_BUTTONS_Y_HIDE_POS, gameSpeederButton.position.z);
	}

	/**
	 * Shows wave pause button
	 */
	public void ShowWavePauseButton()
	{
		StartCoroutine(AnimateGameButtons(0.5f, wavePauseButton, Constants.GAME_BUTTONS_Y_POS));
	}

	/**
	 * Hide wave pause button
	 */
	public void HideWavePauseButton()
	{
		StartCoroutine(AnimateGameButtons(0.5f, wavePauseButton, Constants.GAME_BUTTONS_Y_HIDE_POS));
	}

	/**
	 * Toggle wobble state of wave pause button
	 */
	public void ToggleWobbleWavePauseButton(bool toggleState)
	{
		wavePauseButton.GetComponent<ScaleWobble>().ToggleWobbling(toggleState);
	}

	/**
	 * Shows game speeder button which would help us up speeding the game in points 1x,2x,4x,8x
	 */
	public void ShowSpeederButton()
	{
		StartCoroutine(AnimateGameButtons(0.5f, gameSpeederButton, Constants.GAME_BUTTONS_Y_POS));
	}

	/**
	 * This will temparorily hide speeder button until all enemies rushes and hits the castle
	 */
	public void HideSpeederButton()
	{
		StartCoroutine(AnimateGameButtons(0.1f, gameSpeederButton, Constants.GAME_BUTTONS_Y_HIDE_POS));
	}

	/**
	 * Toggle wobble state of speeder button
	 */
	public void ToggleWobbleSpeedButton(bool toggleState)
	{
		gameSpeederButton.GetComponent<ScaleWobble>().ToggleWobbling(toggleState);
	}

	/**
	 * Shows game pause button
	 */
	public void ShowGamePauseButton()
	{
		StartCoroutine(AnimateGameButtons(0.5f, gamePauseButton, Constants.GAME_BUTTONS_Y_POS));
	}

	/**
	 * Toggle wobble state of game pause button
	 */
	public void ToggleWobbleGamePauseButton(bool toggleState)
	{
		gamePauseButton.GetComponent<ScaleWobble>().ToggleWobbling(toggleState);
	}

	/**
	 * Hides game stasticsUI
	 */
	public void HideGameStasticsUI()
	{
		gameStatusView.position = Constants.GAME_STASTICS_HIDE_POS;
	}

	/**
	 * Shows game stastics view
	 * This view will be hidden if player tap on view and he cancels weapon add operation
	 */
	public void ShowGameStasticsUI()
	{
		StartCoroutine(AnimateGameStaticsUI(0.5f));
	}

	/**
	 * Toggle wobble state of game stastics UI
	 */
	public void ToggleWobbleGameStatus(bool toggleState)
	{
		gameStatusView.GetComponent<ScaleWobble>().ToggleWobbling(toggleState);
	}

	/**
	 * This will return if wave pause button is on or not
	 */
	public bool GetWaveToggleState()
	{
		// Reads the state from wavePauseButton's own toggle component, not from the
		// waveToggleButton field.
		return wavePauseButton.GetComponent<tk2dUIToggleButton>().IsOn;
	}

	/**
	 * Virtually press wave toggle button so that event for wave toggle works and forces to trigger onTogle callback
	 */
	public void VirtuallyPressWaveToggleButton()
	{
		// Goes through the toggle's own handler, so its onToggle callbacks fire just as they would
		// on a real tap.
		wavePauseButton.GetComponent<tk2dUIToggleButton>().ExternalButtonToggle();
	}

	/**
	 * Toggle money plus button visibility
	 */
	public void ToggleMoneyPlusButton(bool toggleState)
	{
		if(toggleState && !moneyPlus.activeSelf)
		{
			moneyPlus.SetActive(true);
		}
		else if(!toggleState && moneyPlus.activeSelf)
		{
			moneyPlus.SetActive(false);
		}
	}

	//**********POWER RELATED STUFF*************//
	public void TogglePowerViewVisibility(bool toggleState)
	{
		specialPowerView.gameObject.SetActive(toggleState);
	}

	public void ToggleInGamePurchaseViewVisibility(bool toggleState)
	{
		inGamePurchasePowerView.gameObject.SetActive(toggleState);
	}

	public void SetIndividualPower(int index, int cnt)
	{
		// A count of zero or less locks the button, and the count is still written so the label
		// shows it.
		if(cnt > 0)
		{
			specialPowerButtons[index].ToggleLock(false);
			specialPowerButtons[index].SetCount(cnt);
		}
		else
		{
			specialPowerButtons[index].ToggleLock(true);
			specialPowerButtons[index].SetCount(cnt);
		}
	}

	/**
	 * Toggle power view wobble state
	 */
	public void ToggleWobblePowerViewButton(bool toggleState)
	{
		powerViewButton.GetComponent<ScaleWobble>().ToggleWobbling(toggleState);
	}

	/**
	 * Toggle power up wobble state
	 */
	public void TogglePowerupsWobble(Power.SpecialPowerTypes powerupType, bool toggleState)
	{
		int powerIndex = 0;

		//order is shown in editor
		//Twister(0), Freeze(1), Shield(2), Blast(3), Money(4)
		switch(powerupType)
		{
			case Power.SpecialPowerTypes.Blast:
				powerIndex = 3;
				break;

			case Power.SpecialPowerTypes.Twister:
				powerIndex = 0;
				break;

			case Power.SpecialPowerTypes.Freeze:
				powerIndex = 1;
				break;

			case Power.SpecialPowerTypes.Shield:
				powerIndex = 2;
				break;

			case Power.SpecialPowerTypes.Money:
				powerIndex = 4;
				break;

			case Power.SpecialPowerTypes.None:
				powerIndex = 0;
				break;
		}

		specialPowerScaleWobbleButtons[powerIndex].ToggleWobbling(toggleState);
	}

	//***********WEAPON UI TELICAL SELCTION VIEW********//
	public void ToggleWeaponsTouch(bool toggleState)
	{
		laserWeapon.collider.enabled = toggleState;
		freezeWeapon.collider.enabled = toggleState;
		missileWeapon.collider.enabled = toggleState;
		tankWeapon.collider.enabled = toggleState;
		waveWeapon.collider.enabled = toggleState;
		flameWeapon.collider.enabled = toggleState;
	}

	/**
	 * This would be used to show the new weapon select view on the screen.
	 */
	public void ShowTouchWeaponView(Vector3 position)
	{
		//First we need to activate the view
		weaponRoundSelectionView.gameObject.SetActive(true);

		//Keep the position on last derived position
		weaponRoundSelectionView.position = position;

		////Lets see the position and derive the correct weapon selection object
		if(position.x > -7.15f && position.x < 7.15f && position.y > -4.54f && position.y < 4.54f)
		{
			weaponSelectionRoundObj.SetActive(true);
		
			weaponSelectionHorizontalObj.SetActive(false);
		}
		else
		{
			Vector3 destPos = position;
			// Near an edge the horizontal bar is shifted 2.6 units toward the centre. For example,
			// x = 8 places it at 5.4 and x = -8 places it at -5.4, so the bar stays on screen.
			if(position.x > 0)
			{
				destPos = new Vector3(position.x - 2.6f, position.y, position.z);
			}
			else
			{
				destPos = new Vector3(position.x + 2.6f, position.y, position.z);
			}

			//Snap to linear position
			weaponSelectionHorizontalObj.transform.position = destPos;
			weaponSelectionHorizontalObj.SetActive(true);

			weaponSelectionRoundObj.SetActive(false);
		}

		//Initialize the horizontal/round weapon selection
		InitializeTouchWeaponSelection();

		//This is toast to user if he drag and removes weapon while the weapon view selection is shown
		//SO it would typically be nice to HIDE the weapon selection view. So we are using this flag
		if(!isTouchWeaponView)
		{
			isTouchWeaponView = true;
			weaponRoundSelectionView.GetComponent<Animator>().SetTrigger("PopUp");
		}
	}

	/**
	 * This will be used to Hide weapon touch View
	 * When weapon touch happens
	 */
	public void HideTouchWeaponView()
	{
		if(isTouchWeaponView)
		{
			isTouchWeaponView = false;
			weaponRoundSelectionView.gameObject.SetActive(false);
		}
	}

	/**
	 * This will show the weapon view on the placing location of the  weapon
	 * We need to ask user whether he wants to place or not
	 */
	public void ShowWeaponConfirmationView(Vector3 position)
	{
		weaponPlaceConfirmationView.transform.position = position;
		weaponPlaceConfirmationView.SetActive(true);
	}

	/**
	 * This will hide weapon confirmation view and reset the touch count of the weapon confirmation view
	 */
	public void HideWeaponConfirmationView()
	{
		// Resetting the count here means a reopened view again ignores its first touch-up.
		weaponPlaceConfirmationView.SetActive(false);

		//Reset touch time
		weaponConfirmationHideTouchCount = 0;
	}

	/**
	 * This will hide the weapon confir. view reset the touchoutsidecounnt and delete created weapon
	 */
	public void HideAndDestroyWeaponConfirmationView()
	{
		//Reset touch time
		weaponConfirmationHideTouchCount = 0;

		//if we touch outside of the control bounds then the weapon placed will  be destroyed
		if(IsConfirmationView)
		{
			// Destroys the unplaced weapon only if the view was open. The final
			// HideWeaponConfirmationView still runs either way, so the view always ends hidden and
			// the count ends at zero.
			HideWeaponConfirmationView();
			Singleton<GameManager>.Instance.DestroyUnplacedWeapon();
		}

		HideWeaponConfirmationView();
	}

	/*******ON CLICK METHODS START ******/
	private void TogglePowerView(bool toggleState)
	{
		//toggleState == true => show power view
		if(toggleState == true)
		{
			//Always calling this before toggle
			SetPowerFixtures();
			isPowerViewOpen = toggleState;
			specialPowerView.Animate(true);
		}
			//toggleState == false => hide power view
		else if(toggleState == false)
		{
			isPowerViewOpen = toggleState;
			specialPowerView.Animate(false);
		}
	}

	/**
	 * Initialize fixtures for power buttons
	 */
	private void SetPowerFixtures()
	{
		//We need to get powerups here.. We need to allow freeing only if we have it. Call getPowerupcount then
		int powerupCount = Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Twister);

		// In the tutorial every power button shows zero and is locked, whatever the stored counts
		// are.
		if(Singleton<DataManager>.Instance.tutorial != true)
		{
			SetIndividualPower(0, powerupCount);
		}
		else
		{
			SetIndividualPower(0, 0);
		}

		powerupCount = Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Freeze);

		if(Singleton<DataManager>.Instance.tutorial != true)
		{
			SetIndividualPower(1, powerupCount);
		}
		else
		{
			SetIndividualPower(1, 0);
		}

		powerupCount = Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Shield);

		if(Singleton<DataManager>.Instance.tutorial != true)
		{
			SetIndividualPower(2, powerupCount);
		}
		else
		{
			SetIndividualPower(2, 0);
		}

		powerupCount = Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Blast);

		if(Singleton<DataManager>.Instance.tutorial != true)
		{
			SetIndividualPower(3, powerupCount);
		}
		else
		{
			SetIndividualPower(3, 0);
		}

		powerupCount = Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Money);

		if(Singleton<DataManager>.Instance.tutorial != true)
		{
			SetIndividualPower(4, powerupCount);
		}
		else
		{
			SetIndividualPower(4, 0);
		}

	}

	/**
	 * Shows all inner views again of ingame views
	 */
	private void ShowAllInnerViewIfNot()
	{
		//Weapon selection view shows up. We give the constant position here
		if(weaponSelectionView.position.x != Constants.WEAPON_UI_6_POS.x)
		{
			weaponSelectionView.position = Constants.WEAPON_UI_6_POS;
			foreach(tk2dUIItem weaponChildView in weaponsUIItemReferences)
			{
				weaponChildView.transform.localScale = Vector3.one;
			}
		}

		//Wave pause button 
		if(wavePauseButton.position.y != Constants.GAME_BUTTONS_Y_POS)
		{
			wavePauseButton.position = new Vector3(wavePauseButton.position.x, Constants.GAME_BUTTONS_Y_POS, wavePauseButton.position.z);
		}

		//Game Speeder button
		if(gameSpeederButton.position.y != Constants.GAME_BUTTONS_Y_POS)
		{
			gameSpeederButton.position = new Vector3(gameSpeederButton.position.x, Constants.GAME_BUTTONS_Y_POS, gameSpeederButton.position.z);
		}

		//Game pause button 
		if(gamePauseButton.position.y != Constants.GAME_BUTTONS_Y_POS)
		{
			gamePauseButton.position = new Vector3(gamePauseButton.position.x, Constants.GAME_BUTTONS_Y_POS, gamePauseButton.position.z);
		}

		//Game ststus view
		if(gameStatusView.position.x != Constants.GAME_STASTICS_POS.x)
		{
			gameStatusView.position = Constants.GAME_STASTICS_POS;
		}

		//Powerup panel
		specialPowerView.transform.position = Constants.POWERUPS_PANEL_POS;
		isPowerViewOpen = false;
	}

	/***********ENVIROMENT CONTROL METHODS START */
	/**
	 * Called if my touch view is visible. We call this after ShowTouchWeaponView method.
	 * This will contain logic to active and deactivate game controls for touch new weapon view
	 */
	private void InitializeTouchWeaponSelection()
	{
		UpdateTouchWeaponSelection();
	}
	/***********ENVIROMENT CONTROL METHODS END */

	/*********ON CLICK METHODS ARK***********/
	/******************COUROUTIEN STARTS HERE*********/

	/**
	 * Animate wave defeted text
	 */
	IEnumerator AnimateWaveDefeted(float time, float waitTime)
	{
		waveDefetedText.transform.localScale = Vector3.zero;
		waveDefetedText.gameObject.SetActive(true);

		Color textColor = waveDefetedText.color;

		float i = 0.0f;
		float rate = 1.0f / time;

		while (i < 1.0f)
		{
			// Tweens in this class step by GameManager.realDeltaTime rather than Time.deltaTime. i
			// can pass 1 on the last frame, and Lerp clamps it.
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			waveDefetedText.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 2.0f, i);
			textColor.a = Mathf.Lerp(0.0f, 1.0f, i);
			waveDefetedText.color = textColor;
			yield return 0;
		}

		yield return new WaitForSeconds(waitTime);

		i = 0.0f;
		rate = 1.0f / time; 

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			waveDefetedText.transform.localScale = Vector3.Lerp(Vector3.one * 2.0f, Vector3.zero, i);
			textColor.a = Mathf.Lerp(1.0f, 0.0f, i);
			waveDefetedText.color = textColor;
			yield return 0;
		}

		waveDefetedText.gameObject.SetActive(false);
	}

	/**
	 * Animate new wave text
	 */
	IEnumerator AnimateWaveText(float time, float waitTime)
	{
		newWaveText.transform.localScale = Vector3.zero;
		newWaveText.gameObject.SetActive(true);

		Color textColor = newWaveText.color;

		float i = 0.0f;
		float rate = 1.0f / time;

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			newWaveText.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 3.0f, i);
			textColor.a = Mathf.Lerp(0.0f, 1.0f, i);
			newWaveText.color = textColor;
			yield return 0;
		}

		yield return new WaitForSeconds(waitTime);

		i = 0.0f;
		rate = 1.0f / time; 

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			// The text keeps growing from 3x to 5x while it fades out, instead of shrinking back.
			newWaveText.transform.localScale = Vector3.Lerp(Vector3.one * 3.0f, Vector3.one * 5.0f, i);
			textColor.a = Mathf.Lerp(1.0f, 0.0f, i);
			newWaveText.color = textColor;
			yield return 0;
		}

		newWaveText.gameObject.SetActive(false);
	}

	/**
	 * Animates block alpha
	 */
	IEnumerator AnimateBlackAlpha(float time, bool isBlack = true)
	{
		float i = 0.0f;
		float rate = 1.0f / time; 
		Color color = blackSprite.color;

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			// The backdrop fades between alpha 0 and 0.65, shaped by the view curve. It never goes
			// fully opaque.
			if(isBlack)
			{
				color.a = Mathf.Lerp(0.0f, 0.65f, viewAnimationCurve.curve.Evaluate(i));
			}
			else
			{
				color.a = Mathf.Lerp(0.65f, 0.0f, viewAnimationCurve.curve.Evaluate(i));
			}

			blackSprite.color = color;
			yield return 0;
		}
	}

	/**
	 * Animate star color and scale
	 */
	IEnumerator AnimateStar(float time, int starIndex, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		float i = 0.0f;
		float rate = 1.0f / time; 

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			stars[starIndex].transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 1.5f, starAnimationCurve.curve.Evaluate(i));
			yield return 0;
		}

		Singleton<SoundManager>.Instance.PlaySFX(Constants.STAR_SFX);

		starParticleSystem[starIndex].Play();
	}

	/**
	 * Animate health score in game view
	 */
	IEnumerator AnimateHealth(float timeChunk)
	{
		// Counts from 1 up to the level health, one step every timeChunk seconds, always over a
		// fixed "/100". With health 0 the loop never runs and the text keeps its old value.
		int i = 1;
		while (i <= Singleton<GameManager>.Instance.thisLevelHealth)
		{
			healthAnimationText.text = i + "/100";
			yield return new WaitForSeconds(timeChunk);

			i++;
		}
	}

	/**
	 * Starts a timer and plays it in game view
	 */
	IEnumerator StartTimer(int seconds)
	{
		timerView.Animate(true);

		//Assign target time
		int i = seconds;
		//For those seconds in timer we dump in ui
		while (i > 0)
		{
			//Timer will be stopped until we pause the game. and resume back..
			//When player pauses the game we need to hold remaining time count until he resumes
			while (Singleton<GameManager>.Instance.isCurrentWaveIsPaused)
			{
				yield return 0;
			}

			//Timer string spelling as second text in timer view
			timerText.text = i.ToString();
			//Wait for a second
			yield return new WaitForSeconds(1);
			//Decrement counter
			i--;
		}

		timerView.Animate(false);
	}

	/**
	 * Animate weapon selection
	 */
	IEnumerator AnimateWeaponSelectionView(float time, Transform weaponTransform, Vector3 toPos)
	{
		float i = 0.0f;
		float rate = 1.0f / time;

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			weaponTransform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, i);
			// Lerps from the current position each frame rather than from a fixed start, so the
			// slide eases out and arrives on the last step, when i reaches 1.
			weaponSelectionView.position = Vector3.Lerp(weaponSelectionView.position, toPos, i);

			yield return 0;
		}
	}

	/**
	 * Animates required game button which is parameterized with the button
	 */
	IEnumerator AnimateGameButtons(float time, Transform button, float yPos)
	{
		float i = 0.0f;
		float rate = 1.0f / time;
		Vector3 fromPos = button.position;
		Vector3 toPos = fromPos;
		toPos.y = yPos;

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			button.position = Vector3.Lerp(fromPos, toPos, i);
			yield return 0;
		}
	}

	IEnumerator AnimateGameStaticsUI(float time)
	{
		float i = 0.0f;
		float rate = 1.0f / time;

		while (i < 1.0f)
		{
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			gameStatusView.position = Vector3.Lerp(Constants.GAME_STASTICS_HIDE_POS, Constants.GAME_STASTICS_POS, i);
			yield return 0;
		}
	}
	/******************COUROUTIEN METHODS END*********/

	/******ACTION METHODS START*******/
	/**
	 * Event callback when user press speeder button
	 */
	void OnClickSpeederButton(tk2dUIItem uiItem)
	{
		//Show 2x, Hide 1x
		if(uiItem.CompareTag(Constants.ONE_X))
		{
			gameSpeederObjects[0].gameObject.SetActive(false);
			gameSpeederObjects[1].gameObject.SetActive(true);
		}
		else if(uiItem.CompareTag(Constants.TWO_X))
		{
			gameSpeederObjects[1].gameObject.SetActive(false);
			gameSpeederObjects[2].gameObject.SetActive(true);
		}
		else if(uiItem.CompareTag(Constants.FOUR_X))
		{
			gameSpeederObjects[2].gameObject.SetActive(false);
			gameSpeederObjects[3].gameObject.SetActive(true);
		}
		else if(uiItem.CompareTag(Constants.EIGHT_X))
		{
			gameSpeederObjects[3].gameObject.SetActive(false);
			gameSpeederObjects[0].gameObject.SetActive(true);
		}
	}

	/**
	 * Event callback which listens to power each ui button callback event 
	 */
	void OnClickPower(tk2dUIItem uiItem)
	{
		SpecialPowerButton specialPowerButton = uiItem.GetComponent<SpecialPowerButton>();

		switch(specialPowerButton.powerType)
		{
			case Power.SpecialPowerTypes.Blast:
				//to reduce the power up count
				if(!Singleton<PowerManager>.Instance.blastPower.isActive)
				{
					if(Singleton<DataManager>.Instance.tutorial != true)
					{
						// The stored count is lowered before the power activates. In the tutorial
						// nothing is spent. The isActive guard keeps a second tap during an active
						// blast from spending another charge.
						Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Blast, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Blast) - 1);
					}
					// The timer is started by name so that OnPowerDeactivate can stop it with
					// StopCoroutine("StartTimer"). A coroutine started from an IEnumerator could
					// not be stopped that way. Starting it again while one runs leaves two timers
					// writing the same text.
					StartCoroutine("StartTimer", Constants.BLAST_POWER_TIME);
					Singleton<PowerManager>.Instance.ActivateBlastPower();
				}

				break;

			case Power.SpecialPowerTypes.Twister:
				// Twister has no isActive guard, so every tap spends a charge and activates again.
				if(Singleton<DataManager>.Instance.tutorial != true)
				{
					Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Twister, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Twister) - 1);
				}
				Singleton<PowerManager>.Instance.ActivateTwisterPower();
				break;

			case Power.SpecialPowerTypes.Freeze:

				//to reduce the power up count
				if(!Singleton<PowerManager>.Instance.freezePower.isActive)
				{
					if(Singleton<DataManager>.Instance.tutorial != true)
					{
						Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Freeze, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Freeze) - 1);
					}



					if(Singleton<DataManager>.Instance.tutorial != true)
					{
						StartCoroutine("StartTimer", Constants.FREEZE_POWER_TIME);
					}
					else
					{
						// The tutorial freeze always runs a 10-second timer, whatever
						// FREEZE_POWER_TIME is.
						StartCoroutine("StartTimer", 10);
					}
					Singleton<PowerManager>.Instance.ActivateFreezePower();
				}

				break;

			case Power.SpecialPowerTypes.Shield:

				if(!Singleton<PowerManager>.Instance.shieldPower.isActive)
				{

					//to reduce the power up count
					if(Singleton<DataManager>.Instance.tutorial != true)
					{
						Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Shield, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Shield) - 1);
					}
					Singleton<PowerManager>.Instance.ActivateShieldPower();
				}

				break;

			case Power.SpecialPowerTypes.Money:

				if(!Singleton<PowerManager>.Instance.moneyPower.isActive)
				{

					//to reduce the power up count
					if(Singleton<DataManager>.Instance.tutorial != true)
					{
						Singleton<DataManager>.Instance.SetSpecialPowerCount(Power.SpecialPowerTypes.Money, Singleton<DataManager>.Instance.GetSpecialPowerCount(Power.SpecialPowerTypes.Money) - 1);
					}


					Singleton<PowerManager>.Instance.ActivateMoneyPower();
				}

				break;
		}

		// The power view closes after any power tap, even one ignored because that power is
		// already active.
		TogglePowerView(false);
	}

	void OnPowerDeactivate(Power.SpecialPowerTypes powerType)
	{
		if(powerType.Equals(Power.SpecialPowerTypes.Blast) || powerType.Equals(Power.SpecialPowerTypes.Freeze))
		{
			// Stops every timer started by name. It snaps the view back to its start position
			// instead of animating it out.
			StopCoroutine("StartTimer");
			timerView.transform.position = timerView.fromPosition;
		}
	}

	/**
	 * Set tanker weapon prices
	 */
	void SetTankerPrice()
	{
		int tempLastTankUpgrade = Singleton<DataManager>.Instance.GetWeaponUpgrade(WeaponType.TankWeapon);

		// Upgrade levels above 2 leave the previous price in place, but the text is still
		// rewritten from it.
		if(tempLastTankUpgrade == 0)
		{
			tankWeapon.weaponPrice = Constants.TANK_WEAPON_COST;
		}
		else if(tempLastTankUpgrade == 1)
		{
			tankWeapon.weaponPrice = Constants.TANK_WEAPON_COST_UP1;
		}
		else if(tempLastTankUpgrade == 2)
		{
			tankWeapon.weaponPrice = Constants.TANK_WEAPON_COST_UP2;
		}

		tankWeapon.weaponPriceText.text = tankWeapon.weaponPrice.ToString();
	}


	/**
	 * This event will be triggered if any of the weapon has been selected by player
	 * We need to hide way buttons like hiding touch weapon view, weapon place confirmation view etc
	 */
	private void OnUIWeaponSelected(WeaponType weaponType, int weaponPrice, bool isTouchFromMain)
	{
		if(isTouchWeaponView)
		{
			//We need to hide this weapon view
			HideTouchWeaponView();
		}

		// The unplaced weapon is discarded here only after the first touch-up has been counted,
		// the same rule as in Update.
		if(IsConfirmationView && weaponConfirmationHideTouchCount > 0)
		{
			HideWeaponConfirmationView();
			Singleton<GameManager>.Instance.DestroyUnplacedWeapon();
		}
	}
	/*********ACTION METHODS FINISHES*******/
}
