/*
 * On click, runs the shared world map check with the headquarters name and, if it passes, opens
 * the headquarters screen.
 */
using UnityEngine;

public class WMHQButtonER : WidgetEventReceiverWorldMap
{
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		if (OnClickCommon("'Headquarters'"))
		{
			SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToHeadquarters(true);
		}
	}
}
