/*
 * Handles back in the mission components view. It either pops the whole scene or only removes the
 * topmost overlay, as the overlay's stored flag says.
 */
using UnityEngine;

public class VABMsnCmpsBackButtonER : WidgetEventReceiver
{
	public VABMsnCmpsOverlay VABMsnCmpsOverlay;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		if (VABMsnCmpsOverlay.MustPopSceneWhenBackButtonIsPressed)
		{
			SceneOrchestratorScriptRef.PopScene(true);
		}
		else
		{
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);			
		}
	}
}
