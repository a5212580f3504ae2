/*
 * Upgrade button whose enabled state swaps its sprite, turns its collider on or off so clicks
 * register only when enabled, and shows its star group only while enabled.
 */
using UnityEngine;

public class UIUpgradeButton : MonoBehaviour
{
	public int star = 0;
	public WeaponType weaponType;
	public UpgradeLevel upgradeLevel;
	
	public tk2dUIItem uiItem;
	public SpriteRenderer spriteRenderer;
	public GameObject starGroup;
	
	
	public void EnableButton(Sprite enableSprite) {
		spriteRenderer.sprite = enableSprite;
		collider.enabled = true;
		
		if (!starGroup.activeSelf)
			starGroup.SetActive (true);
	}
	
	public void DisableButton(Sprite disableSprite) {
		spriteRenderer.sprite = disableSprite;
		collider.enabled = false;
		
		if (starGroup.activeSelf)
			starGroup.SetActive (false);
	}
	
	
}
