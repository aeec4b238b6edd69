/*
 * Leaves the assembly building screen by popping the current scene when the back button is
 * clicked.
 */
using UnityEngine;

public class VABMainOverlayBackButtonER : WidgetEventReceiver 
{
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		SceneOrchestratorScriptRef.PopScene(true);
	}
}
