/*
 * Bullet whose arrival at its target deals no Health damage.
 */
using UnityEngine;

public class FreezerBullet : Bullet {

    private Enemy targetedEnemy;
    internal float speedEffector;

    #region Make damage
    public override void MakeDamage(Transform enemy) {
    }
    #endregion
}
