// Replacement for the 2D Toolkit plug-in: tk2dTextMesh, a text label kept as state (nothing is drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}
