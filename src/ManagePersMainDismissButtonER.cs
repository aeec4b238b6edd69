/*
 * Handles the dismiss button on a personnel entry. It looks up the entry's active employee and
 * asks for confirmation if that employee is in training or available, or if the entry's type is
 * SET; any other employee gets an information popup instead. Confirming dismisses the employee
 * with the current year and period and refreshes the owning list overlay.
 */
using UnityEngine;

//--
public class ManagePersMainDismissButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public EmployeeEntry AvailableEmployeeEntry;

	//-- Private properties
	private Employee _selectedEmployee;

	//----------------------------------------------------------------------
	private void OnClick ()
	{
		// The employee is stored in a field so that the Yes handler, which runs later, dismisses
		// the same one.
		this._selectedEmployee = this.GamePlayerScriptRef.Player.GetActiveEmployee (AvailableEmployeeEntry.EmployeeType, AvailableEmployeeEntry.EmployeeID);

		if (this._selectedEmployee.IsInTraining () || this._selectedEmployee.IsAvailable () || AvailableEmployeeEntry.EmployeeType == PersonnelManager.EmployeeTypeT.SET)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
				GameWorldScriptRef.GetCommonGameWorldOrUIString ("CONFIRMATION"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString ("CONFIRM_DISMISS_EMPLOYEE"),
				GameWorldScriptRef,
				OnDismissPopUpYesButtonClicked, OnDismissPopUpNoButtonClicked, true, false);			
		}
		else
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
				GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString ("FC_AND_CREWS_ASSIGNED_CANNOT_BE_DISMISSED"),
				OnEmployeeUnavailableOKButtonClicked, true);	
		}
	}

	//----------------------------------------------------------------------
	void OnEmployeeUnavailableOKButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (true);
	}
	
	//----------------------------------------------------------------------
	void OnDismissPopUpYesButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (true);
		this.GamePlayerScriptRef.Player.DismissEmployee (_selectedEmployee, AvailableEmployeeEntry.EmployeeType, GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod);
		// The entry's overlay is cast to ManagePersonnelMainOverlay so that its list is redrawn
		// after the dismissal.
		ManagePersonnelMainOverlay overlayScriptRef = AvailableEmployeeEntry.GenericPersonnelOverlay as ManagePersonnelMainOverlay;
		overlayScriptRef.ForceRefreshScreen ();
	}
	
	//----------------------------------------------------------------------
	void OnDismissPopUpNoButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (true);
	}
}
