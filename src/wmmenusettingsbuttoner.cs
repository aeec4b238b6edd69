/*
 * Opens the preferences overlay on top of the world map base screen when the button is clicked.
 */
using UnityEngine;

public class WMMenuSettingsButtonER : WidgetEventReceiverWorldMapMenu 
{	
	#region Functions - Unity event functions
	#endregion	
	
	#region Functions - Event handling
	private void OnClick()
	{							
		SceneOrchestratorScriptRef.AddPreferencesOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen");
	}				
	#endregion	
}
