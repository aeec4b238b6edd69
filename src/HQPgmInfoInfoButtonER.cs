/*
 * Opens the historian overlay from whichever info screen the button is linked to. The program info
 * overlay takes precedence and passes its category and program. Otherwise the mission
 * configuration overlay is used, which also passes its configuration ID. With neither set, a click
 * does nothing.
 */
using UnityEngine;

public class HQPgmInfoInfoButtonER : WidgetEventReceiver
{
    public HQPgmInfoOverlay HQPgmInfoOverlayGameLogicScriptRef;
    public MsnCnfgInfoOverlay MsnCnfgInfoOverlay;   

    private void OnClick()
    {
        if (HQPgmInfoOverlayGameLogicScriptRef != null)
        {
            SceneOrchestratorScriptRef.AddHQHistorianOverlayToBaseScreen(HQPgmInfoOverlayGameLogicScriptRef.SelectedPgmCtgID, HQPgmInfoOverlayGameLogicScriptRef.SelectedPgmID);
        }
        else if (MsnCnfgInfoOverlay != null)
        {
            SceneOrchestratorScriptRef.AddHQHistorianOverlayToBaseScreen(MsnCnfgInfoOverlay.SelectedPgmCtgID, MsnCnfgInfoOverlay.SelectedPgmID, MsnCnfgInfoOverlay.SelectedMsnCnfgID);
        }    
    }
}
