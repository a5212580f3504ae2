// Replacement for the 2D Toolkit UI plug-in: tk2dUIItem, a touchable item that raises press, release and click events.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	public bool IsPressed { get; private set; }

	/// <summary>A touch reaches the item only when it is active and enabled and its collider, if any, is enabled.</summary>
	public bool IsTouchable
	{
		get
		{
			Collider itemCollider = GetComponent<Collider>();
			return enabled && gameObject.activeInHierarchy && (itemCollider == null || itemCollider.enabled);
		}
	}

	/// <summary>Host: presses the item (the start of a tap or a drag). False when a touch cannot reach it.</summary>
	public bool SimulateDown()
	{
		if (!IsTouchable)
			return false;
		IsPressed = true;
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
		return true;
	}

	/// <summary>Host: releases a pressed item; it counts as a click when released over the item.</summary>
	public void SimulateRelease(bool overItem = true)
	{
		if (!IsPressed)
			return;
		IsPressed = false;
		if (!overItem || !IsTouchable)
			return;
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
	}
}
