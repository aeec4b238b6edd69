/*
 * Holds the world map game logic reference for subclasses; SetValues must be called before they
 * use it.
 */
using UnityEngine;

public class WidgetEventReceiverWorldMapMenu : WidgetEventReceiver 
{
	protected WorldMapBaseScreenGameLogic _worldMapBaseScreenGameLogic;

	public void SetValues(WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic)
	{
		_worldMapBaseScreenGameLogic = worldMapBaseScreenGameLogic;
	}
}
