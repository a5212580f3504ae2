// Replacement for the 2D Toolkit UI plug-in: tk2dUIToggleButton, an on/off button flipped by a click on its item.
using System;
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	/// <summary>The item whose click flips the toggle; the item on the same object when left empty.</summary>
	public tk2dUIItem uiItem;

	/// <summary>Raised after every flip by a tap or by ExternalButtonToggle (not by setting IsOn).</summary>
	public event Action<tk2dUIToggleButton> OnToggle;

	/// <summary>Setting it changes the state without raising OnToggle.</summary>
	public bool IsOn { get; set; }

	private tk2dUIItem hooked;

	/// <summary>Flips the state and raises OnToggle, as a tap on the button does.</summary>
	public void ExternalButtonToggle()
	{
		IsOn = !IsOn;
		if (OnToggle != null) OnToggle(this);
	}

	void OnEnable()
	{
		Hook();
	}

	void Start()
	{
		Hook();
	}

	void OnDisable()
	{
		Unhook();
	}

	private void Hook()
	{
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		if (hooked == uiItem) return;
		Unhook();
		hooked = uiItem;
		if (hooked != null) hooked.OnClick += ExternalButtonToggle;
	}

	private void Unhook()
	{
		if (hooked != null) hooked.OnClick -= ExternalButtonToggle;
		hooked = null;
	}
}
