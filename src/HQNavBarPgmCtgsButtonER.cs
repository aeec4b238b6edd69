/*
 * Opens the program categories overlay for the nav bar's current selection, removing one overlay.
 */
using UnityEngine;

public class HQNavBarPgmCtgsButtonER : WidgetEventReceiver
{
    public HQNavBar HQNavBar;

    public void OnClick() 
    {
        SceneOrchestratorScriptRef.AddHQPgmCtgsOverlayToBaseScreen(
            HQNavBar.SelectedSolarSystemElementKind, HQNavBar.SelectedPgmCtgID, 1);
    }
}
