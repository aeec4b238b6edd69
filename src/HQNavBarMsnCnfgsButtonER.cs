/*
 * Opens the mission configurations overlay for the nav bar's current category, program and
 * configuration, removing one overlay.
 */
using UnityEngine;

public class HQNavBarMsnCnfgsButtonER : WidgetEventReceiver
{
    public HQNavBar HQNavBar;

    public void OnClick() 
    {
        SceneOrchestratorScriptRef.AddHQMsnCnfgsOverlayToBaseScreen(
            HQNavBar.SelectedSolarSystemElementKind, HQNavBar.SelectedPgmCtgID, HQNavBar.SelectedPgmID,
            HQNavBar.SelectedMsnCnfgID, 1);
    }
}
