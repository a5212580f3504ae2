using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base turret: while unplaced it follows the drag and snaps to a free point on release, then scans
/// its range each frame and calls Fire at a rate of one per shootingThreshold seconds. Subclasses
/// decide what Fire does.
/// </summary>
public class Weapon : ActorMonoBehaviour {

    /// <summary>
    /// Type for the weapon sorting.
    /// </summary>
    public enum EnemySorting {
        NearestToTarget,
        All
    };

    public WeaponType weaponType;                     // Type of the current weapon
    public Transform innerTransform;                // Inner transform of weapon to look aligning purpose
    public LayerMask scanLayer;                     // Layer to find the probable targets
    
    public Upgrade currentUpgrade;                    // Current upgrade form
    [Range(1, 30)]
    public float rotationThreshold;                    // Look to target rotation speed

    /// <summary>
    /// NearestToTarget aims at the single enemy with the smallest distanceFromTarget; All passes
    /// every enemy in range to Fire.
    /// </summary>
    public EnemySorting enemySorting;                 // Enemy sorting type for the targeting

    /// <summary>
    /// When set, each scan raises in-range and out-of-range events for enemies that entered or left
    /// since the last scan. Must be set before Start, which only then creates the lists.
    /// </summary>
    public bool sendInOutNotification;                // Is out and in events, direct statement at the given weapon

    public SpriteRenderer rangeSprite;

    public bool isActive;                           // State of weapon will active
    
    public bool isPlaced;
    [HideInInspector]
    public bool nearToWeaponPlacePoint;


    private Transform _thisTransform;                // Implicit transform

    /// <summary>
    /// Time.time after which the next shot may be armed. During a wave pause it holds the remaining
    /// seconds instead of a timestamp.
    /// </summary>
    private float firingTime;                       // Firing checker
	private bool _isFiring;							// Currrent firing state
    private List<Transform> targetedEnemies = new List<Transform>();  // Targeted enemies to the shoot

    private Collider2D[] scanedTargetColliders;     // Colliders store for the scanned targets
    

    /// <summary>
    /// Starts true so the first enemy in range is shot at once, without waiting a full
    /// shootingThreshold.
    /// </summary>
    private bool readyForFire = true;               // Fire flag state
    private RaycastHit2D hit2D;                     // For debug ray

    private List<Enemy> enemy;                      // Sorted enemy list
    internal UpgradeManager thisUpgradeManager;
    
    public bool isLookToTarget = true;

    private List<Collider2D> passedEnemies;

    private List<Collider2D> lastPassedEnemies;

    private Enemy tempEnemyReference;

    private WeaponPlacePoint weaponPlacePoint;

    private Dragger draggerReference;


    #region Make transform available

    public Transform thisTransform {
        get { return this._thisTransform; }

        set { this._thisTransform = value; }
    }
    #endregion


    /// <summary>
    /// Gets a value indicating whether this GUN fire at target.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is firing; otherwise, <c>false</c>.
    /// </value>
    public bool isFiring {
        get { return _isFiring; }

    }

    #region Awake
    /// <summary>
    /// Unity3D Awake
    /// </summary>
	public override void Awake () {
        base.Awake();

		thisTransform = transform;

        thisUpgradeManager = GetComponent<UpgradeManager>();
        draggerReference = GetComponent<Dragger>();

        rangeSprite.color = Constants.GREEN_COLOR;
	}
    #endregion

    #region Start
    public override void Start() {
        base.Start();

        if (sendInOutNotification) {
            passedEnemies = new List<Collider2D>();
            lastPassedEnemies = new List<Collider2D>();
        }
    }
    #endregion

    #region Enable
    public virtual void OnEnable() {
        // Takes the upgrade from the manager each time the object is enabled, so a pooled or
        // re-enabled weapon picks up the current level and range scale.
        SetUpgrade(thisUpgradeManager.GetCurrentUpgrade(weaponType));
        ToggleDragger(true);
        // The collider stays off while dragging so the unplaced weapon is not hit or touched; it
        // is enabled on placement or manual activation.
        collider2D.enabled = false;

        thisActorHealth.SetInitilaHealth(currentUpgrade.life);

        GameEvents.onRealWeaponTouch += OnRealWeaponTouch;
        GameEvents.onHealthZero += OnHealthZero;
        GameEvents.onWaveStateChange += OnWaveStateChange;
    }
    #endregion

    #region Disable
    public virtual void OnDisable() {
        // Unsubscribes the same handlers OnEnable added, so a disabled or destroyed weapon gets no
        // more static game events.
        GameEvents.onRealWeaponTouch -= OnRealWeaponTouch;
        GameEvents.onHealthZero -= OnHealthZero;
        GameEvents.onWaveStateChange -= OnWaveStateChange;
    }
    #endregion

    #region Update
    /// <summary>
    /// Unity3D Update
    /// </summary>
	public virtual void Update () {
        // Check for weapon placement at the first sight of the weapon instantiation and add weapon to supported weapon point;
        if (!isActive && !isPlaced) {
            // Runs only while dragging. Once placed, isActive and isPlaced are both true and this
            // is skipped.
            CheckForWeaponPlacement();
        }

        if (Singleton<GameManager>.Instance.pause || !isActive || !isPlaced ||
            Singleton<GameManager>.Instance.isCurrentWaveIsPaused) return;        

        ScanForTargets();
        ProcessFire();
	}
    #endregion

    #region OnDrawGizmos
    private void OnDrawGizmos() {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, currentUpgrade.shootingRange);
    }
    #endregion

    #region Fire each weapon
    public virtual void Fire(List<Transform> enemies) {

    }
    #endregion
    #region Set upgrade
    /// <summary>
    /// Sets the upgrade into weapon (>_<)
    /// </summary>
    /// <param name="newUpgrade">New upgrade.</param>
    public void SetUpgrade(Upgrade newUpgrade) {
        this.currentUpgrade = newUpgrade;

        // Set available values
        UpdateRangeSpriteScale(currentUpgrade.shootingRange);        
    }
    #endregion

    #region Repair to full health
    /// <summary>
    /// Repairs current weapon to full health
    /// </summary>
    public void RepairWeapon() {
        thisActorHealth.ResetHealth();
    }
    #endregion

    #region Manualy place weapon
    public void ManualPlaceWeapon() {
        isPlaced = true;
        ToggleDragger(false);
    }
    #endregion

    #region Manualy active weapon
    public void ManualActiveWeapon() {
        isActive = true;
        collider2D.enabled = true;

        StartCoroutine(ChangeRangeSpriteAlpha(0.8f, false));

        if (Singleton<PowerManager>.Instance.shieldPower.isActive) {
            Singleton<PowerManager>.Instance.shieldPower.AddShield(this);
        }
    }
    #endregion

    #region Scan for targets
    private void ScanForTargets() {
        // The enemy list is rebuilt every frame from an overlap circle, so an enemy that dies or
        // leaves the range drops out on the next scan.
        scanedTargetColliders = Physics2D.OverlapCircleAll(thisTransform.position, currentUpgrade.shootingRange, scanLayer);

        if (enemySorting.Equals(EnemySorting.NearestToTarget))
            TargetNearestToTarget(scanedTargetColliders);
        else if (enemySorting.Equals(EnemySorting.All))
            TargetAll(scanedTargetColliders);

        // Firing state depends only on how many colliders are in range, not on aim, so firing can
        // start before the turret has turned to face the target.
        MaintainFiringState(scanedTargetColliders.Length);

        if (sendInOutNotification) {
            SendInOutNotification(scanedTargetColliders);
        }
    }
    #endregion

    #region Target nearest to target
    private void TargetNearestToTarget(Collider2D[] colliders2D) {
        if (colliders2D.Length > 0) {
            // Only cleared when something is in range. With no enemies the old target stays in the
            // list, but isFiring turns false so it is not shot.
            targetedEnemies.Clear();

            if (colliders2D.Length == 1) {
                targetedEnemies.Add(colliders2D[0].transform);

                if (isLookToTarget)
                    LookToTarget(targetedEnemies[0]);
            } else {
                try {
                    // Needs an Enemy component on every scanned collider, or the sort throws a
                    // NullReferenceException, which is logged and rethrown.
                    targetedEnemies.Add(GetEnamy(colliders2D));

                    if (isLookToTarget)
                        LookToTarget(targetedEnemies[0]);
                } catch (System.NullReferenceException) {
                    CustomDebug.Log("There is some break in logic");
                    throw;
                }
            }
        }
    }
    #endregion

    #region Add all targets in the range and target the one of the given range
    /// <summary>
    /// Add all targets in the range and target the one of the
    /// given range
    /// </summary>
    /// <param name="colliders2D">Colliders2 d.</param>
    private void TargetAll(Collider2D[] colliders2D) {
        targetedEnemies.Clear();
        foreach (var item in colliders2D) {
            targetedEnemies.Add(item.transform);
        }

        // Turns toward the first collider returned, which is not necessarily the nearest.
        if (colliders2D.Length > 0 && isLookToTarget)
            LookToTarget(colliders2D[0].transform);
    }
    #endregion

    #region Get Enamy
    private Transform GetEnamy(Collider2D[] colliders2D) {
        // Sort the enemies according to the distance from target
        enemy = new List<Enemy>(colliders2D.Length); // Get capacity

        // Sort the distance from the target
        foreach (Collider2D collider in colliders2D) {
            enemy.Add(collider.GetComponent<Enemy>());
        }

        // Bubble sorting
        enemy = SortEnemyDistances(enemy);

        // After the ascending sort, index 0 holds the smallest distanceFromTarget.
        return enemy[0].transform;
    }
    #endregion

    /// <summary>
    /// Sorts the enemy distances from the targetPoint to nearest one
    /// </summary>
    private List<Enemy> SortEnemyDistances(List<Enemy> enemy) {
        Enemy temp;
        // Each pass moves the largest remaining distance to the end. Four enemies take 3+2+1 = 6
        // comparisons.
        for (int i = enemy.Count - 1; i > 0; i--) {
            for (int j = 0; j <= (i - 1); j++) {
                if (enemy[j].distanceFromTarget > enemy[j + 1].distanceFromTarget) {
                    temp = enemy[j];
                    enemy[j] = enemy[j + 1];
                    enemy[j + 1] = temp;
                }
            }
        }

        return enemy;
    }
    #region Look to targeting object
    /// <summary>
    /// Make object look a given target
    /// </summary>
    /// <param name="target">Target</param>
    void LookToTarget(Transform target) {
        // Rotates by a fraction of the remaining angle each frame, so it eases toward the target
        // and slows as it closes. At rotationThreshold 10 and 60 fps, t is about 0.17 per frame.
        // FromToRotation measures from local up, so the sprite's barrel must point up.
        innerTransform.localRotation = Quaternion.Slerp(innerTransform.localRotation, Quaternion.FromToRotation(Vector3.up, target.position - innerTransform.position), rotationThreshold * Time.deltaTime);
    }
    #endregion

    #region Property
    /// <summary>
    /// Determines, Weapon has any incredible enemy target or no
    /// </summary>
    /// <param name="enemyCount">Enemy count.</param>
    void MaintainFiringState(int enemyCount) {        

        hit2D = Physics2D.Raycast(thisTransform.position, thisTransform.up, 50f);
        CustomDebug.DrawRay(thisTransform.position, thisTransform.up * 50f);

        // Only writes on a change. Any enemy count of one or more means firing.
        if (enemyCount > 0 && !isFiring) {
            _isFiring = true;   // Gun is fireable
        } else if (enemyCount < 1 && isFiring) {
            _isFiring = false;  // Gun is not fireable
        }
    }
    #endregion

    #region
    /// <summary>
    /// Processes the firing is ready or no and let weapon to fir if it's ready
    /// </summary>
    private void ProcessFire() {
        // Re-arms once the cooldown has passed; each shot sets the next deadline from now. Shot
        // at t=5 with threshold 2: re-armed and next allowed after 7.
        if (Time.time > firingTime && !readyForFire) {
            readyForFire = true;
        }

        if (isFiring && readyForFire) {
            firingTime = Time.time + currentUpgrade.shootingThreshold;
            Fire(targetedEnemies);
            readyForFire = false;
        }
    }
    #endregion

    #region Send in and out notification
    /// <summary>
    /// Takes detected enemies that in the weapon range to compare items that in it.
    /// </summary>
    /// <param name="colliders2D">Colliders2 Ds.</param>
    void SendInOutNotification(Collider2D[] colliders2D) {
        // Moves the previous frame's set into lastPassedEnemies before the current set replaces
        // it. The comparison below depends on this order.
        lastPassedEnemies.Clear();      // Clear last time data
        lastPassedEnemies = passedEnemies.Where(collider => collider != null).ToList();  // Clone last time data, less the destroyed ones, inside it

        passedEnemies.Clear();          // Clear last time data
        passedEnemies = colliders2D.OfType<Collider2D>().ToList();   // Clone last time data inside it

        // Send in range notification
        foreach (Collider2D collider in passedEnemies) {
            // An enemy is in range now but was not in the previous frame: raise the enemy-entered
            // event.
            if (!IsEnemyExistInLastPassed(collider.transform.GetInstanceID())) {  // If is not exist
                GameEvents.RaiseOnInRange(this, collider.GetComponent<Enemy>());    // Invoke in event
            }
        }

        foreach (Collider2D collider in lastPassedEnemies) {
            // An enemy was in range in the previous frame but is not now: raise the enemy-left
            // event. This also fires for an enemy that was killed and despawned.
            if (!IsEnemyExistInPassed(collider.transform.GetInstanceID())) {  // If is not exist
                GameEvents.RaiseOnOutOfRange(this, collider.GetComponent<Enemy>());  // Invoke out event
            }
        }
    }
    #endregion

    #region Check is enemy exist in passed
    /// <summary>
    /// Determines whether the specified instance id is exist in the passed list
    /// </summary>
    /// <param name="instanceId">Instance ID.</param>
    private bool IsEnemyExistInPassed(int instanceId) {
        foreach (Collider2D collider in passedEnemies) {
            if (collider.transform.GetInstanceID().Equals(instanceId)) {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Check is enemy exist in last passed
    /// <summary>
    /// Determines whether the specified instance id is exist in the last passed.
    /// </summary>
    /// <param name="instanceId">Instance identifier.</param>
    private bool IsEnemyExistInLastPassed(int instanceId) {
        foreach (Collider2D collider in lastPassedEnemies) {
            if (collider.transform.GetInstanceID().Equals(instanceId)) {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Check for weapon placement
    /// <summary>
    /// Called each frame while dragging. While the finger is down it only tracks whether a valid
    /// point is near. On release it either places the weapon or destroys it.
    /// </summary>
    void CheckForWeaponPlacement() {
        // Check near to point
        weaponPlacePoint = Singleton<GameManager>.Instance.GetNearestWeaponPoint(thisTransform.position);

        // New Input system check mobile
        if (Utility.GetTouchState()) {
            // A negative pointIndex means no free placement point is near.
            if (nearToWeaponPlacePoint && weaponPlacePoint.pointIndex < 0) {
                nearToWeaponPlacePoint = false;
            } else if (!nearToWeaponPlacePoint && weaponPlacePoint.pointIndex >= 0) {
                nearToWeaponPlacePoint = true;
            }
        } else { // If touch up
            if (weaponPlacePoint.pointIndex < 0) { // If it's not near to the point
                // Releasing away from a valid point removes the weapon.
                Destroy(gameObject);    // Destory the weapon
            } else {
                isActive = true;
                isPlaced = true;

                PlaceWeapon();
            }
        }

        UpdateRangeIndicator();
    }
    #endregion

    #region Place weapon
    void PlaceWeapon() {
        ToggleDragger(false);
        collider2D.enabled = true;

        // Animate
        StartCoroutine(PlaceSmoothely(0.4f, weaponPlacePoint.point));
        // Set place point in the manager
        Singleton<GameManager>.Instance.ReportWeaponPlacePoint(weaponPlacePoint, this, true);

        StartCoroutine(ChangeRangeSpriteAlpha(0.8f, false));

        if (Singleton<PowerManager>.Instance.shieldPower.isActive) {
            Singleton<PowerManager>.Instance.shieldPower.AddShield(this);
        }
    }
    #endregion

    #region State checking
    /// <summary>
    /// Updates the range indicator according to the wepon placement states
    /// </summary>
    void UpdateRangeIndicator() {
        if (nearToWeaponPlacePoint) {
            // Only switches between exact red and green. Since Color.Equals also compares alpha, a
            // range sprite whose alpha has faded no longer matches and keeps its colour.
            if (rangeSprite.color.Equals(Constants.RED_COLOR)) {
                rangeSprite.color = Constants.GREEN_COLOR;
            }
        } else if (!nearToWeaponPlacePoint) {
            if (rangeSprite.color.Equals(Constants.GREEN_COLOR)) {
                rangeSprite.color = Constants.RED_COLOR;
            }
        }
    }
    #endregion

    #region Update range sprite's scale
    /// <summary>
    /// Updates the range sprite's scale.
    /// </summary>
    /// <param name="range">Range.</param>
    public void UpdateRangeSpriteScale(float range) {
        // The range sprite's unit size is scaled by the range, so its radius matches the scan
        // circle.
        rangeSprite.transform.localScale = Vector3.one * range;
    }
    #endregion

    #region Toggle dragger's script
    public void ToggleDragger(bool toggleState) {
        if (draggerReference.enabled != toggleState) {
            draggerReference.enabled = toggleState;
        }
    }
    #endregion

    #region Toggle sprite range ui
    public void ToggleRangeSprite(bool isEnable) {
        if (isEnable) {
            StartCoroutine(ChangeRangeSpriteAlpha(0.4f, true));
        } else {
            StartCoroutine(ChangeRangeSpriteAlpha(0.4f, false));
        }
    }
    private IEnumerator ChangeRangeSpriteAlpha(float time, bool toOne) {
        float i = 0f;
        float rate = 1 / time;

        Color rangeSpriteColor = rangeSprite.color;

        while (i < 1) {
            // Uses the manager's realDeltaTime rather than Time.deltaTime, so the fade still runs
            // while game time is paused. time 0.4 gives rate 2.5, about 0.4 s to reach full or
            // zero alpha.
            i += Singleton<GameManager>.Instance.realDeltaTime * rate;

            if (toOne) {
                rangeSpriteColor.a = Mathf.Lerp(0f, 1f, i);
            } else {
                rangeSpriteColor.a = Mathf.Lerp(1f, 0, i);
            }

            rangeSprite.color = rangeSpriteColor;

            yield return 0;
        }
    }
    #endregion

    #region Coroutine - Place weapon smootely
    IEnumerator PlaceSmoothely(float time, Vector3 newPosition) {
        float i = 0f;
        float rate = 1 / time;

        while (i < 1) {
            i += Time.deltaTime * rate;

            // Lerps from the current, already moved position, so the motion eases in more sharply
            // than a straight linear path. It reaches the point once i hits 1.
            thisTransform.position = Vector3.Lerp(thisTransform.position, newPosition, i);

            yield return 0;
        }
    }
    #endregion

    #region Listener - OnRealWeaponTouch
    void OnRealWeaponTouch(bool isTouch, Transform weapon) {
        // The touch event is broadcast to every weapon; only the one touched reacts.
        if (!weapon.GetInstanceID().Equals(thisTransform.GetInstanceID())) {
            return;
        }

        if (Singleton<GameManager>.Instance.isWeaponTouchEnabled) {
            if (isTouch) {
                ToggleRangeSprite(true);
            } else {
                ToggleRangeSprite(false);
            }
        }
    }
    #endregion

    #region Listener - OnHealthZero
    /// <summary>
    /// Destory this weapon if received instnace id is equals
    /// </summary>
    void OnHealthZero(GameActor actor, int transformInstanceId) {
        if (actor.Equals(GameActor.Weapon)) {
            if (thisTransform.GetInstanceID().Equals(transformInstanceId)) {
                // Health-zero events come from all actors, so they are matched by both actor kind
                // and transform id.
                Singleton<GameManager>.Instance.PhysicallyDestoryWeapon(this, true);
            }
        }
    }
    #endregion

    #region On Wave End | By Listener
    public virtual void OnWaveStateChange(bool isWaveStart) {
        /* ==========================================================
                                WAVE PAUSE STATE
        =========================================================== */
        if (!isWaveStart) {
            // On wave pause, turns the absolute deadline into time remaining. Deadline 12, now 10:
            // it stores 2.
            if (_isFiring) {
                firingTime = firingTime - Time.time;
            }
        } else {
            // On resume, turns the stored remainder back into a deadline: 2 from now. This is
            // skipped when not firing at the moment, which leaves a remainder only if one was
            // stored.
            if (isFiring)
                firingTime = Time.time + firingTime;
        }
    }
    #endregion
}
