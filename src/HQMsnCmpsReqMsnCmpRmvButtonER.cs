/// <summary>
/// Handles a click on a rocket's remove button. If the overlay's mission configuration is not
/// scheduled, it asks the overlay to remove the rocket at the entry's launch index. Otherwise it
/// shows a small informational pop-up, and that pop-up's OK handler closes the topmost overlay.
/// </summary>
public class HQMsnCmpsReqMsnCmpRmvButtonER : WidgetEventReceiver
{
    public HQMsnCnfgsReqMsnCmpThumbnailEntry HQMsnCnfgsReqMsnCmpThumbnailEntry;

    private void OnClick()
    {
        if (!HQMsnCnfgsReqMsnCmpThumbnailEntry.HQMsnCnfgsOverlay.IsMissionConfigurationScheduled)
            HQMsnCnfgsReqMsnCmpThumbnailEntry.HQMsnCnfgsOverlay.RemoveRocket(HQMsnCnfgsReqMsnCmpThumbnailEntry.LaunchIndex);
        else
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                GameWorldScriptRef.GetCommonGameWorldOrUIString("ROCKETS_SCHEDULED_MSNS_CANNOT_BE_REMOVED"),
                OnOKButtonClicked, false);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
