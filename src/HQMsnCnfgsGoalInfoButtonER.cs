/// <summary>
/// On click, takes the goal ID from the linked goal entry and shows a small OK pop-up titled with
/// the goal's name and holding its description. OK removes the topmost overlay.
/// </summary>
public class HQMsnCnfgsGoalInfoButtonER : WidgetEventReceiver
{
    public HQMsnCnfgsGoalEntry HQGoalEntryScriptRef;

    private void OnClick()
    {
        var goalID = HQGoalEntryScriptRef.GoalID;
        var goalsManager = GameWorldScriptRef.GoalsManagerRef;
        var infoMessage = goalsManager.GetGoalDescription(goalID);
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", goalsManager.GetGoalName(goalID),
            infoMessage,
            OnOKButtonClicked, true);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
    }
}
