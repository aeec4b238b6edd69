/*
 * On click, removes the topmost overlay and then tells the construction menu overlay to leave
 * construction mode.
 */
using UnityEngine;

public class WMConstructionMenuExitCnstrModeButtonER : WidgetEventReceiver
{
	public WorldMapConstructionMenuOverlay WorldMapConstructionOverlay;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		WorldMapConstructionOverlay.ExitConstructionMode();
	}
}
