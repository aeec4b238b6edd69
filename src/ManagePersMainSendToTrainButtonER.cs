/*
 * Decides whether a personnel entry may go to advanced training and, if so, opens the
 * advanced-training overlay for it. Mission control and astronaut entries face up to three checks
 * in order: whether the employee is assigned, whether an astronaut is in a rest season, and
 * whether the player reports a deficit if the employee leaves. The first check that fails shows an
 * information popup and stops, and that popup's OK handler only closes it. Entries of any other
 * type skip the checks.
 */
using UnityEngine;

//--
public class ManagePersMainSendToTrainButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public EmployeeEntry AvailableEmployeeEntry;

	//----------------------------------------------------------------------
	void OnClick ()
	{
		bool proceedToAdvTraining = true;
		// Only these two types are checked; for every other type, proceedToAdvTraining stays true.
		if (AvailableEmployeeEntry.EmployeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL || AvailableEmployeeEntry.EmployeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			if (AvailableEmployeeEntry.Employee.IsAssigned ())
			{
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("EMPLOYEES_ASSIGNED_CANNOT_BE_SENT_ADV_TRAINING"),
					OnNotEnoughPersonnelOKButtonClicked, true);
				
				proceedToAdvTraining = false;
			}
			else if (AvailableEmployeeEntry.EmployeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS && (AvailableEmployeeEntry.Employee as AstronautEmployee).IsInRestSeason ())
			{
				// The cast to AstronautEmployee is reached only for astronaut entries, because the
				// type test comes first in the condition. The message joins a plural crew label
				// chosen by the player's space agency with the rest-season text.
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("FLIGHT_CREW_TYPE_PLURAL-" + GamePlayerScriptRef.Player.SpaceAgency.ToString ()) + " " + this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("REST_SEASON_ADV_TRAINING"),
					OnNotEnoughPersonnelOKButtonClicked, true);
				
				proceedToAdvTraining = false;
			}
			else if (GamePlayerScriptRef.Player.WillSendingEmployeeToAdvTrainingOrDismissingItProduceADeficit (this.GameWorldScriptRef.MissionsConfigurationsManagerRef,
				                this.GameWorldScriptRef.MissionAssignmentsManagerRef,
				                this.GameWorldScriptRef.MissionsSimulationsManagerRef,
				                this.GameWorldScriptRef.GoalsManagerRef,
				                AvailableEmployeeEntry.EmployeeType))
			{
				// The deficit check runs only if the two earlier checks passed; it receives the
				// mission configuration, assignment, simulation and goal managers along with the
				// entry's type.
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
					this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("EMPLOYEE_SHORTAGE_IF_SENT_TO_ADV_TRAINING"),
					OnNotEnoughPersonnelOKButtonClicked, true);
				
				proceedToAdvTraining = false;
			}
		}

		if (proceedToAdvTraining)
		{
			DisplaySendPersonnelToAdvTrainingOverlay ();
		}
	}

	//----------------------------------------------------------------------
	private void OnNotEnoughPersonnelOKButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (true);	
	}

	//----------------------------------------------------------------------
	void OnNotEnoughPersonnelYesButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
		
		//-- Display send personnel to Adv training overlay
		DisplaySendPersonnelToAdvTrainingOverlay ();
	}
	
	//----------------------------------------------------------------------
	void OnNotEnoughPersonnelNoButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
	}

	//----------------------------------------------------------------------
	void DisplaySendPersonnelToAdvTrainingOverlay ()
	{
		// The entry's overlay is cast to ManagePersonnelMainOverlay and passed to the training
		// overlay with the employee's type and ID.
		ManagePersonnelMainOverlay overlayScriptRef = AvailableEmployeeEntry.GenericPersonnelOverlay as ManagePersonnelMainOverlay;
		this.SceneOrchestratorScriptRef.AddSendPersonnelToAdvTrainingOverlayToBaseScreen (this.GameWorldScriptRef, AvailableEmployeeEntry.EmployeeType, AvailableEmployeeEntry.EmployeeID, this.GamePlayerScriptRef.Player, overlayScriptRef, this.AssetsProviderScriptRef, this.GameWorldScriptRef.PersonnelManagerRef);
	}
}
