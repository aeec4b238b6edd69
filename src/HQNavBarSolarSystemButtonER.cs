using UnityEngine;

public class HQNavBarSolarSystemButtonER : WidgetEventReceiver
{
    public HQNavBar HQNavBarScriptRef;

    public void OnClick() 
    {
        // None of the navigation bar selection is passed, only a flag and the number of overlays to
        // remove, so the solar system view is rebuilt from scratch.
        SceneOrchestratorScriptRef.AddHQSolarSystemOverlayToBaseScreen(
            true, 1);
    }
}
