/*
 * Info button on an assignments row: it looks up the row's employee by type and ID at click time
 * and shows the text from GetAssignment in an OK pop-up, which the OK handler closes.
 */
using DataModel;

public class AssignmentsEmployeeEntryInfoButtonER : WidgetEventReceiver
{
    public AssignmentsEmployeeEntry AssignmentsEmployeeEntry;

    private void OnClick()
    {
        string assignmentName = GamePlayerScriptRef.Player.GetActiveEmployee(AssignmentsEmployeeEntry.EmployeeType, AssignmentsEmployeeEntry.EmployeeID).GetAssignment(GameWorldScriptRef);

        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CURRENT_ASSIGNMENT"), assignmentName, OnOKButtonClicked, true);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
