/*
 * Tracks a touch on this weapon's UI item and raises the weapon-touch event, true on touch-down
 * and false later. After a touch-down, the first reported touch-up is only recorded; the second
 * one raises the false event and resets. If another weapon raises the event while this one waits
 * for that second release, this one resets and fades its own range sprite out.
 */
using UnityEngine;

/// <summary>
/// Weapon touch. Removes the unconcerned range sprites. But unecessary
/// </summary>
public class WeaponTouch : MonoBehaviour {

    public tk2dUIItem touchItemReference;

    bool isTouched;

    bool isFirstTouchUp;

    #region Update
    private void Update() {
        if (Singleton<GameManager>.Instance.pause || !isTouched) return;

        // The first release after selection only sets isFirstTouchUp; the false event waits for a
        // second release.
        if (Utility.GetTouchUpState() && !isFirstTouchUp && isTouched) {

            isFirstTouchUp = true;

        } else if (Utility.GetTouchUpState() && isFirstTouchUp && isTouched) {
            isFirstTouchUp = false;
            isTouched = false;

            GameEvents.RaiseOnRealWeaponTouch(false, transform);
        }
    }
    #endregion

    #region Enable
    private void OnEnable() {
        touchItemReference.OnDownUIItem += OnTouchWeapon;

        GameEvents.onRealWeaponTouch += OnRealWeaponTouch;
    }
    #endregion

    #region Disable
    private void OnDisable() {
        touchItemReference.OnDownUIItem -= OnTouchWeapon;

        GameEvents.onRealWeaponTouch -= OnRealWeaponTouch;
    }
    #endregion

    #region Touch this weapon
    /// <summary>
    /// on touch started event.
    /// </summary>
    /// <param name="uiItem">Active UI item.</param>
    public void OnTouchWeapon(tk2dUIItem uiItem) {
        if (!isTouched) {
            isTouched = true;

            GameEvents.RaiseOnRealWeaponTouch(true, transform);
        }
    }
    #endregion

    #region Listener for real touch signal
    void OnRealWeaponTouch(bool isTouch, Transform weapon) {

        // Only a weapon that has already seen its first release reacts; events naming itself are
        // skipped.
        if (isTouched && isFirstTouchUp) {
            // Dont make effect by itself.
            if (!weapon.GetInstanceID().Equals(transform.GetInstanceID())) {
                isFirstTouchUp = false;
                isTouched = false;

                GetComponent<Weapon>().ToggleRangeSprite(false);
            }
        }
    }
    #endregion
}
