 /*
  * Handles a click on one speciality button in the advanced training overlay. If the employee's
  * skill in that speciality is below the personnel manager's maximum, it shows a three-option
  * confirmation popup. The popup quotes the course length in seasons, the cost, and the projected
  * gain read from the overlay's SpecialtyImprovements. Otherwise it shows an information popup
  * stating the maximum. The three options start a single course, open the continuous-training
  * overlay for this speciality, or cancel.
  */
 using UnityEngine;


 public class ManagePersSndAdvTrSpecButtonER : WidgetEventReceiver
 {
  public ManagePersonnelAdvTrainingOverlay ManagePersonnelAdvTrainingOverlay;
  /// <summary>
  /// Position of this button's speciality; used both as the skill index on the employee and as the
  /// index into SpecialtyImprovements.
  /// </summary>
  public int SpecialityIndex;
  
  
  private void OnClick()
  {
   Employee employee = GamePlayerScriptRef.Player.GetActiveEmployee(ManagePersonnelAdvTrainingOverlay.EmployeeType, ManagePersonnelAdvTrainingOverlay.EmployeeID);
   int numSeasons = employee.NumSeasonsForAdvancedTraining();
   string specName = Employee.GetSkillCompetencyName(
    GameWorldScriptRef,
    ManagePersonnelAdvTrainingOverlay.EmployeeType, 
    SpecialityIndex, false);
    
   // Check whether the skill has not reached the maximum value already
   if (employee.GetSkillCompetency(SpecialityIndex) < GameWorldScriptRef.PersonnelManagerRef.MaxSkillCompetencyValue)
   {
    string confirmMessage = "Do you want to send the selected employee to a single advanced training course for " + numSeasons.ToString() 
     + " seasons in order to improve its '" + specName
     + "' skill at a cost of '" + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(GameWorldScriptRef.PersonnelManagerRef.AdvancedTrainingCost)
     + "?\nThe projected improvement is " 
     + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(ManagePersonnelAdvTrainingOverlay.SpecialtyImprovements[SpecialityIndex]) + ".\n"
     + "Alternatively, you can setup a continuous training scheme, where the employee will be sent to advanced training until a certain level of proficiency is reached.";
    SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
     GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), 
     confirmMessage,
     "Single training course",
     "Set continuous training", 
     "Cancel",
     OnMessagePopupOption1ButtonClicked,
     OnMessagePopupOption2ButtonClicked,
     OnMessagePopupOption3ButtonClicked,
     true,
     true);
   }
   else // Cannot have any more advanced training for the selected employee
   {
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 
     "The selected skill has already reached its maximum value of " 
      + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(GameWorldScriptRef.PersonnelManagerRef.MaxSkillCompetencyValue) 
      + " and it cannot be improved through further training.", 
     OnMessagePopupMaxSkillReachedOKButtonClicked,
     true);
   }
  }
  
  
  /// <summary>
  /// Removes the confirmation popup and then the advanced training overlay before starting the
  /// course. It then refreshes the personnel list without resetting its scrollbars.
  /// </summary>
  private void OnMessagePopupOption1ButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
   ManagePersonnelAdvTrainingOverlay.SendToAdvancedTraining(SpecialityIndex);
   ManagePersonnelAdvTrainingOverlay.ManagePersonnelMainOverlay.ForceRefreshScreenDoNotResetScrollbars();
  }
  
  
  /// <summary>
  /// Leaves the confirmation popup open and pushes the continuous-training overlay on top; that
  /// overlay's OK button later removes all three stacked overlays together.
  /// </summary>
  private void OnMessagePopupOption2ButtonClicked()
  {
   SceneOrchestratorScriptRef.AddManagePersonnelPermanentAdvTrainingOverlayToBaseScreen(
    ManagePersonnelAdvTrainingOverlay.EmployeeType, 
    ManagePersonnelAdvTrainingOverlay.EmployeeID, 
    SpecialityIndex, 
    ManagePersonnelAdvTrainingOverlay);
  }
  
  
  /// <summary>
  /// Removes only the popup, so the advanced training overlay stays open.
  /// </summary>
  private void OnMessagePopupOption3ButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
  }
  
  
  private void OnMessagePopupMaxSkillReachedOKButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
  }
 }
