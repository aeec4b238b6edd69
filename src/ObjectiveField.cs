using System;
using System.Xml;
using System.Collections.Generic;

//Obfuscator: Name Change Ready
#pragma warning disable 414

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFAchieveSetOfGoals class is a derived objective field used to determine if the player has reached
/// a set of goals in a campaign.
/// </summary>
public class CampaignOFAchieveSetOfGoals : CampaignObjectiveField
{
	//Nested Classes
	#region NESTED
    //Public Fields
	#region PUBLIC	
	public enum LogicalOperationT {OR, AND}//The logical operation to perform when evaluating the goals.
	#endregion
	#endregion
	
	//Private Fields
    #region Field Region
	private LogicalOperationT _logicalOperation;//The logical operation to perform when evaluating the goals.
	/// <summary>
	/// Order is kept: ToString lists the goals in this order and SaveData numbers them GoalID0,
	/// GoalID1, and so on.
	/// </summary>
	private List<string> _goalsIDs = new List<string>();
    #endregion
	
    #region Constructor
	public CampaignOFAchieveSetOfGoals(){}
	/// <summary>
	/// Initializes a new instance of the <see cref="CampaignOFAchieveSetOfGoals"/> class with a single goal.
	/// </summary>
	/// <param name='goalID'>
	/// A goal id
	/// </param>
	public CampaignOFAchieveSetOfGoals(string goalID)
	{
		this._goalsIDs.Add(goalID);
		// With a single goal AND and OR give the same result; LoadData also resets a single-goal
		// field to AND.
		this._logicalOperation = CampaignOFAchieveSetOfGoals.LogicalOperationT.AND; //Doesn't matter, there is only one goal
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="CampaignOFAchieveSetOfGoals"/> class.
	/// </summary>
	/// <param name='goalsIDs'>
	/// Goal identifiers.
	/// </param>
	/// <param name='logicalOperation'>
	/// The logical operation to perform when evaluating the goals.
	/// Possibilities:
	/// AND - All of the goals have to be achieved in order for this goal field to return true in the "Has Been Accomplished" method.
	/// OR - At least 1 of the goals have to be achieved in order for this goal field to return true in the "Has Been Accomplished" method.
	/// </param>
	public CampaignOFAchieveSetOfGoals(List<string> goalsIDs, CampaignOFAchieveSetOfGoals.LogicalOperationT logicalOperation) 
	{
		// Copies the IDs into this field's own list, so later changes to the caller's list do not
		// affect it.
		foreach (string goal in goalsIDs)
			this._goalsIDs.Add (goal);
		
		this._logicalOperation = logicalOperation;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
		public List<string> GoalsIDs
			{
				get{return this._goalsIDs;}
			} 
			public CampaignOFAchieveSetOfGoals.LogicalOperationT LogicalOperation 
			{
				get{return this._logicalOperation;}
				set{this._logicalOperation = value;}
			} 
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines whether this goal field has been accomplished 
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to check who it has already completed the selected goals
	/// </param>
	//Doubt that I'm using the gameWorld object for this method...
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		//If the goal is a "OR" goal, then return true as soon as a goal that has been achieved is found.
		if (this._logicalOperation == CampaignOFAchieveSetOfGoals.LogicalOperationT.OR) 
		{
			// OR with an empty goal list never finds a match and returns false.
			foreach (string goal in this._goalsIDs)
			{
				// A goal counts as met whenever HasAchievedOrCancelledGoal reports true for it.
				if (player.HasAchievedOrCancelledGoal(goal) == true)
					return true;
			}
			
			return false;

		}//if (this._logicalOperation == CampaignOFAchieveSetOfGoals.LogicalOperationT.OR) 
		//Else, this is an "AND" goal, so return true on the end only if all the goals have been achieved
		else if (this._logicalOperation == CampaignOFAchieveSetOfGoals.LogicalOperationT.AND) 
		{
			// AND with an empty goal list has nothing to fail and returns true.
			foreach (string goal in this._goalsIDs)
			{
				if (player.HasAchievedOrCancelledGoal(goal) == false)
					return false;
			}
			
			return true;
		}
		else
			return false;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the stored goals names.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{
		GoalsManager goalsManagerRef = gameWorld.GoalsManagerRef;

		// Example with two goals and AND: "Achieve all the following goal(s): 'A', 'B'." With one
		// goal the "all"/"any of" word is left out.
		string finalString = "Achieve ";

		if (this._goalsIDs.Count > 1)
			finalString += this._logicalOperation == CampaignOFAchieveSetOfGoals.LogicalOperationT.AND ? "all " : "any of ";

		finalString += "the following goal(s): ";
		
		int i = 0;
		// The loop stops before the last ID so that one ends with a period instead of a comma; at
		// least one ID is needed, since with none the final lookup indexes -1 and throws.
		for (;i < this._goalsIDs.Count - 1; i++)
			finalString += "'" + goalsManagerRef.GetGoalName(this._goalsIDs[i]) + "', ";
		
		finalString += "'" + goalsManagerRef.GetGoalName(this._goalsIDs[i]) + "'.";
		
		return finalString;
	}
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// The count is written first because LoadData reads it to know how many GoalIDn attributes
		// follow.
		level.SetAttribute("NumGoalsIDs", this._goalsIDs.Count.ToString());
		//Save each str
		for (int i = 0; i < this._goalsIDs.Count; i++)
		{
			// Attribute names are built from the position, so GoalID0 to GoalID(n-1) must all
			// exist for LoadData.
			level.SetAttribute("GoalID" + i.ToString(), this._goalsIDs[i]);
		}
		// Always written, but LoadData reads it back only when there is more than one goal.
		level.SetAttribute ("LogicalOperation", this._logicalOperation.ToString ());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// Every attribute read here must be present; a missing one makes InnerText throw
		// NullReferenceException, and a non-numeric count throws FormatException.
		int numGoalsIDs = int.Parse (((XmlNode)(xmlNode.Attributes["NumGoalsIDs"])).InnerText);
		//Loads each string and associated info
		for (int i = 0; i < numGoalsIDs; i++)
		{
			// Appends to whatever the list already holds, so load into a newly built instance to
			// get exactly the saved goals.
			this._goalsIDs.Add (((XmlNode)(xmlNode.Attributes["GoalID" + i.ToString()])).InnerText);
		}
		// Enum.Parse needs the member name exactly as SaveData wrote it, so renaming an enum
		// member stops older saves from loading.
		if (numGoalsIDs > 1)
			this._logicalOperation = (CampaignOFAchieveSetOfGoals.LogicalOperationT)Enum.Parse (typeof(CampaignOFAchieveSetOfGoals.LogicalOperationT), ((XmlNode)(xmlNode.Attributes["LogicalOperation"])).InnerText);
		else//Doesn't matter, there is a single goal
			this._logicalOperation = CampaignOFAchieveSetOfGoals.LogicalOperationT.AND;

	}
	#endregion
    #endregion
}

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFAgencyFunds is a derived objective field used to determine if the player 
/// the reached the minimum amount of cash in the campaign
/// </summary>
public class CampaignOFAgencyFunds : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private float _minTargetFunds;//The minimum amount of funds the player needs in order to complete the objective. 
    #endregion
	
    #region Constructor
	public CampaignOFAgencyFunds(){}
	public CampaignOFAgencyFunds(float minTargetFunds){this.MinTargetFunds = minTargetFunds;}
    #endregion
	
    //Property Region
    #region PROPERTY
			public float MinTargetFunds
			{
				get{return this._minTargetFunds;}
				set{this._minTargetFunds = value;}
			} 
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines whether this goal field has been accomplished 
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to check agency fund levels.
	/// </param>
	//Doubt that I'm using the gameWorld object for this method...
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		// Inclusive: funds exactly equal to the target count as accomplished.
		return player.Funds >= this._minTargetFunds;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// Not used for this class.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{
		return "Keep the agency funds over $'" + this._minTargetFunds + ".";
	}
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// float.ToString and float.Parse both use the current culture, so a save reloads correctly
		// only under a culture with the same decimal separator.
		level.SetAttribute("MinTargetFunds", this.MinTargetFunds.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		this.MinTargetFunds = float.Parse (((XmlNode)(xmlNode.Attributes["MinTargetFunds"])).InnerText);
	}
	#endregion
    #endregion

}

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFEmployeesSkillset is a derived objective field used to determine
/// if the player has created a set of employees that have a certain skillset
/// </summary>
public class CampaignOFEmployeesSkillset : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private PersonnelManager.EmployeeTypeT _employeeType;
	private int _skillIndex;
	private int _minCompetency;
	private int _minNumEmployees;
    #endregion
	
    #region Constructor
	public CampaignOFEmployeesSkillset(){}
	public CampaignOFEmployeesSkillset(PersonnelManager.EmployeeTypeT employeeType, int skillIndex, int minCompetency, int minNumEmployees)
	{
		this.EmployeeType = employeeType;
		this.SkillIndex = skillIndex;
		this.MinCompetency = minCompetency;
		this.MinNumEmployees = minNumEmployees;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
        public PersonnelManager.EmployeeTypeT EmployeeType 
        {
            get{return this._employeeType;}
            set{this._employeeType = value;}
        }
		public int SkillIndex
		{
			get{return this._skillIndex;}
			set{this._skillIndex = value;}
		}
        public int MinCompetency
        {
			get{return this._minCompetency;}
			set{this._minCompetency = value;}
        }
        public int MinNumEmployees
        {
            get{return this._minNumEmployees;}
            set{this._minNumEmployees = value;}
        } 	
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
    #endregion
	
	/// <summary>
	/// Determines if the goal field has been accomplished.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the goal has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to evaluate for the goal.
	/// </param>
	/// <param name='gameWorld'>
	/// Not used for this class.
	/// </param>
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		// Only active employees of the chosen group are considered.
		List<Employee> employeesPool = player.GetAllActiveEmployeesFromGroup(this._employeeType);
		
		//Iterate through the active employees
		int count = 0;
		foreach (Employee employee in employeesPool)
		{
			// Inclusive threshold: a competency equal to MinCompetency counts.
			if (employee.GetSkillCompetency (this._skillIndex) >= this._minCompetency)
			{
				count++;
				// Returns as soon as enough employees qualify. Example: MinNumEmployees 3,
				// MinCompetency 70, competencies 80, 40, 75, 90 gives true at the fourth employee.
				if (count == this._minNumEmployees)
					return true;
			}
		}
		
		return false;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{
		// An employee type other than the three listed adds no group name to the text.
		string s = "Have at least " + this._minNumEmployees.ToString () + " employee(s) from ";
		//Name of the employee group
		switch(this._employeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS:
			s += "the Astronaut Corps";
			break;
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL:
			s += "Mission Control";
			break;
		case PersonnelManager.EmployeeTypeT.SET:
			s += "the SET group";
			break;

		}		
				
		// Example: "Have at least 2 employee(s) from Mission Control develop their 'X' skill to a
		// minimum of 60%." MinCompetency is shown as a percentage.
		s += " develop their '" + Employee.GetSkillCompetencyName (gameWorld, this._employeeType, this._skillIndex, false) + 
				 "' skill to a minimum of " + this._minCompetency.ToString () + "%.";
		
		return s;
	}	
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// The employee type is saved by enum name, and LoadData parses it by that name, so
		// renaming a member stops older saves from loading.
		level.SetAttribute("EmployeeType", this.EmployeeType.ToString());
		level.SetAttribute("SkillIndex", this.SkillIndex.ToString());
		level.SetAttribute("MinCompetency", this.MinCompetency.ToString());
		level.SetAttribute("MinNumEmployees", this.MinNumEmployees.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// Every attribute must be present; a missing one throws NullReferenceException, a bad
		// number FormatException, and an unknown name ArgumentException.
		this.EmployeeType = (PersonnelManager.EmployeeTypeT)Enum.Parse (typeof(PersonnelManager.EmployeeTypeT), ((XmlNode)(xmlNode.Attributes["EmployeeType"])).InnerText);
		
		this.SkillIndex = int.Parse (((XmlNode)(xmlNode.Attributes["SkillIndex"])).InnerText);

		this.MinCompetency = int.Parse (((XmlNode)(xmlNode.Attributes["MinCompetency"])).InnerText);

		this.MinNumEmployees = int.Parse (((XmlNode)(xmlNode.Attributes["MinNumEmployees"])).InnerText);
	}
	#endregion

}

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFMsnCmpRel is a derived objective field used to determine if
/// the player has achieved a set of reliability levels in the specified mission 
/// components.
/// </summary>
public class CampaignOFMsnCmpRel : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private float _targetReliability;//The targeted reliability levels of the specified mission components. 
	/// <summary>
	/// Order is kept for ToString and for the MissionComponentIDn attribute numbering in SaveData.
	/// </summary>
	private List<string> _missionComponentIDs = new List<string>();
    #endregion
	
    #region Constructor
	public CampaignOFMsnCmpRel(){}
	public CampaignOFMsnCmpRel(List<string> missionComponentIDs, float targetReliability) 
	{
		// Copies the IDs, so later changes to the caller's list do not affect this field.
		foreach (string mcID in missionComponentIDs)
			this._missionComponentIDs.Add (mcID);
		
		this.TargetReliability = targetReliability;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
			public float TargetReliability
			{
				get{return this._targetReliability;}
				set{this._targetReliability = value;}
			} 
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines if the goal field has been accomplished.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the goal has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to evaluate for the goal.
	/// </param>
	//Doubt that I'm using the gameWorld object for this method...
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		//If even a single designated mission component is below the target reliability, return false.
		foreach (string mcID in this._missionComponentIDs)
		{
			// Strictly below fails; a reliability equal to the target passes. An empty ID list
			// returns true.
			if (player.GetMissionComponentCurrReliability (mcID) < this._targetReliability)
				return false;
		}
		
		return true;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{
		MissionComponentsManager mcMang = gameWorld.MissionComponentsManagerRef;
		
		string s = string.Empty;
		// Example with target 90 and two components: "Keep the reliability of the following
		// mission component(s) above %90: A, B."
		s += "Keep the reliability of the following mission component(s) above %" + this._targetReliability + ": ";
		int i = 0;
		// The last name gets a period instead of a comma; at least one ID is needed, since with
		// none the final lookup indexes -1 and throws.
		for (; i < this._missionComponentIDs.Count - 1; i++)
			s += mcMang.GetMissionComponentName (this._missionComponentIDs[i]) +  ", " ;

		s += mcMang.GetMissionComponentName (this._missionComponentIDs[i]) +  "." ;

		return s;
	}	
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// The count comes first because LoadData uses it to know how many MissionComponentIDn
		// attributes to read.
		level.SetAttribute("NumMissionComponentsIDs", this._missionComponentIDs.Count.ToString());
		//Save each str
		for (int i = 0; i < this._missionComponentIDs.Count; i++)
		{
			level.SetAttribute("MissionComponentID" + i.ToString(), this._missionComponentIDs[i]);
		}

		level.SetAttribute("TargetReliability", this.TargetReliability.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// All attributes must be present; a missing one throws NullReferenceException. New IDs are
		// appended to the existing list, so load into a fresh instance.
		int numMissionComponentsIDs = int.Parse (((XmlNode)(xmlNode.Attributes["NumMissionComponentsIDs"])).InnerText);
		//Loads each string and associated info
		for (int i = 0; i < numMissionComponentsIDs; i++)
		{
			this._missionComponentIDs.Add (((XmlNode)(xmlNode.Attributes["MissionComponentID" + i.ToString()])).InnerText);
		}

		// Parsed with the current culture, matching the ToString used in SaveData.
		this.TargetReliability = float.Parse (((XmlNode)(xmlNode.Attributes["TargetReliability"])).InnerText);
	}
	#endregion
    #endregion

}

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFMsnCmpRelSETSkill is a derived objective field used to determine if
/// the player has achieved a set of number of mission components that are associated to a
/// specifeid SET skill with equal or higher reliability to specified value. The number of 
/// mission components (no less number that specified) with designated reliability value is 
/// computed on top of all the mission components associated with the designated SET skill. 
/// Example: "Keep the reliability of at least 3 mission component(s) associated with the following SET skill: 
/// 'Structures Design' above of %90."
/// </summary>
public class CampaignOFMsnCmpRelSETSkill : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private SETEmployee.SETEmployeeSkillT _associatedSETSkill;
	private float _targetReliability;//The targeted reliability levels of the specified mission components. 
	private int _minNumMissionComponents;
    #endregion
	
    #region Constructor
	public CampaignOFMsnCmpRelSETSkill(){}
	public CampaignOFMsnCmpRelSETSkill(SETEmployee.SETEmployeeSkillT associatedSETSkill, float targetReliability, int minNumMissionComponents) 
	{
		this.AssociatedSETSkill = associatedSETSkill;
		this.TargetReliability = targetReliability;
		this.MinNumMissionComponents = minNumMissionComponents;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
			public SETEmployee.SETEmployeeSkillT AssociatedSETSkill
			{
				get{return this._associatedSETSkill;}
				set{this._associatedSETSkill = value;}
			} 
			public float TargetReliability
			{
				get{return this._targetReliability;}
				set{this._targetReliability = value;}
			} 
			public int MinNumMissionComponents 
			{
				get{return this._minNumMissionComponents;}
				set{this._minNumMissionComponents = value;}
			}
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines if the goal field has been accomplished.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the goal has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to evaluate for the goal.
	/// </param>
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		//Get all mission components associated to the designated SET skill
		List<MissionComponent> mcs = player.GetAllMissionComponentsAssociatedToSETSkill (this._associatedSETSkill);
		
		// Only components associated with the designated SET skill are counted.
		int count = 0;
		//Return true as soon as enough mission components reach the target reliability.
		foreach (MissionComponent mc in mcs)
		{
			// Inclusive: a reliability equal to the target counts.
			if (mc.CurrReliability >= this._targetReliability)
			{
				count++;
				// Returns as soon as enough components qualify. Example: target 90, minimum 3,
				// reliabilities 95, 80, 92, 90 gives true at the fourth component.
				if (count == this._minNumMissionComponents)
					return true;
			}
		}
		
		return false;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{
		MissionComponentsManager mcMang = gameWorld.MissionComponentsManagerRef;

		// The skill enum's numeric value is passed as the SET skill index, so the enum order has
		// to match the SET skill indices.
		return "Keep the reliability of at least " + this._minNumMissionComponents.ToString () + " mission component(s) associated with the following SET skill: '" + 
						Employee.GetSkillCompetencyName (gameWorld, PersonnelManager.EmployeeTypeT.SET, (int)this._associatedSETSkill, false)
						+ "' above of %" + this._targetReliability + ".";
	}	
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// Saved by enum name; LoadData parses it by that name, so renaming a member stops older
		// saves from loading.
		level.SetAttribute("AssociatedSETSkill", this.AssociatedSETSkill.ToString());
		level.SetAttribute("TargetReliability", this.TargetReliability.ToString());
		level.SetAttribute("MinNumMissionComponents", this.MinNumMissionComponents.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// Every attribute must be present; a missing one throws NullReferenceException, and an
		// unknown skill name throws ArgumentException.
		this.AssociatedSETSkill = (SETEmployee.SETEmployeeSkillT)Enum.Parse (typeof(SETEmployee.SETEmployeeSkillT), ((XmlNode)(xmlNode.Attributes["AssociatedSETSkill"])).InnerText);
		this.TargetReliability = float.Parse (((XmlNode)(xmlNode.Attributes["TargetReliability"])).InnerText);
		this.MinNumMissionComponents = int.Parse (((XmlNode)(xmlNode.Attributes["MinNumMissionComponents"])).InnerText);
	}
	#endregion
    #endregion

}

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFPersonnelCount is a derived objective field used to determine if
/// the player has gather the minimum number of personnel required in the specified group.
/// </summary>
public class CampaignOFPersonnelCount : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private PersonnelManager.EmployeeTypeT _employeeType; 
	private int _personnelCount;
    #endregion
	
    #region Constructor
	public CampaignOFPersonnelCount(){}
	public CampaignOFPersonnelCount(PersonnelManager.EmployeeTypeT employeeType, int personnelCount)
	{
		this.EmployeeType = employeeType;
		this.PersonnelCount = personnelCount;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
		public PersonnelManager.EmployeeTypeT EmployeeType
		{
			get{return this._employeeType;}
			set{this._employeeType = value;}
		} 
		public int PersonnelCount
		{
			get{return this._personnelCount;}
			set{this._personnelCount = value;}
		} 
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines whether this goal field has been accomplished 
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to check how many personnel the player has in the specified group.
	/// </param>
	//Doubt that I'm using the gameWorld object for this method...
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		// Inclusive: a head count equal to PersonnelCount counts as accomplished.
		return player.GetPersonnelCount(this._employeeType) >= this._personnelCount;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// Not used for this class.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{	
		// Example: "Maintain at least 5 employees in the SET group." A type outside the three
		// cases adds no group name.
		string s = "Maintain at least " + this._personnelCount + " employees in the ";
		
		switch (this._employeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS:
			s += "Astronauts Corps";
			break;
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL:
			s += "Mission Control Center";
			break;
		case PersonnelManager.EmployeeTypeT.SET:
			s += "SET group";
			break;
		}

		return s + ".";
	}
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		level.SetAttribute("EmployeeType", this.EmployeeType.ToString());
		level.SetAttribute("PersonnelCount", this.PersonnelCount.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// Both attributes must be present; the type is parsed by the enum name SaveData wrote.
		this.EmployeeType = (PersonnelManager.EmployeeTypeT)Enum.Parse (typeof(PersonnelManager.EmployeeTypeT), ((XmlNode)(xmlNode.Attributes["EmployeeType"])).InnerText);
		this.PersonnelCount = int.Parse (((XmlNode)(xmlNode.Attributes["PersonnelCount"])).InnerText);
	}
	#endregion
    #endregion

}  

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// The CampaignOFSuccessfulUsesCount is a derived objective field used to determine 
/// if the player has used the specified mission component in the targeted number of successful missions.
/// </summary>
public class CampaignOFSuccessfulUsesCount : CampaignObjectiveField
{
	//Private Fields
    #region Field Region
	private string _missionComponentID; 
	private int _targetSuccessfulUsesCount;
    #endregion
	
    #region Constructor
	public CampaignOFSuccessfulUsesCount(){}
	public CampaignOFSuccessfulUsesCount(string missionComponentID, int targetSuccessfulUsesCount)
	{
		this.MissionComponentID = missionComponentID;
		this.TargetSuccessfulUsesCount = targetSuccessfulUsesCount;
	}
    #endregion
	
    //Property Region
    #region PROPERTY
		public string MissionComponentID
		{
			get{return this._missionComponentID;}
			set{this._missionComponentID = value;}
		} 
		public int TargetSuccessfulUsesCount
		{
			get{return this._targetSuccessfulUsesCount;}
			set{this._targetSuccessfulUsesCount = value;}
		} 
    #endregion
	
    //Method Region
    #region Mutator
    #endregion

    #region Logic
	/// <summary>
	/// Determines whether this goal field has been accomplished 
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has been accomplished otherwise, <c>false</c>.
	/// </returns>
	/// <param name='player'>
	/// The player to check how many times a specified mission component been used successfully.
	/// </param>
	//Doubt that I'm using the gameWorld object for this method...
	public override bool HasBeenAccomplished(Player player, GameWorld gameWorld)
	{
		//Player should always have the mission component...
		MissionComponent mc = player.GetMissionComponent (this._missionComponentID);
		// A component the player does not have gives false instead of an exception.
		if (mc != null)
			return mc.NumberOfTimesUsedSuccess >= this._targetSuccessfulUsesCount;
		else		
			return false;
	}	
	/// <summary>
	/// Returns a string representing the specific goal field.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='gameWorld'>
	/// The game world to use for getting access to the referenced objects in the goal.
	/// </param>
	public override string ToString(GameWorld gameWorld)
	{			
		// Shows the raw component ID, not a looked-up display name.
		return "Use mission component '" + this._missionComponentID + " in at least " + this._targetSuccessfulUsesCount.ToString() + " successful missions.";
	}
	
	#region IO
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	/// <param name='doc'>
	/// Xml document being used.
	/// </param>
	public override XmlElement SaveData (XmlDocument doc) 
	{ 
		XmlElement level = base.SaveData(doc);
		
		// MissionComponentID must be set before saving, since calling ToString on a null ID
		// throws.
		level.SetAttribute("MissionComponentID", this.MissionComponentID.ToString());
		level.SetAttribute("TargetSuccessfulUsesCount", this.TargetSuccessfulUsesCount.ToString());
		
		return level;
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name='xmlNode'>
	/// Xml node.
	/// </param>
	public override void LoadData  (XmlNode xmlNode)
	{
		// The ID is read as raw text; a missing attribute throws NullReferenceException.
		this.MissionComponentID = ((XmlNode)(xmlNode.Attributes["MissionComponentID"])).InnerText;
		this.TargetSuccessfulUsesCount = int.Parse (((XmlNode)(xmlNode.Attributes["TargetSuccessfulUsesCount"])).InnerText);
	}
	#endregion
    #endregion

}   
#pragma warning restore 414
