using System;
using System.Xml;

/// <summary>
/// A member of the flight crew group. Astronauts coming back from a mission spend one season at
/// rest before they can be assigned again.
/// </summary>
public class AstronautEmployee : Employee
{
	public enum AstronautEmployeeStateT
	{
		AVAILABLE,
		ASSIGNED_TO_MISSION,
		IN_REST_SEASON
	}

	private static readonly string[] _skillsCompetenciesEnumStrings = { "COMMAND", "PILOTING", "ENGINEERING", "SCIENCE", "EVA" };

	public AstronautEmployeeStateT State = AstronautEmployeeStateT.AVAILABLE;

	public AstronautEmployee()
	{
	}

	public AstronautEmployee(int globalID, int employeeID, string name, int age, float salary, int morale, int learningPotential,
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
		return State == AstronautEmployeeStateT.ASSIGNED_TO_MISSION;
	}

	public override bool IsAvailable()
	{
		return base.IsAvailable() && !IsInRestSeason();
	}

	public bool IsInRestSeason()
	{
		return State == AstronautEmployeeStateT.IN_REST_SEASON;
	}

	/// <summary>
	/// Leaves the mission; the season update frees the astronaut at the end of the next season.
	/// </summary>
	public void SetToRestSeason()
	{
		State = AstronautEmployeeStateT.IN_REST_SEASON;
		MissionIDAssignedTo = -1;
		SlotIDAssignedTo = -1;
	}

	protected override void SaveState(XmlElement xmlNode)
	{
		xmlNode.SetAttribute("State", State.ToString());
	}

	protected override void LoadState(XmlNode xmlNode)
	{
		State = (AstronautEmployeeStateT)Enum.Parse(typeof(AstronautEmployeeStateT), Attr(xmlNode, "State"));
	}
}
