 /*
  * Lets the player pick a target skill level for continuous training. SetValues stores the
  * employee, the speciality and the parent advanced-training overlay, and it must come before
  * Initialize. Initialize reads those values to place the slider at the employee's current skill.
  * The slider works on a 0 to 1 scale; each change converts it to a skill level, stores it as
  * TargetSkillLevel for the OK button and shows it in the label.
  */
 using UnityEngine;

 public class ManagePersonnelPermanentAdvTrainingOverlay : UIScreenOrOverlay
 {
  public UISlider TargetSkillLevelSlider;
  public UILabel TargetSkillLevelValueLabel;
  
  private PersonnelManager.EmployeeTypeT _employeeType;
  private int _employeeID;
  private int _specialityIndex;
  private float _targetSkillLevel;
  private ManagePersonnelAdvTrainingOverlay _managePersonnelAdvTrainingOverlay;
  
  
  public PersonnelManager.EmployeeTypeT EmployeeType
  {
   get { return _employeeType; }
  }
  
  public int EmployeeID
  {
   get { return _employeeID; }
  }
  
  
  public int SpecialityIndex
  {
   get { return _specialityIndex; }
  }
  
  
  public float TargetSkillLevel
  {
   get { return _targetSkillLevel; }
  }
  
  
  public ManagePersonnelAdvTrainingOverlay ManagePersonnelAdvTrainingOverlay
  {
   get { return _managePersonnelAdvTrainingOverlay; }
  }
  
  
  public void SetValues(
   PersonnelManager.EmployeeTypeT employeeType, 
   int employeeID,
   int specialityIndex,
   ManagePersonnelAdvTrainingOverlay managePersonnelAdvTrainingOverlay)
  {
   _employeeType = employeeType;
   _employeeID = employeeID;
   _specialityIndex = specialityIndex;
   _managePersonnelAdvTrainingOverlay = managePersonnelAdvTrainingOverlay;
  }
  
  
  public void Initialize()
  {
   base.Initialize();
   
   // Determine the current skill competency and set the slider to that
   Player player = GamePlayerScriptRef.Player;
   // Scales the current skill to the slider range: a skill of 30 with a maximum of 100 puts the
   // slider at 0.3.
   TargetSkillLevelSlider.value = player.GetActiveEmployee(_employeeType, _employeeID).GetSkillCompetency(_specialityIndex) / GameWorldScriptRef.PersonnelManagerRef.MaxSkillCompetencyValue;
  }
  
  
  public void OnTargetSkillLevelSliderChanged()
  {
   // Reverses the scaling done in Initialize: a slider at 0.75 with a maximum of 100 gives a
   // target of 75.
   _targetSkillLevel = TargetSkillLevelSlider.value * GameWorldScriptRef.PersonnelManagerRef.MaxSkillCompetencyValue;
   TargetSkillLevelValueLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("TARGET_SKILL_LEVEL") + " " + StringsFormatter.GetFloatOneDecimalPlace(_targetSkillLevel);
  }
 }
