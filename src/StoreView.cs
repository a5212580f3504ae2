using UnityEngine;

/// <summary>
/// The main store, opened from the menu. It has the same product buttons and prices as the in-game
/// store, so it is that view under its own name.
/// </summary>
public class StoreView : InGameStoreView
{
}
