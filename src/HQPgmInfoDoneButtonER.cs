/*
 * Done button receiver: a click removes the topmost overlay.
 */
using UnityEngine;

public class HQPgmInfoDoneButtonER : WidgetEventReceiver
{

	private void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}
}
