// Replacement for the TouchScript plug-in: SimplePanGesture, a plain component (no panning is simulated).
using UnityEngine;

namespace TouchScript.Gestures.Simple
{
	public class SimplePanGesture : MonoBehaviour
	{
	}
}
