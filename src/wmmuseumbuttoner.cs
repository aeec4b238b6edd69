using UnityEngine;

public class WMMuseumButtonER : WidgetEventReceiverWorldMap 
{	
	#region Functions - Event handling
	private void OnClick()
	{						
		//check to see if the frame rate has been dropping			
		if (OnClickCommon("'Museum'") == true) {
			
			SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToMuseum(true, this.GamePlayerScriptRef.Player, this.GameWorldScriptRef.ProgramsManagerRef, 
					this.GameWorldScriptRef.CurrYear, this.GameWorldScriptRef.CurrPeriod); //go to museum
			
		}
	}	
	#endregion	
}
