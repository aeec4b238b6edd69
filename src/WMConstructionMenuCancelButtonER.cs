/*
 * On click, closes the topmost overlay and does nothing else.
 */
using UnityEngine;

public class WMConstructionMenuCancelButtonER : WidgetEventReceiver
{
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
