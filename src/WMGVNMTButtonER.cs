/*
 * On click, opens the public affairs office screen once the shared world map click check passes.
 */
using UnityEngine;

public class WMGVNMTButtonER : WidgetEventReceiverWorldMap 
{
	void OnClick()
	{
		if (OnClickCommon("'Public Affairs Office'"))
		{
			SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPAO(true);
		}
	}
}
