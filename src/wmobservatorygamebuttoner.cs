using UnityEngine;

public class WMObservatoryGameButtonER : WidgetEventReceiverWorldMap
{	
	#region Functions - Event handling
	private void OnClick()
	{				
		//check to see if the frame rate has been dropping					
		if (OnClickCommon("'Observatory'") == true) {
			
			SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToObservatory(true, this.GamePlayerScriptRef.Player, this.GameWorldScriptRef.ProgramsManagerRef, 
				this.GameWorldScriptRef.CurrYear, this.GameWorldScriptRef.CurrPeriod); //go to observatory			
		}
	}	
	
	/// <summary>
	/// Closes the topmost overlay, the same as the other popup handlers.
	/// </summary>
	private void OnNotEnoughPersonnelOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);			
	}
	#endregion	
}
