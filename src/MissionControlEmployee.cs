/*
 * An Employee subclass for flight controllers. Its assignment state is a two-value enum, and its
 * skill in use is SpecialtyIndexInUse. It gives the base class IsAssigned and SkillIndexInUse, and
 * saves and loads these two fields as attributes on the element the base class passes in.
 */
using System;
using System.Xml;

/// <summary>
/// A flight controller. Skill index 5 (past the five skills) is the flight director position,
/// which uses the average skill.
/// </summary>
public class MissionControlEmployee : Employee
{
	public enum MissionControlEmployeeStateT
	{
		AVAILABLE,
		ASSIGNED_TO_MISSION
	}

	/// <summary>
	/// Indexed by skill from 0 to 5. GetSkillCompetencyEnumAsString throws IndexOutOfRangeException
	/// for any index outside that range.
	/// </summary>
	private static readonly string[] _skillsCompetenciesEnumStrings = { "BOOSTER", "TRAJECTORY", "SYSTEMS", "COMMUNICATIONS", "PROCEDURES", "FLIGHT_DIRECTOR" };

	public MissionControlEmployeeStateT State = MissionControlEmployeeStateT.AVAILABLE;
	/// <summary>
	/// The skill of the mission control position the employee fills.
	/// </summary>
	public int SpecialtyIndexInUse = -1;

	public MissionControlEmployee()
	{
	}

	public MissionControlEmployee(int globalID, int employeeID, string name, int age, float salary, int morale, int learningPotential,
	                              int periodJoined, int yearJoined, float[] skillsCompetencies, SexT sex, bool hasOwnPortrait, int genericPortraitID)
		: base(globalID, employeeID, name, age, salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, hasOwnPortrait, genericPortraitID)
	{
	}

	public static string GetSkillCompetencyEnumAsString(int skillIndex)
	{
		return _skillsCompetenciesEnumStrings[skillIndex];
	}

	public override bool IsAssigned()
	{
		return State == MissionControlEmployeeStateT.ASSIGNED_TO_MISSION;
	}

	protected override int SkillIndexInUse()
	{
		return SpecialtyIndexInUse;
	}

	protected override void SaveState(XmlElement xmlNode)
	{
		xmlNode.SetAttribute("State", State.ToString());
		xmlNode.SetAttribute("SpecialtyIndexInUse", SpecialtyIndexInUse.ToString());
	}

	protected override void LoadState(XmlNode xmlNode)
	{
		State = (MissionControlEmployeeStateT)Enum.Parse(typeof(MissionControlEmployeeStateT), Attr(xmlNode, "State"));
		// The starting value -1 is written and read back as the text "-1".
		SpecialtyIndexInUse = int.Parse(Attr(xmlNode, "SpecialtyIndexInUse"));
	}
}
