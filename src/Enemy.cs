/*
 * Drives one pooled enemy along a spline path, shoots at weapons in range, and reacts to freezes,
 * burning and death. OnSpawned calls Init, which resets health, particles and the firing timer.
 * StartEnemy then waits for the path to initialize before InitPosAndRot places the enemy and sets
 * isRunning. After that, Update moves it each frame and fires. A coroutine that repeats every
 * second despawns the enemy once it reaches the end of the path, and GameEvents handlers start the
 * death animation and the despawn. Slow freezes and power freezes share the saved speed fields,
 * and flying aliens share a global cap on looping sounds held in GameManager.
 */
using UnityEngine;
using System.Collections;

public class Enemy : ActorMonoBehaviour {
	public AlienName alienName;
	public bool isShooting;
	public LayerMask scanLayer;
	public GameObject bulletPrefab;
	public float speed;
	public CurvySpline path;
	public SpriteRenderer spriteRenderer;
	public Animator alienAnimator;
	public AnimationClip runningAnimationClip;
	public string runClipName;
	public float scanRange = 1.5f;
	public float fireRate = 0.2f;
	public float damagePower = 2f;
	public float distanceFromTarget;
	public float initialF;
	public ParticleSystem fireParticle;
	public ParticleSystem smokeParticle;
	public bool isTestRun;
	
	public float minSpeed = 20f;
	public float minAnimationSpeed = 0.5f;
	public float maxSpeed = 100f;
	public float maxAnimationSpeed = 2f;
	
	private bool forward = true;
	private Transform _thisTransform;
	private float lastSpeed;
	private float lastSpeedWhenFreezePower;
	private bool isPowerFrozen;
	private bool isRunning;
	private float mTF;
	
	private int dir;
	
	private System.Collections.Generic.List<Transform> myEnemyWeapon;
	
	private float firingTime;
	private Transform bulletClone;
	private Bullet bulletRef;
	private Collider2D[] weaponsInRange;
	private int freezeCount;
	private float lastFireRate;
	private tk2dSprite healthBackgroundSprite;
	private tk2dClippedSprite healthForgroundSprite;
	private bool isFiring;
	
	internal bool isTesting;
	
	private int flameUpgradeLevel;
	
	#region MonoBehaviour Methods
	
	public override void Awake () {
		base.Awake ();
		
		_thisTransform = transform;
		GetRunningState ();
		healthBackgroundSprite = transform.FindChild("HealthBar/Background").GetComponent<tk2dSprite>();
		healthForgroundSprite = transform.FindChild("HealthBar/Background/Forground").GetComponent<tk2dClippedSprite>();
		fireParticle.simulationSpace = ParticleSystemSimulationSpace.World;
		smokeParticle.simulationSpace = ParticleSystemSimulationSpace.World;
	}
	
	/// <summary>
	/// Every subscription here has a matching removal in OnDisable, so a pooled enemy that is
	/// disabled stops receiving events. Keep the two lists in step when adding a handler.
	/// </summary>
	void OnEnable () {
		GameEvents.onInRange += OnInRange;
		GameEvents.onOutOfRange += OnOutOfRange;
		GameEvents.onHealthZero += OnHealthZero;
		GameEvents.onBlastEnemy += OnBlastEnemy;
		GameEvents.onWaveStateChange += OnWaveStateChange;
		GameEvents.onGamePause += OnGamePause;
		
		GameEvents.onPowerActivate += OnPowerActivate;
		GameEvents.onPowerDeactivate += OnPowerDeactivate;
	}
	
	void OnDisable () {
		GameEvents.onInRange -= OnInRange;
		GameEvents.onOutOfRange -= OnOutOfRange;
		GameEvents.onHealthZero -= OnHealthZero;
		GameEvents.onBlastEnemy -= OnBlastEnemy;
		GameEvents.onWaveStateChange -= OnWaveStateChange;
		GameEvents.onGamePause -= OnGamePause;
		
		GameEvents.onPowerActivate -= OnPowerActivate;
		GameEvents.onPowerDeactivate -= OnPowerDeactivate;
	}
	
	void OnSpawned () {
		Init ();
	}
	
	/// <summary>
	/// Stops any burn effect, so an enemy taken from the pool later does not start out burning or
	/// keep its ReduceHealth timer running.
	/// </summary>
	void OnDespawned () {
		DisableFire ();
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
		// Movement and shooting both stop while the game is paused, while the enemy is not
		// running, or while the current wave is paused. isRunning stays false until InitPosAndRot
		// has placed the enemy on the path.
		if (Singleton<GameManager>.Instance.pause || !isRunning || Singleton<GameManager>.Instance.isCurrentWaveIsPaused)
			return;
		
		MoveAlongPath ();
	
		if (isShooting) {
			ProcessFire (); 
		}
	}
	
	#endregion
	
	#region Public Methods
	
	public float TF {
		get {
			return mTF;
		}
		set {
			mTF = value;
		}
	}
	
	/// <summary>
	/// Stores only a direction flag. Any value of 0 or more reads back as 1, and any negative value
	/// reads back as -1. InitPosAndRot copies it into dir for the path movement.
	/// </summary>
	public int initialDir {
		get {
			return forward ? 1 : -1;
		}
		set {
			bool value_is_forward = value >= 0;
			if (value_is_forward != forward)
				forward = value_is_forward;
		}
	}
	
	public Transform thisTransform {
		get {
			return _thisTransform;
		}
		set {
			_thisTransform = value;
		}
	}
	
	public void VisualFreeze () {
		try {
			spriteRenderer.color = Constants.CYNE_COLOR;
		} catch(System.NullReferenceException) {
			throw;
		}
	}
	
	public void VisualUnFreeze () {
		try {
			spriteRenderer.color = Constants.WHITE_COLOR;
		} catch(System.NullReferenceException) {
			throw;
		}
	}
	
	/// <summary>
	/// Slow freezes are reference counted. Only the first one saves speed and fireRate and applies
	/// the slow, so overlapping freezes do not stack. Example: speed 50 with 0.4 gives 30. An
	/// upgrade level outside 0 to 2 slows movement but leaves fireRate unchanged. Under a power
	/// freeze, the speed that the power gives back is the one saved and slowed.
	/// </summary>
	public void Freeze (float newSpeedPercentage, int currentUpgradeLevel) {
		freezeCount++;
		if (freezeCount == 1) {
			VisualFreeze ();
			if (isPowerFrozen) {
				lastSpeed = lastSpeedWhenFreezePower;
				lastSpeedWhenFreezePower -= lastSpeed * newSpeedPercentage;
			} else {
				lastSpeed = speed;
				speed -= speed * newSpeedPercentage;
			}
			// fireRate is the delay in seconds that ProcessFire adds between shots, so raising it
			// slows the shooting. Example: 0.2 with upgrade level 1 becomes 2.2 seconds between
			// bullets.
			lastFireRate = fireRate;
			switch (currentUpgradeLevel) {
				case 0: 
					fireRate += 1f;
				break;
				case 1: 
					fireRate += 2f;
				break;
				case 2: 
					fireRate += 3f;
				break;
			}
		}
	}
	
	/// <summary>
	/// Only the last outstanding freeze restores the state. Under a power freeze, the saved speed
	/// goes back into lastSpeedWhenFreezePower, so PowerUnFreeze later restores the unslowed speed.
	/// </summary>
	public void UnFreeze () {
		freezeCount--;
		if (freezeCount == 0) {
			VisualUnFreeze ();
			if (isPowerFrozen) {
				lastSpeedWhenFreezePower = lastSpeed;
			} else {
				speed = lastSpeed;
			}
			fireRate = lastFireRate;
		}
	}
	
	/// <summary>
	/// Speed becomes 0, which also stops ProcessFire from shooting because it requires speed &gt;
	/// 0. The previous speed is kept for PowerUnFreeze and for any slow freeze applied in the
	/// meantime.
	/// </summary>
	public void PowerFreeze () {
		VisualFreeze ();
		lastSpeedWhenFreezePower = speed;
		speed = 0;
		isPowerFrozen = true;
	}
	
	public void PowerUnFreeze () {
		// The cyan tint stays on while a slow freeze is still counted.
		if (freezeCount == 0) {
			VisualUnFreeze ();
		}
		speed = lastSpeedWhenFreezePower;
		isPowerFrozen = false;
	}
	
	public void StartEnemy () {
		SetInitialPosition ();
		StartCoroutine ("CheckForStopEnemy");
		PlayAlienSound();
	}
	
	/// <summary>
	/// Maps speed linearly onto the animation speed range. Mathf.Lerp clamps its factor to 0..1.
	/// Example: speed 60 gives (60-20)/(100-20) = 0.5, so the animation speed is 1.25. A test-run
	/// speed of 0.8 gives a negative factor, which clamps to the minimum of 0.5.
	/// </summary>
	public void SetSpeed (float newSpeed) {
		speed = newSpeed;
		SetRunningAnimationSpeed (Mathf.Lerp (minAnimationSpeed, maxAnimationSpeed, (speed - minSpeed)/ (maxSpeed - minSpeed)));
	}
	
	public void SetRunningAnimationSpeed (float animationSpeed) {
		try {
		} catch(System.NullReferenceException) {
			Debug.LogError ("Running animation state not found");
			throw;
		}
	}
	
	/// <summary>
	/// The interval and the damage both depend on the upgrade level, and ReduceHealth reads the
	/// stored level on each tick. A level outside 0 to 2 plays the particles but schedules no
	/// damage.
	/// </summary>
	public void EnableFire (int upgradeLevel) {
		fireParticle.renderer.sortingLayerName = "2DParticles";
		smokeParticle.renderer.sortingLayerName = "2DParticles";
		
		fireParticle.gameObject.SetActive (true);
		fireParticle.Play ();
		smokeParticle.Play ();
		flameUpgradeLevel = upgradeLevel;
		switch (flameUpgradeLevel) {
			case 0: InvokeRepeating ("ReduceHealth", Constants.FLAME_POST_FIRE_RATE_UP1, Constants.FLAME_POST_FIRE_RATE_UP1);
				break;
			case 1: InvokeRepeating ("ReduceHealth", Constants.FLAME_POST_FIRE_RATE_UP2, Constants.FLAME_POST_FIRE_RATE_UP2);
				break;
			case 2: InvokeRepeating ("ReduceHealth", Constants.FLAME_POST_FIRE_RATE_UP3, Constants.FLAME_POST_FIRE_RATE_UP3);
				break;
		}
	}
	
	public void DisableFire () {
		fireParticle.Stop ();
		smokeParticle.Stop ();
		
		fireParticle.gameObject.SetActive (false);
		
		fireParticle.renderer.sortingLayerName = "Default";
		smokeParticle.renderer.sortingLayerName = "Default";
		
		CancelInvoke ("ReduceHealth");
	}
	
		
	
	public void ReduceHealth () {
		// Ticks that fall while the wave is paused deal no damage, but the repeating invoke keeps
		// running.
		if (!Singleton<GameManager>.Instance.isCurrentWaveIsPaused) {
			switch (flameUpgradeLevel) {
				case 0: thisActorHealth.SetHealth (thisActorHealth.health - Constants.FLAME_POST_FIRE_DAMAGE_UP1);
					break;
				case 1: thisActorHealth.SetHealth (thisActorHealth.health - Constants.FLAME_POST_FIRE_DAMAGE_UP2);
					break;
				case 2: thisActorHealth.SetHealth (thisActorHealth.health - Constants.FLAME_POST_FIRE_DAMAGE_UP3);
					break;
			}
		}
	}
	
	/// <summary>
	/// Gives each enemy a block of three sorting orders, used by the body, the health background
	/// and the foreground in that order. This keeps neighbouring enemies from interleaving.
	/// Example: orderNo 2 gives 7, 8 and 9.
	/// </summary>
	public void SetSpriteOrder (int orderNo) {
		
		int spriteOrderNo = (orderNo * 3);
		spriteOrderNo += 1;
		spriteRenderer.sortingOrder = spriteOrderNo;
		
		spriteOrderNo += 1;
		healthBackgroundSprite.SortingOrder = spriteOrderNo;
		
		spriteOrderNo += 1;
		healthForgroundSprite.SortingOrder = spriteOrderNo;
	}
	
	/// <summary>
	/// Acts only when the state really changes, so repeated calls do not start the stop check twice
	/// or count the flying sound twice. Stopping also sets the animator speed to 0, which freezes
	/// the current frame.
	/// </summary>
	public void ToggleEnemyRunning (bool toggleState) {
		if (toggleState && !isRunning) {
			isRunning = true;
			alienAnimator.speed = 1;
			StartCoroutine("CheckForStopEnemy");
			PlayAlienSound();
		} else if (!toggleState && isRunning) {
			isRunning = false;
			alienAnimator.speed = 0;
			StopCoroutine("CheckForStopEnemy");
			StopCoroutine ("CheckForPlayFlyingAnemySound");
			StopAlienSound();
		}
	}
	
	/// <summary>
	/// distanceFromTarget is set far from 0 so that a value of 0 left over from the pooled enemy's
	/// previous trip cannot make CheckForStopEnemy despawn it at once.
	/// </summary>
	public void Init () {
		if (!collider2D.enabled) {
			collider2D.enabled = true;
		}
		distanceFromTarget = 100f;
		SetInitialHealth ();
		if (alienAnimator.speed != 1) {
			alienAnimator.speed = 1;
		}
		
		SetParticleFixtures ();
		firingTime = 0;
		if (isTestRun) {
			SetSpeed (0.8f);
			StartEnemy ();
		}
	}
	
	#endregion
	
	#region Private Methods
	
	private void MoveAlongPath () {
		// MoveByFast advances mTF and dir by this frame's distance with clamping, so mTF stops at
		// the end of the path. distanceFromTarget = 1 - mTF is therefore 0 only there, and that
		// value is what CheckForStopEnemy tests.
		thisTransform.position = path.MoveByFast(ref mTF, ref dir, speed * Time.deltaTime, CurvyClamping.Clamp);
		thisTransform.rotation = path.GetOrientationFast (mTF);
		distanceFromTarget = 1 - mTF;
	}
	
	private void SetInitialPosition () {
		if (path) {
			StartCoroutine (InitializePath ());
		} 
	}
	
	private void InitPosAndRot () {
		// Every start begins at the path start, whatever initialF held before.
		initialF = 0;
		mTF = initialF;
		
		if (path == null)
			return;
		
		if (path.Interpolate(initialF) != thisTransform.position)
			thisTransform.position = path.Interpolate(initialF);
		
		if (thisTransform.rotation != path.GetOrientationFast(initialF))
			thisTransform.rotation = path.GetOrientationFast(initialF);
		
		isRunning = true;
		dir = initialDir;
	}
	
	private void ProcessFire () {
		weaponsInRange = CheckWeaponInRange ();
		// A power-frozen enemy (speed 0) does not shoot even with targets in range. isFiring
		// records whether a shot timer is active, so OnWaveStateChange can convert firingTime.
		if (weaponsInRange.Length > 0 && speed > 0) {
			if (!isFiring) {
				isFiring = true;
			}
			// firingTime holds an absolute time. Each bullet goes to a weapon chosen at random
			// among those found in the scan circle this frame.
			if (Time.time > firingTime) {
				firingTime = Time.time + fireRate;
				int nextTargetIndex = Random.Range (0, weaponsInRange.Length);
				
				bulletClone = PathologicalGames.PoolManager.Pools[Constants.BULLETS_POOL].Spawn(bulletPrefab.transform, thisTransform.position, thisTransform.rotation);
				bulletRef = bulletClone.GetComponent<Bullet>();
				bulletRef.damagePower = damagePower;
				bulletRef.target = weaponsInRange[nextTargetIndex].transform;
				Singleton<SoundManager>.Instance.PlaySFX (Constants.ALIEN_SHOOT);
			}
		} else {
			if (isFiring) {
				isFiring = false;
			}
		}
	}
	
	private void SetParticleFixtures () {
		fireParticle.renderer.sortingLayerName = "2DParticles";
		fireParticle.renderer.sortingOrder = 2;
		fireParticle.Stop ();
		
		smokeParticle.renderer.sortingLayerName = "2DParticles";
		smokeParticle.renderer.sortingOrder = 1;
		smokeParticle.Stop ();
	}
	
	private void GetRunningState () {
	}
	
	/// <summary>
	/// Finds every collider on scanLayer within scanRange of the enemy. An empty array means
	/// nothing to shoot.
	/// </summary>
	private Collider2D[] CheckWeaponInRange () {
		return Physics2D.OverlapCircleAll(thisTransform.position, scanRange, scanLayer);
	}
	
	private void DestroyEnemy () {
		// The IsSpawned check guards against a second despawn when the end-of-path check and the
		// blast event both arrive for an enemy that is already back in the pool.
		if (PathologicalGames.PoolManager.Pools[Constants.ENEMIES_POOL].IsSpawned(thisTransform)) {
			StopCoroutine ("CheckForStopEnemy");
			GameEvents.RaiseOnEnemyDestroy (thisTransform, alienName);
			PathologicalGames.PoolManager.Pools[Constants.ENEMIES_POOL].Despawn(transform);
		}
	}
	
	private void SetInitialHealth () {
		// An alien name not listed keeps whatever health the component already holds.
		switch (alienName) {
			case AlienName.Alien1: thisActorHealth.SetInitilaHealth (Constants.ALIEN1_HEALTH);
				break;
			case AlienName.Alien2: thisActorHealth.SetInitilaHealth (Constants.ALIEN2_HEALTH);
				break;
			case AlienName.Alien3: thisActorHealth.SetInitilaHealth (Constants.ALIEN3_HEALTH);
				break;
			case AlienName.Alien4: thisActorHealth.SetInitilaHealth (Constants.ALIEN4_HEALTH);
				break;
			case AlienName.Alien5: thisActorHealth.SetInitilaHealth (Constants.ALIEN5_HEALTH);
				break;
			case AlienName.Alien6: thisActorHealth.SetInitilaHealth (Constants.ALIEN6_HEALTH);
				break;
			case AlienName.Alien7: thisActorHealth.SetInitilaHealth (Constants.ALIEN7_HEALTH);
				break;
			case AlienName.Alien8: thisActorHealth.SetInitilaHealth (Constants.ALIEN8_HEALTH);
				break;
			case AlienName.Alien9: thisActorHealth.SetInitilaHealth (Constants.ALIEN9_HEALTH);
				break;
			case AlienName.Alien10: thisActorHealth.SetInitilaHealth (Constants.ALIEN10_HEALTH);
				break;
			case AlienName.Alien11: thisActorHealth.SetInitilaHealth (Constants.ALIEN11_HEALTH);
				break;
			case AlienName.Alien12: thisActorHealth.SetInitilaHealth (Constants.ALIEN12_HEALTH);
				break;
			case AlienName.Alien13: thisActorHealth.SetInitilaHealth (Constants.ALIEN13_HEALTH);
				break;
			case AlienName.Alien14: thisActorHealth.SetInitilaHealth (Constants.ALIEN14_HEALTH);
				break;
			case AlienName.Alien15: thisActorHealth.SetInitilaHealth (Constants.ALIEN15_HEALTH);
				break;
				
			default:
				break;
		}
	}
	
	private void PlayDeathSound () {
		StopAlienSound ();
		string sfxName = string.Empty;
		switch (alienName) {
			case AlienName.Alien1: sfxName = Constants.LAND_ALIEN_DEATH_SFX_1;
				break;
			case AlienName.Alien2: sfxName = Constants.LAND_ALIEN_DEATH_SFX_1;
				break;
			case AlienName.Alien3: sfxName = Constants.LAND_ALIEN_DEATH_SFX_1;
				break;
			case AlienName.Alien4: sfxName = Constants.LAND_ALIEN_DEATH_SFX_1;
				break;
			case AlienName.Alien5: sfxName = Constants.LAND_ALIEN_DEATH_SFX_2;
				break;
			case AlienName.Alien6: sfxName = Constants.LAND_ALIEN_DEATH_SFX_2;
				break;
			case AlienName.Alien7: sfxName = Constants.FLYING_ALIENS_DEATH;
				break;
			case AlienName.Alien8: sfxName = Constants.LAND_ALIEN_DEATH_SFX_2;
				break;
			case AlienName.Alien9: sfxName = Constants.LAND_ALIEN_DEATH_SFX_2;
				break;
			case AlienName.Alien10: sfxName = Constants.LAND_ALIEN_DEATH_SFX_1;
				break;
			case AlienName.Alien11: sfxName = Constants.FLYING_ALIENS_DEATH;
				break;
			case AlienName.Alien12: sfxName = Constants.FLYING_ALIENS_DEATH;
				break;
			case AlienName.Alien13: sfxName = Constants.FLYING_ALIENS_DEATH;
				break;
			case AlienName.Alien14: sfxName = Constants.FLYING_ALIENS_DEATH;
				break;
			case AlienName.Alien15: sfxName = Constants.LAND_ALIEN_DEATH_SFX_2;
				break;
			
			default:
				break;
		}
		
		// The sound is skipped only when no case matched.
		if (sfxName != string.Empty) {
			Singleton<SoundManager>.Instance.PlaySFX (sfxName);
		}
	}
	
	AudioObject alienAudioObject;
	private void PlayAlienSound () {
		if (alienName.Equals(AlienName.Alien7) || alienName.Equals(AlienName.Alien11) || alienName.Equals(AlienName.Alien12)
			|| alienName.Equals(AlienName.Alien13) || alienName.Equals(AlienName.Alien14)) {
			// Caps the flying loops that play at once. The counter rises here and falls in
			// StopAlienSound, and "<=" with the threshold of 8 allows nine. Over the cap, the
			// coroutine waits for a slot.
			if (Singleton<GameManager>.Instance.flyingAliensSoundCnt <= Constants.FLYING_ALIENS_SOUND_COUNT_THRESHOLD) {
				Singleton<GameManager>.Instance.flyingAliensSoundCnt = 	Singleton<GameManager>.Instance.flyingAliensSoundCnt + 1;
				PlayFlyingEnemySound ();
			} else {
				StartCoroutine ("CheckForPlayFlyingAnemySound");
			}
		}
	}
	
	private void StopAlienSound () {
		if (alienAudioObject != null && alienAudioObject.subItem != null) {
			// The shared counter falls only when this enemy really holds a loop, which keeps it
			// balanced with the increments in PlayAlienSound and CheckForPlayFlyingAnemySound.
			Singleton<GameManager>.Instance.flyingAliensSoundCnt = Singleton<GameManager>.Instance.flyingAliensSoundCnt - 1;
			alienAudioObject.Stop ();
			ObjectPoolController.Destroy (alienAudioObject.gameObject);
			alienAudioObject = null;
		}
	}
	
	private void PlayFlyingEnemySound () {
		// The integer overload of Random.Range excludes its upper bound, so the index is 0, 1 or 2
		// and each of the three loops is picked.
		int randomSoundIndex = Random.Range (0,3);
		if (randomSoundIndex == 0) {
			alienAudioObject = Singleton<SoundManager>.Instance.PlaySFX (Constants.FLYING_ALIENS_SFX1);
		} else if (randomSoundIndex == 1) {
			alienAudioObject = Singleton<SoundManager>.Instance.PlaySFX (Constants.FLYING_ALIENS_SFX2);
		} else {
			alienAudioObject = Singleton<SoundManager>.Instance.PlaySFX (Constants.FLYING_ALIENS_SFX3);
		}
	}
	
	#endregion
	
	#region Coroutines
	
	IEnumerator InitializePath () {
		while(!path.IsInitialized) yield return null;
		InitPosAndRot ();
	}
	
	/// <summary>
	/// Runs one check, waits a second, then starts a fresh copy of itself, so the test repeats
	/// every second until the coroutine is stopped by name. Events for reaching the target are
	/// skipped when isTesting is set.
	/// </summary>
	IEnumerator CheckForStopEnemy () {
		if (distanceFromTarget == 0) {
			ToggleEnemyRunning (false);
			if (!isTesting) {
				GameEvents.RaiseOnEnemyReachTarget ();
			}
			StopCoroutine ("CheckForStopEnemy");
			DestroyEnemy ();
		}
		yield return new WaitForSeconds(1);
		StartCoroutine ("CheckForStopEnemy");
	}
	
	IEnumerator CheckForPlayFlyingAnemySound () {
		// Waits one frame at a time until the global count falls back to the cap, then takes a
		// slot.
		while (Singleton<GameManager>.Instance.flyingAliensSoundCnt > Constants.FLYING_ALIENS_SOUND_COUNT_THRESHOLD) { 
			yield return null;
		}
		
		Singleton<GameManager>.Instance.flyingAliensSoundCnt = Singleton<GameManager>.Instance.flyingAliensSoundCnt + 1;
		PlayFlyingEnemySound ();
	}
	
	#endregion
	
	void OnInRange (Weapon weapon, Enemy enemy) {
	}
	
	void OnOutOfRange (Weapon weapon, Enemy enemy) {
		
	}
	
	void OnHealthZero (GameActor actor, int transformInstanceId) {
		// The event carries an instance ID, so only the enemy whose transform matches reacts. The
		// animator is restarted so the blast animation plays even if the enemy had been stopped.
		// The collider is disabled so that weapons no longer hit this enemy.
		if (actor.Equals(GameActor.Alien)) {
			if (thisTransform.GetInstanceID().Equals(transformInstanceId)) {
				if (alienAnimator.speed == 0) {
					alienAnimator.speed = 1;
				}
				isRunning = false;
				collider2D.enabled = false;
				alienAnimator.SetTrigger (Constants.BLAST);
				PlayDeathSound ();
				if (IsInvoking ("ReduceHealth")) {
					DisableFire ();
				}
			}
		}
	}
	
	void OnBlastEnemy (Transform transformInstance, AlienName alienName) {
		// Matches by instance ID, so only the enemy named in the event despawns.
		if (thisTransform.GetInstanceID().Equals(transformInstance.GetInstanceID())) {
			DestroyEnemy ();
		}
	}
	
	void OnWaveStateChange (bool isWaveStart) {
		if (isRunning && !isWaveStart) {
			ToggleEnemyRunning (false);
			// On pause, the absolute next-shot time becomes the remaining delay, and on resume it
			// becomes absolute again. Example: paused at 10 with firingTime 10.15 leaves 0.15.
			// Resumed at 25 gives 25.15. A shot already due stays due.
			if (isFiring) {
				firingTime = firingTime - Time.time;
			}
		} else if (!isRunning && isWaveStart) {
			if (isFiring) {
				firingTime = Time.time + firingTime;
			}
			ToggleEnemyRunning (true);
		}
	}
	
	void OnGamePause (bool isPause) {
	}
	
	void OnPowerActivate (Power.SpecialPowerTypes powerType) {
	}
	
	void OnPowerDeactivate (Power.SpecialPowerTypes powerType) {
	}
	
}
