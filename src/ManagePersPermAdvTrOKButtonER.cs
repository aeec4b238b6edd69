 /*
  * Handles the OK button of the continuous-training overlay. It compares the chosen target with
  * the employee's current skill in the selected speciality. If the target is not higher, it shows
  * an information popup asking for a higher target. Otherwise it starts permanent advanced
  * training, closes the overlay stack and refreshes the personnel screen.
  */
 using UnityEngine;


 public class ManagePersPermAdvTrOKButtonER : WidgetEventReceiver
 {
  public ManagePersonnelPermanentAdvTrainingOverlay ManagePersPermAdvTrainingOverlay;
  
  
  private void OnClick()
  {
   float targetSkillLevel = ManagePersPermAdvTrainingOverlay.TargetSkillLevel;
   int speed = ManagePersPermAdvTrainingOverlay.SpecialityIndex;
   Employee employee = GamePlayerScriptRef.Player.GetActiveEmployee(ManagePersPermAdvTrainingOverlay.EmployeeType, ManagePersPermAdvTrainingOverlay.EmployeeID);
   float currSkillLevel = employee.GetSkillCompetency(speed);
   // Equal values count as too low: with a current skill of 40.0 and a target of 40.0, the popup
   // appears and no training starts.
   if (currSkillLevel >= targetSkillLevel)
   {
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 
     GameWorldScriptRef.GetCommonGameWorldOrUIString("TARGET_LEVEL_BELLOW_CURR")
      + " (" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(currSkillLevel) + ").\n"
      + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLEASE_SELECT_TARGET_VALUE_ABOVE"), 
     OnTargetLevelBelowCurrentSkillLevelOKButtonClicked,
     true);
     return;
   }
   ManagePersPermAdvTrainingOverlay.ManagePersonnelAdvTrainingOverlay.SentToPermanentAdvancedTraining(ManagePersPermAdvTrainingOverlay.SpecialityIndex, ManagePersPermAdvTrainingOverlay.TargetSkillLevel);
   // Pops the three overlays stacked by the speciality button flow: this overlay, the three-option
   // confirmation popup still open beneath it, and the advanced training overlay.
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
   ManagePersPermAdvTrainingOverlay.ManagePersonnelAdvTrainingOverlay.ManagePersonnelMainOverlay.ForceRefreshScreenDoNotResetScrollbars();
  }
  
  
  /// <summary>
  /// Closes only the information popup, leaving the target slider open for another choice.
  /// </summary>
  private void OnTargetLevelBelowCurrentSkillLevelOKButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
  }
 }
