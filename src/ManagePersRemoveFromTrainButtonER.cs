/*
 * Handles a button that takes an employee out of advanced training, after a yes/no confirmation. A
 * click only opens the confirmation overlay. The removal happens in the Yes callback, which finds
 * the active employee from the entry's type and ID and applies the skill update. It then closes
 * the confirmation and opens an OK popup reporting the improvement percentage and the skill name.
 * The No and OK callbacks only close the topmost overlay.
 */
using UnityEngine;

/* ManagePersRemoveFromTrainButtonER */
public class ManagePersRemoveFromTrainButtonER : WidgetEventReceiver
{
	public EmployeeEntry AvailableEmployeeEntry;
	
	/// <summary>
	/// Receives the improvement through the out parameter of the skill update and is then formatted
	/// into the report message; being a field, it keeps the last value between clicks.
	/// </summary>
	private float					_specialtyImprovement;
	
	/// <summary>
	/// Changes nothing by itself; the removal only runs if the player picks the Yes option of this
	/// overlay.
	/// </summary>
	private void						OnClick			()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
																						 GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), 
																						 GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_REMOVE_EMPLOYEE_FROM_ADV_TRAINING"),
																						 GameWorldScriptRef, 
																						 OnRemoveEmployeeFromTrainingYesButtonClicked, 
																						 OnRemoveEmployeeFromTrainingNoButtonClicked, 
																						 true, 
																						 false);
	}
	
	private void	OnRemoveEmployeeFromTrainingYesButtonClicked()
	{
		Player						player = GamePlayerScriptRef.Player;
		Employee					selectedEmployee = player.GetActiveEmployee	(AvailableEmployeeEntry.EmployeeType, 
																				 AvailableEmployeeEntry.EmployeeID);
		// Receives the skill index chosen by the update, which is later turned into a display name
		// for the message.
		int							specialtyText;
		player.UpdateEmployeeSkillsAfterAdvancedTrainingAndSetItsNextState(selectedEmployee,
																		   out specialtyText,
																		   out _specialtyImprovement,
																		   GameWorldScriptRef.PersonnelManagerRef,
																   		   GameWorldScriptRef.spmRandom,
															   			   false,
															   			   true);
		
		
		// The confirmation is closed before the report popup is added, so the report becomes the
		// topmost overlay and its OK handler closes the report, not the confirmation.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
		string						specialtyName	= Employee.GetSkillCompetencyName(GameWorldScriptRef,
																					  AvailableEmployeeEntry.EmployeeType,
																					  specialtyText,
																					  false);
		// The message is the localized prefix, a space, the one-decimal percentage, a space, the
		// second localized string, the skill name, and a closing "'.".
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
											 		  GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 
													  GameWorldScriptRef.GetCommonGameWorldOrUIString("REMOVED_FROM_ADV_TRAINING") + 
													  " " +
													  StringsFormatter.
													  GetPercentageFormattedStringOneDecimalPlace(_specialtyImprovement) + 
													  " " +
													  GameWorldScriptRef.GetCommonGameWorldOrUIString("IN_THE_FOLLOWING_SKILL") +
													  specialtyName + "'.",
											 		  OnEmployeeRemovedFromTrainingOKButtonClicked,
											 		  true);
		
	}
	
	private void	OnRemoveEmployeeFromTrainingNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
	}
	
	private void	OnEmployeeRemovedFromTrainingOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
	}
}
