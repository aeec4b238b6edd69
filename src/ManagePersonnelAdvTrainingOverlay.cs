 /*
  * Shows an employee's specialities for advanced training: button textures, names, current skill
  * values and the projected gain of a course in each. SetValues must run before any button uses
  * the overlay. It stores the employee type, ID and main personnel overlay that the button
  * handlers read back, and it fills SpecialtyImprovements, which the confirmation popup quotes.
  * SendToAdvancedTraining and SentToPermanentAdvancedTraining look the employee up again on each
  * call and pass it to the player along with the personnel manager.
  */
 using UnityEngine;

 public class ManagePersonnelAdvTrainingOverlay : UIScreenOrOverlay
 {
  public UITexture[] SpecialityButtons;
  public UILabel[] SpecialityNamesLabels;
  public UILabel[] SkillsValuesLabels;
  public UILabel[] SkillsProjectedValuesLabels;
  
  private PersonnelManager.EmployeeTypeT _employeeType;
  private int _employeeID;
  private ManagePersonnelMainOverlay _managePersonnelMainOverlay;
  /// <summary>
  /// Holds one projected gain per speciality, written by SetValues; the array has five entries, so
  /// it can store at most five specialities.
  /// </summary>
  private float[] _specialtyImprovements = new float[5];
  
  
  public PersonnelManager.EmployeeTypeT EmployeeType
  {
   get { return _employeeType; }
  }
  
  public int EmployeeID
  {
   get { return _employeeID; }
  }
  
  
  public ManagePersonnelMainOverlay ManagePersonnelMainOverlay
  {
   get { return _managePersonnelMainOverlay; }
  }
  
  
  public float[] SpecialtyImprovements
  {
   get { return _specialtyImprovements; }
  }
  
  
  public void SetValues(
   GameWorld gameWorld,
   PersonnelManager.EmployeeTypeT employeeType, 
   int employeeID,
   Player player,
   ManagePersonnelMainOverlay managePersonnelMainOverlay,
   AssetsProvider assetsProvider, 
   PersonnelManager personnelManager)
  {
   _employeeType = employeeType;
   _employeeID = employeeID;
   _managePersonnelMainOverlay = managePersonnelMainOverlay;
   
   int i;
   for (i = 0; i < SpecialityButtons.Length; i++)
   {
    // Textures arrive through a callback from the assets provider rather than as a return value.
    assetsProvider.GetButtonSpeciality(employeeType, i, delegate(Object _value) 
    {
        SpecialityButtons[i].mainTexture = (Texture)_value;
    });    
   }
   
   // Get speciality names
   string[] specNames = Employee.GetAllSkillsCompetenciesNames(gameWorld, _employeeType, true);
   // Indexes specNames by label position, so the names array needs at least as many entries as
   // there are labels.
   for (i = 0; i < SpecialityNamesLabels.Length; i++)
   {
    SpecialityNamesLabels[i].text = specNames[i];
   } 
   
   // Get values for specialities
   float[] skillsCompetencies = player.GetEmployeeSkillsCompetencies(employeeType, employeeID);
   // The loop is bounded by the number of competencies, so SkillsValuesLabels needs at least that
   // many labels.
   for (i = 0; i < skillsCompetencies.Length; i++)
   {
    SkillsValuesLabels[i].text = StringsFormatter.GetFloatOneDecimalPlace(skillsCompetencies[i]);
   }
   
   // Get the projected improvements after training for all specialities
   for (i = 0; i < SkillsProjectedValuesLabels.Length; i++)
   {
    Employee currentEmployee = player.GetActiveEmployee(employeeType, employeeID);
    // The gain is written straight into _specialtyImprovements[i] through the out parameter, and
    // the label shows the same value to one decimal place.
    player.ComputeProjectedSkillImprovementAfterAdvancedTranining(currentEmployee, i, out _specialtyImprovements[i], personnelManager);
    SkillsProjectedValuesLabels[i].text = StringsFormatter.GetFloatOneDecimalPlace(_specialtyImprovements[i]);
   }
  }
  
  
  public void SendToAdvancedTraining(int specialityIndex)
  {
   Employee employee = GamePlayerScriptRef.Player.GetActiveEmployee(EmployeeType, EmployeeID);
   GamePlayerScriptRef.Player.SendEmployeeToAdvancedTraining(employee, specialityIndex, GameWorldScriptRef.PersonnelManagerRef);
  }
  
  
  public void SentToPermanentAdvancedTraining(int specialityIndex, float targetSkillLevel)
  {
   Employee employee = GamePlayerScriptRef.Player.GetActiveEmployee(EmployeeType, EmployeeID);
   GamePlayerScriptRef.Player.SendEmployeeToPermanentAdvancedTraining(employee, specialityIndex, targetSkillLevel, GameWorldScriptRef.PersonnelManagerRef);
  }
 }
