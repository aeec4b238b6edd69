/*
 * On click, closes the topmost overlay first and then asks the construction menu overlay to build
 * or upgrade.
 */
using UnityEngine;

public class WMConstructionMenuBuildUpgButtonER : WidgetEventReceiver
{
	public WorldMapConstructionMenuOverlay WorldMapConstructionOverlayScriptRef;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		WorldMapConstructionOverlayScriptRef.BuildOrUpgradeButtonClicked();
	}
}
