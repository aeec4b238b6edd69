/*
 * A row in the assignments personnel list. Setup fills the base entry and asynchronously loads the
 * image of the employee's assigned element. A click re-reads the employee and shows an information
 * pop-up for cases it refuses: in training, available, or, for astronauts and mission control,
 * already assigned. Otherwise it asks for confirmation, and the Yes handlers close the prompt and
 * hand the click to the base entry's own OnClick.
 */
using UnityEngine;
using DataModel;

public class AssignmentsEmployeeEntry : EmployeeEntry
{
    public UITexture AssociatedMsnCmpImage;

    private AssignmentsPersonnelOverlay.OverlayTypeT _overlayType;
    private Employee _employee;

    /// <summary>
    /// The texture is set only when the GetAssignedElementImage callback fires, so the image can
    /// appear after this method returns; the overlay type stored here later decides which
    /// confirmation OnClick shows.
    /// </summary>
    public void SetEmployeeEntryData(AssetsProvider assetsProvider, Player player, GameWorld gameWorld, PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, Employee employee, GenericPersonnelOverlay genericPersonnelOverlayScriptRef, AssignmentsPersonnelOverlay.OverlayTypeT overlayType)
    {
        SetValues(assetsProvider, player, gameWorld, personnelManager, employeeType, employee, genericPersonnelOverlayScriptRef, -1, true);
        GetAssignedElementImage(employee, employeeType, (Object value) => { AssociatedMsnCmpImage.mainTexture = (Texture)value; });
        _overlayType = overlayType;
    }
    
    protected override void OnClick()
    {
        // The employee is fetched again at click time, so the checks see current state rather than
        // the state when the row was built.
        _employee = GamePlayerScriptRef.Player.GetActiveEmployee(EmployeeType, EmployeeID);
        // The checks run in order and the first match returns, so an employee both in training and
        // available only gets the training message.
        if (_employee.IsInTraining())
        {
            // The message is three localized strings joined around the count of seasons of
            // training remaining, ending with a full stop.
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_EMPLOYEE_UNDERGOING_TRAINING") + " " + _employee.SeasonsInTrainingRemaining + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + ".", OnOKOrNoButtonClicked, true);
            return;
        }    
        if (_employee.IsAvailable())
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_EMPLOYEE_AVAILABLE_FOR_ASSIGNMENTS"), OnOKOrNoButtonClicked, true);
            return;
        }
        // Assigned employees of other types are not stopped here and fall through to the unassign
        // confirmation.
        if ((EmployeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS || EmployeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) && _employee.IsAssigned())
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_EMPLOYEE_ALREADY_ASSIGNED_TO_SCHED_MISSION"), OnOKOrNoButtonClicked, true);
            return;
        }

        // Both overlay types show a Yes/No confirmation. They differ only in the prompt string and
        // in which Yes handler runs; with neither type, a click does nothing.
        if (_overlayType == AssignmentsPersonnelOverlay.OverlayTypeT.AssignmentsAsShownInsideSpaceCenter)
        {
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("UNASSIGN_EMPLOYEE_FROM_CURR_ASSIGNMENT"), GameWorldScriptRef, OnUnassignEmployeeYesButtonClicked, OnOKOrNoButtonClicked, true, false);
            return;
        }

        if (_overlayType == AssignmentsPersonnelOverlay.OverlayTypeT.AssignmentsAsShownOutsideSpaceCenter)
        {
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("UNASSIGN_EMPLOYEE_FROM_CURR_ASSIGNMENT_REALLOCATE"), GameWorldScriptRef, OnYesButtonClicked, OnOKOrNoButtonClicked, true, false);
            return;
        }
    }

    /// <summary>
    /// Closes the confirmation with true before running the base click, so the prompt is gone when
    /// the base handling acts.
    /// </summary>
    private void OnUnassignEmployeeYesButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
        base.OnClick();
    }

    /// <summary>
    /// Same as the unassign handler except that it passes false to RemoveTopmostOverlay.
    /// </summary>
    private void OnYesButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        base.OnClick();
    }

    private void OnOKOrNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
    }
}
