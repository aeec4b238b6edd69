/*
 * A click closes the topmost overlay.
 */
using UnityEngine;

public class HQSETCancelButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
