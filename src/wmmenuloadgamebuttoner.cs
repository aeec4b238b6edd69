/*
 * Opens the load-game overlay on the world map base screen when clicked, handing it the world map
 * screen logic and the game world.
 */
using UnityEngine;

public class WMMenuLoadGameButtonER : WidgetEventReceiverWorldMapMenu
{
	#region Functions - Unity event functions
	#endregion	
	
	#region Functions - Event handling
	private void OnClick()
	{							
		// The save button passes null in this same slot.
		SceneOrchestratorScriptRef.AddLoadGameOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen", SaveLoadGameOverlay.OverlayType.LoadGame, 
			_worldMapBaseScreenGameLogic, GameWorldScriptRef);
	}	
	#endregion	
}
