// Replacement for the 2D Toolkit UI plug-in: tk2dUIScrollbar, a slider whose Value (0..1) raises OnScroll when it changes.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	/// <summary>Raised with the scrollbar whenever Value changes (the host sets Value to move it as a player would).</summary>
	public event Action<tk2dUIScrollbar> OnScroll;

	private float value;

	public float Value
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			if (OnScroll != null) OnScroll(this);
		}
	}
}
