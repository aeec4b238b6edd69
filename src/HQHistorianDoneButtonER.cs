/*
 * Closes the topmost overlay when this Done button is clicked.
 */
using UnityEngine;

public class HQHistorianDoneButtonER : WidgetEventReceiver
{
	private void OnClick() 
	{
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
