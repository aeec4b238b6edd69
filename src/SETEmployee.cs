using System;
using System.Xml;

/// <summary>
/// A scientist, engineer or technician, assigned to the R&amp;D slots of a mission component. While
/// assigned, the skill associated with the component improves every season.
/// </summary>
public class SETEmployee : Employee
{
	/// <summary>
	/// The five skills (0..4) are also the kinds of mission component whose R&amp;D they do.
	/// TOTAL_SET_SKILLS counts them and works as "no filter"; NONE and INVALID are no skill.
	/// </summary>
	public enum SETEmployeeSkillT
	{
		INVALID = -1,
		ROCKETS,
		HUMAN_RATED_ROCKETS,
		SATELLITES,
		PROBES,
		SPACECRAFT,
		TOTAL_SET_SKILLS,
		NONE
	}

	public enum SETEmployeeStateT
	{
		AVAILABLE,
		ASSIGNED_TO_RD_ONE_TURN,
		ASSIGNED_TO_RD_INDEFINITE,
		ALL_STATES
	}

	public SETEmployeeStateT State = SETEmployeeStateT.AVAILABLE;
	public string MissionComponentIDAssignedTo = string.Empty;
	public SETEmployeeSkillT SETSkillInUse = SETEmployeeSkillT.NONE;

	public SETEmployee()
	{
	}

	public SETEmployee(int globalID, int employeeID, string name, int age, float salary, int morale, int learningPotential,
	                   int periodJoined, int yearJoined, float[] skillsCompetencies, SexT sex, bool hasOwnPortrait, int genericPortraitID)
		: base(globalID, employeeID, name, age, salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, hasOwnPortrait, genericPortraitID)
	{
	}

	public static string GetSkillCompetencyEnumAsString(int skillIndex)
	{
		return ((SETEmployeeSkillT)skillIndex).ToString();
	}

	public static string GetSkillCompetencyName(GameWorld gameWorld, SETEmployeeSkillT skill)
	{
		return GetSkillCompetencyName(gameWorld, PersonnelManager.EmployeeTypeT.SET, (int)skill);
	}

	public override bool IsAssigned()
	{
		return State == SETEmployeeStateT.ASSIGNED_TO_RD_ONE_TURN || State == SETEmployeeStateT.ASSIGNED_TO_RD_INDEFINITE;
	}

	protected override int SkillIndexInUse()
	{
		return (int)SETSkillInUse;
	}

	protected override void ClearAssignment()
	{
		State = SETEmployeeStateT.AVAILABLE;
		SlotIDAssignedTo = -1;
		MissionComponentIDAssignedTo = string.Empty;
	}

	/// <summary>
	/// The name of the mission component under R&amp;D.
	/// </summary>
	public override string GetAssignment(GameWorld gameWorld)
	{
		return MissionComponentIDAssignedTo.Equals(string.Empty) ? string.Empty : gameWorld.MissionComponentsManagerRef.GetMissionComponent(MissionComponentIDAssignedTo).Name;
	}

	protected override void SaveState(XmlElement xmlNode)
	{
		xmlNode.SetAttribute("State", State.ToString());
		xmlNode.SetAttribute("MissionComponentIDAssignedTo", MissionComponentIDAssignedTo);
		xmlNode.SetAttribute("SETSkillInUse", SETSkillInUse.ToString());
	}

	protected override void LoadState(XmlNode xmlNode)
	{
		State = (SETEmployeeStateT)Enum.Parse(typeof(SETEmployeeStateT), Attr(xmlNode, "State"));
		MissionComponentIDAssignedTo = Attr(xmlNode, "MissionComponentIDAssignedTo");
		SETSkillInUse = (SETEmployeeSkillT)Enum.Parse(typeof(SETEmployeeSkillT), Attr(xmlNode, "SETSkillInUse"));
	}
}
