/*
 * Pops the current scene when the museum back button is clicked.
 */
using UnityEngine;

public class MuseumBackButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.PopScene(true, true);
	}
}
