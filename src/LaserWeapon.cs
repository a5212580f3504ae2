/*
 * Laser weapon that, on each base cooldown shot, spawns one pooled bullet per targeted enemy. Each
 * bullet carries the upgrade's damage and that enemy as target, and each plays the laser sound. A
 * missing prefab is logged and the shot skipped; a null reference is logged with the weapon name
 * and rethrown.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserWeapon : Weapon {

    public GameObject bulletPrefab;

    private Transform bulletClone;
    private Bullet bulletRef;

    #region Fire
    public override void Fire(List<Transform> enemies) {
        try {
            if (bulletPrefab == null) {
                CustomDebug.Log("Bullet prefab not assigned");
                return;
            }

            InstantiateBullet(enemies);
        } catch (System.NullReferenceException) {
            CustomDebug.Log("Code break in " + thisTransform.name);
            throw;
        }
    }
    #endregion

    #region Instantiate bullet
    private void InstantiateBullet(List<Transform> enemies) {
        foreach (Transform enemy in enemies) {
            // Spawned 0.2 units ahead along the turret's up axis, with the turret's rotation.
            bulletClone = PathologicalGames.PoolManager.Pools[Constants.BULLETS_POOL].Spawn(bulletPrefab.transform, thisTransform.position + innerTransform.up * 0.2f, innerTransform.rotation);
            bulletRef = bulletClone.GetComponent<Bullet>();
            bulletRef.damagePower = currentUpgrade.damagePower;
            bulletRef.target = enemy;

            Singleton<SoundManager>.Instance.PlaySFX(Constants.LASER_SFX);
        }
    }
    #endregion
}
