// Replacement for the 2D Toolkit plug-in: tk2dSprite and tk2dClippedSprite, sprites whose sorting order is kept as state.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	public int SortingOrder { get; set; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}
