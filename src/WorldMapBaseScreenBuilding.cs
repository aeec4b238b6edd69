using UnityEngine;

/// <summary>
/// A space complex building on the world map panel; its background texture shows the building's
/// art for its current state and time of day.
/// </summary>
public class WorldMapBaseScreenBuilding : MonoBehaviour
{
	public UITexture BackgroundSprite;
}
