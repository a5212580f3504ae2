// Replacement for the TouchScript plug-in: FullscreenLayer, a plain component (touches reach the game through the host).
using UnityEngine;

namespace TouchScript.Layers
{
	public class FullscreenLayer : MonoBehaviour
	{
	}
}
