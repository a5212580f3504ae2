/*
 * Freezer weapon whose effect comes from range events rather than from Fire, which does nothing
 * here. When the base scan reports an enemy entering this weapon's range, the enemy is frozen with
 * the upgrade's speedEffector and level and recorded. When it leaves, it is unfrozen and dropped
 * from the record. The base class raises these events only if sendInOutNotification is set. A wave
 * particle, sized by upgrade level, emits while isFiring is true and stops at wave end. When this
 * weapon is reported destroyed, every recorded enemy is unfrozen.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreezerWeapon : Weapon {

    public GameObject bulletPrefab;
    public Animator freezerAnimator;
    public ParticleSystem freezerParticle;
    public ParticleSystem freezerWaveParticle;

    private List<Transform> shootedEnemies;
    private List<Enemy> effectedEnemies;
    private bool isFiringFreeze;

    #region Start
    public override void Start() {
        base.Start();

        shootedEnemies = new List<Transform>();
        effectedEnemies = new List<Enemy>();

        // The wave particle starts off and is switched on by StartFreezeFiring.
        freezerWaveParticle.enableEmission = false;
        freezerWaveParticle.renderer.sortingLayerName = "BuildingMask";
        freezerWaveParticle.renderer.sortingOrder = 6;
    }
    #endregion

    #region Enable
    public override void OnEnable() {
        base.OnEnable();

        GameEvents.onInRange += OnInRange;
        GameEvents.onOutOfRange += OnOutOfRange;
        GameEvents.onWeaponDestroy += OnWeaponDestroy;
    }
    #endregion

    #region Disable
    public override void OnDisable() {
        base.OnDisable();

        GameEvents.onInRange -= OnInRange;
        GameEvents.onOutOfRange -= OnOutOfRange;
        GameEvents.onWeaponDestroy -= OnWeaponDestroy;
    }
    #endregion

    #region Update
    public override void Update() {
        base.Update();

        if (Singleton<GameManager>.Instance.pause || !isActive || Singleton<GameManager>.Instance.isCurrentWaveIsPaused) return;

        if (!isFiring && shootedEnemies.Count > 0) {
            shootedEnemies.Clear();
        }

        if (isFiring && !isFiringFreeze) {
            StartFreezeFiring();
        } else if (!isFiring && isFiringFreeze) {
            StopFreezeFiring();
        }
    }
    #endregion

    #region Fire
    public override void Fire(List<Transform> enemies) {
    }
    #endregion

    #region On Wave End | By Listener
    public override void OnWaveStateChange(bool isWaveStart) {
        base.OnWaveStateChange(isWaveStart);

        if (!isWaveStart && isFiringFreeze) {
            StopFreezeFiring();
        }
    }
    #endregion

    #region Play freeze animation
    public void PlayFreezeAnimation() {
        freezerAnimator.SetTrigger(Constants.FIRE);
    }
    #endregion

    #region Start and stop freeze
    private void StartFreezeFiring() {
        isFiringFreeze = true;

        // Size is chosen only when firing starts, so an upgrade shows at the next start; other
        // levels keep the last size.
        switch (thisUpgradeManager.GetCurrentUpgradeLevel(weaponType)) {
            case 0:
                freezerWaveParticle.startSize = 5f;
                break;
            case 1:
                freezerWaveParticle.startSize = 7f;
                break;
            case 2:
                freezerWaveParticle.startSize = 8.5f;
                break;
        }

        freezerWaveParticle.enableEmission = isFiringFreeze;
    }

    private void StopFreezeFiring() {
        isFiringFreeze = false;
        freezerWaveParticle.enableEmission = isFiringFreeze;
    }
    #endregion

    #region Listener - In and out of range
    private void OnInRange(Weapon weapon, Enemy enemy) {
        // Every weapon with notifications raises these events, so only events naming this weapon
        // are handled.
        if (weapon.Equals(this)) {
            enemy.Freeze(currentUpgrade.speedEffector, thisUpgradeManager.GetCurrentUpgradeLevel(weaponType));
            // The base raises in-range only for an enemy absent from the previous scan, so each
            // entry adds the enemy once.
            effectedEnemies.Add(enemy);
        }
    }

    private void OnOutOfRange(Weapon weapon, Enemy enemy) {
        if (weapon.Equals(this)) {
            enemy.UnFreeze();

            if (effectedEnemies.Contains(enemy)) {
                effectedEnemies.Remove(enemy);
            }
        }
    }
    #endregion

    #region Listener - OnWeaponDestroy
    private void OnWeaponDestroy(Weapon weapon) {
        // Matching is by transform instance ID, so another freezer's destroy event leaves these
        // enemies frozen.
        if (weapon.thisTransform.GetInstanceID().Equals(thisTransform.GetInstanceID())) {
            foreach (Enemy enemy in effectedEnemies) {
                enemy.UnFreeze();
            }
        }
    }
    #endregion
}
