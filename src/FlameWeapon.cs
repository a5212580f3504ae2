/*
 * Flamethrower weapon that damages enemies directly instead of spawning bullets. Each time the
 * base cooldown calls Fire, every transform in the targeted list takes the current upgrade's
 * damage. Particle emission and a looping sound follow the base isFiring flag, change only when
 * that flag changes, and stop early at wave end or on destroy. Lifetime and emission rate are set
 * from the upgrade level on each enable. When an enemy leaves this weapon's range, EnableFire is
 * called on it with the current upgrade level.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlameWeapon : Weapon {

    public ParticleSystem flameParticle;

    private bool isFiringFlame;
    private AudioObject fireAudioObj;

    #region Start
    public override void Start() {
        base.Start();

        // Emission starts off; Update switches it on when the base scan finds a target.
        flameParticle.enableEmission = false;
        flameParticle.renderer.sortingLayerName = "BuildingMask";
        flameParticle.renderer.sortingOrder = 5;
    }
    #endregion

    #region Enable
    public override void OnEnable() {
        base.OnEnable();
        SetFireParticleStatics();

        GameEvents.onInRange += OnInRange;
        GameEvents.onOutOfRange += OnOutOfRange;
    }
    #endregion

    #region Disable
    public override void OnDisable() {
        base.OnDisable();

        GameEvents.onInRange -= OnInRange;
        GameEvents.onOutOfRange -= OnOutOfRange;
    }
    #endregion

    #region Update
    public override void Update() {
        base.Update();

        if (Singleton<GameManager>.Instance.pause || !isActive || Singleton<GameManager>.Instance.isCurrentWaveIsPaused) return;

        // isFiringFlame records what is currently shown, so StartFlameFiring, and its PlaySFX
        // call, runs once per firing run rather than every frame.
        if (isFiring && !isFiringFlame) {
            StartFlameFiring();
        } else if (!isFiring && isFiringFlame) {
            StopFlameFiring();
        }
    }
    #endregion

    #region Destroy
    private void OnDestroy() {
        // Stops the looping sound so its audio object is not left playing after the weapon is
        // gone.
        StopFlameFiring();
    }
    #endregion

    #region Fire
    public override void Fire(List<Transform> enemies) {
        try {
            InstantiateBullet(enemies);
        } catch (System.NullReferenceException) {
            CustomDebug.Log("Code break in " + thisTransform.name);
            throw;
        }
    }
    #endregion

    #region Damage all enemies in range
    private void InstantiateBullet(List<Transform> enemies) {
        // With NearestToTarget sorting the list holds one enemy; with All it holds every enemy in
        // range. For example, a 0.5 s shootingThreshold and 10 damage give an enemy that stays in
        // range for 2 s roughly 40 damage.
        foreach (Transform enemy in enemies) {
            enemy.GetComponent<Health>().OnDamage(currentUpgrade.damagePower);
        }
    }
    #endregion

    #region Start and stop flame
    private void StartFlameFiring() {
        isFiringFlame = true;
        flameParticle.enableEmission = isFiringFlame;

        fireAudioObj = Singleton<SoundManager>.Instance.PlaySFX(Constants.FLAME_LOOP_SFX);
    }

    private void StopFlameFiring() {
        isFiringFlame = false;
        flameParticle.enableEmission = isFiringFlame;

        // Clearing fireAudioObj makes later stop calls, such as wave end followed by destroy, do
        // nothing further.
        if (fireAudioObj != null && fireAudioObj.subItem != null) {
            fireAudioObj.Stop();
            ObjectPoolController.Destroy(fireAudioObj.gameObject);
            fireAudioObj = null;
        }
    }
    #endregion

    #region Particle settings per upgrade level
    private void SetFireParticleStatics() {
        // Levels other than 0 to 2 leave the previous particle values in place.
        switch (thisUpgradeManager.GetCurrentUpgradeLevel(weaponType)) {
            case 0:
                flameParticle.startLifetime = 0.52f;
                flameParticle.emissionRate = 50f;
                break;
            case 1:
                flameParticle.startLifetime = 0.75f;
                flameParticle.emissionRate = 60f;
                break;
            case 2:
                flameParticle.startLifetime = 1.1f;
                flameParticle.emissionRate = 80f;
                break;
        }
    }
    #endregion

    #region On Wave End | By Listener
    public override void OnWaveStateChange(bool isWaveStart) {
        base.OnWaveStateChange(isWaveStart);

        if (!isWaveStart && isFiringFlame) {
            StopFlameFiring();
        }
    }
    #endregion

    #region Listener - In and out of range
    private void OnInRange(Weapon weapon, Enemy enemy) {
    }

    private void OnOutOfRange(Weapon weapon, Enemy enemy) {
        if (weapon.Equals(this)) {
            enemy.EnableFire(thisUpgradeManager.GetCurrentUpgradeLevel(weaponType));
        }
    }
    #endregion
}
