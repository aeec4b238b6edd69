/// <summary>
/// Clicking this button reads the entry's launch index and rocket ID, removes the topmost overlay,
/// and assigns that rocket to the launch slot on the mission configuration overlay, reached through
/// the entry's rocket list overlay.
/// </summary>
public class HQMngeMsnCmpEntrySelectRocketButtonER : WidgetEventReceiver {
    public HQMngeMsnCmpEntry HQMngeMsnCmpEntry;

    private void OnClick() {
        int launchIndex = HQMngeMsnCmpEntry.LaunchIndex;
        string rocketID = HQMngeMsnCmpEntry.MissionComponentID;
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay.HQMsnCnfgsOverlay.SetRocket(launchIndex, rocketID);
    }

}
