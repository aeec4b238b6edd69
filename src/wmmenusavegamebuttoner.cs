/*
 * Opens the save-game overlay on the world map base screen when the button is clicked.
 */
using UnityEngine;

public class WMMenuSaveGameButtonER : WidgetEventReceiverWorldMapMenu 
{	
	#region Functions - Unity event functions
	#endregion	
	
	#region Functions - Event handling
	private void OnClick()
	{							
		// Unlike the load button, this passes null for the screen-logic argument and supplies only
		// the game world.
		SceneOrchestratorScriptRef.AddSaveGameOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen", SaveLoadGameOverlay.OverlayType.SaveGame, 
			null, GameWorldScriptRef);
	}	
	#endregion	
}
