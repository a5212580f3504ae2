using UnityEngine;

/// <summary>
/// A special power's button with the number of that power the player holds. A locked button shows
/// its lock and cannot be clicked.
/// </summary>
public class SpecialPowerButton : MonoBehaviour
{
	public tk2dUIItem uiItem;
	public Power.SpecialPowerTypes powerType;

	public tk2dTextMesh countText;
	public GameObject lockObject;

	public void ToggleLock(bool isLock) {
		lockObject.SetActive(isLock);
		collider.enabled = !isLock;
	}

	public void SetCount(int count) {
		countText.text = count.ToString();
	}
}
