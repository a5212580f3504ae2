// Replacement for the 2D Toolkit UI plug-in: tk2dUIProgressBar, a bar whose fill is kept as Value (0..1).
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
