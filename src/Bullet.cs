/*
 * Homing projectile taken from the bullets pool. Each unpaused frame it moves straight toward its
 * target and turns its up axis to face it. Once it is within the blast threshold, it damages the
 * target's Health and despawns itself. It also despawns when its target becomes null or when the
 * blast-enemy event names its target. Handlers are attached on pool spawn and detached on pool
 * despawn, so a reused instance holds one subscription at a time.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public LayerMask hitLayer;
    public Transform target;                        // Target to follow

    private Transform _thisTransform;               // Implicit transform
    private float bulletHitDistanceThreshold;
    private RaycastHit2D hit2D;
    private Sprite thisSprite;
    private Vector3 rayOrigin;

    public float distanceFromTarget;
    internal float damagePower;

    [Range(0, 100)]
    public float speed = 20f;

    #region Make transform available
    public Transform thisTransform {
        get { return this._thisTransform; }

        set { this._thisTransform = value; }
    }
    #endregion

    #region Start
    private void Start() {
        thisTransform = transform;
        thisSprite = GetComponent<SpriteRenderer>().sprite;
    }
    #endregion

    #region Enable
    private void OnEnable() {
    }
    #endregion

    #region Disable
    private void OnDisable() {
    }
    #endregion

    #region Pool spawn
    private void OnSpawned() {
        // Starts far from any target, so a small value left from the previous pooled use is not
        // read before the first CheckForBlast.
        distanceFromTarget = 100f;
        GameEvents.onBlastEnemy += OnBlastEnemy;
    }
    #endregion

    #region Pool despawn
    private void OnDespawned() {
        GameEvents.onBlastEnemy -= OnBlastEnemy;
    }
    #endregion

    #region Update
    private void Update() {
        // A missing target despawns the bullet even while the game is paused; a pause alone just
        // freezes it in place.
        if (target == null || Singleton<GameManager>.Instance.pause || Singleton<GameManager>.Instance.isCurrentWaveIsPaused) {
            if (target == null) {
                DestroyBullet();
            }
            return;
        }

        thisTransform.Translate((target.position - thisTransform.position).normalized * speed * Time.deltaTime, Space.World);
        thisTransform.up = (target.position - thisTransform.position).normalized;

        CheckForBlast();
    }
    #endregion

    #region Make damage
    public virtual void MakeDamage(Transform enemy) {
        enemy.GetComponent<Health>().OnDamage(damagePower);
    }
    #endregion

    #region Check for blast
    private void CheckForBlast() {
        distanceFromTarget = Vector2.Distance(target.position, thisTransform.position);

        // The distance is measured in 2D, so any z difference between bullet and target is
        // ignored.
        if (distanceFromTarget <= Constants.BULLET_DESTROY_DISTANCE_THRESHOLD) {
            try {
                MakeDamage(target.transform);
            } catch (System.NullReferenceException) {
                CustomDebug.Log("No health script found on this object");
                throw;
            }

            DestroyBullet();
        }
    }
    #endregion

    #region Destroy bullet
    public void DestroyBullet() {
        // The IsSpawned check lets this run more than once without a second despawn of the same
        // instance.
        if (PathologicalGames.PoolManager.Pools[Constants.BULLETS_POOL].IsSpawned(transform)) {
            PathologicalGames.PoolManager.Pools[Constants.BULLETS_POOL].Despawn(transform);
        }
    }
    #endregion

    #region Listener - OnBlastEnemy
    private void OnBlastEnemy(Transform transformInstance, AlienName alienName) {
        if (target.GetInstanceID().Equals(transformInstance.GetInstanceID())) {
            DestroyBullet();
        }
    }
    #endregion
}
