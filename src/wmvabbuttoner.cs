using UnityEngine;

public class WMVABButtonER : WidgetEventReceiverWorldMap
{	
	#region Functions - Event handling
	private void OnClick()
	{			
		//check to see if the frame rate has been dropping			
		if (OnClickCommon("'Vehicle Assembly Building'") == true) {
					
			SceneOrchestratorScriptRef.PushSceneInGameScreenAndAddVABMainOverlayToBaseScreen(); //go to vehicle assembly building
			
		}
	}	
	#endregion	
}
