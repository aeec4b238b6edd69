/*
 * Opens the programs overlay for the nav bar's current category and program, removing one overlay.
 */
using UnityEngine;

public class HQNavBarPgmsButtonER : WidgetEventReceiver
{
    public HQNavBar HQNavBar;

    public void OnClick() 
    {
        SceneOrchestratorScriptRef.AddHQPgmsOverlayToBaseScreen(
            HQNavBar.SelectedSolarSystemElementKind, HQNavBar.SelectedPgmCtgID, HQNavBar.SelectedPgmID, 1);
    }
}
