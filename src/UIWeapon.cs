/*
 * Weapon entry that tints itself and stops taking clicks when disabled, with a lock state that
 * keeps it disabled until unlocked.
 */
using UnityEngine;

public class UIWeapon : MonoBehaviour
{
	public int weaponPrice = 0;
	
	public tk2dTextMesh weaponPriceText;
	
	public SpriteRenderer spriteRenderer;
	public Color disableColor;
	
	public GameObject lockObject;
	
	public bool isLocked = false;
	public bool isEnabled { get { return collider.enabled; } }
	
	public void EnableWeapon() {
		if (!isLocked) {
			spriteRenderer.color = Constants.WHITE_COLOR;
			collider.enabled = true;
		}
	}
	
	
	public void DisableWeapon() {
		if (!isLocked) {
			spriteRenderer.color = disableColor;
			collider.enabled = false;
		}
	}
	
	public void SetLock() {
		// Disabling runs before isLocked is set, because DisableWeapon does nothing once locked.
		DisableWeapon ();
		isLocked = true;
		lockObject.SetActive (true);
	}
	
	public void SetUnLock() {
		// Cleared first so EnableWeapon below is not skipped.
		isLocked = false;
		lockObject.SetActive (false);
		EnableWeapon ();
	}
}
