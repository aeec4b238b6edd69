/// <summary>
/// On click, opens the R&amp;D mission components overlay for the linked overlay's selected solar
/// system element, program category, program and configuration, passing 1.
/// </summary>
public class HQMsnCnfgsRDMsnCmpButtonER : WidgetEventReceiver
{
    public HQMsnCnfgsOverlay HQMsnCnfgsOverlay;

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddHQRDMsnCmpsOverlayToBaseScreen(
            HQMsnCnfgsOverlay.SelectedSolarSystemElementKind,
            HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID,
            HQMsnCnfgsOverlay.SelectedMsnCnfgID, 1);
    }
}
