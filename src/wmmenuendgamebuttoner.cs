/*
 * Asks for confirmation before ending the current game by showing a yes/no pop-up over the world
 * map base screen, with a localised title and message and the two handlers below as callbacks.
 */
using UnityEngine;

public class WMMenuEndGameButtonER : WidgetEventReceiverWorldMapMenu 
{	
	#region Functions - Unity event functions
	#endregion	
	
	#region Functions - Event handling
	private void OnClick()
	{							
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_END_GAME"),
			GameWorldScriptRef,
			OnEndCurrentGameYesButtonClicked, OnEndCurrentGameNoButtonClicked, true, false);
	}
	
	/// <summary>
	/// Yes pops the current scene, passing true for both flags.
	/// </summary>
	private void OnEndCurrentGameYesButtonClicked()
	{
        SceneOrchestratorScriptRef.PopScene(true, true);		
	}	
	
	/// <summary>
	/// No removes the topmost overlay and does nothing else.
	/// </summary>
	private void OnEndCurrentGameNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}		
	#endregion	
}
