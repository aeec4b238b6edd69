using UnityEngine;

/// <summary>
/// The world map's menu, single-player (save, load, settings, end game, cancel) or multiplayer
/// (return to lobby, surrender, settings, cancel) depending on the prefab. Its buttons are
/// WidgetEventReceiverWorldMapMenu children that need the world map's logic.
/// </summary>
public class WorldMapMenuOverlay : UIScreenOrOverlay
{
	/// <summary>
	/// Hands the world map's logic to every menu button, inactive ones too.
	/// </summary>
	public void SetValues(WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic)
	{
		foreach (WidgetEventReceiverWorldMapMenu menuButton in GetComponentsInChildren<WidgetEventReceiverWorldMapMenu>(true))
		{
			menuButton.SetValues(worldMapBaseScreenGameLogic);
		}
	}
}
