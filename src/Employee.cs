using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// An employee of one of the three personnel groups. Two things are tracked apart: the training or
/// availability status kept here (available, basic/advanced/permanent advanced training,
/// unavailable) and the assignment kept by each subclass in its State (mission, rest season, R&amp;D).
/// Saved as an "Employee" element whose "Type" attribute names the subclass.
/// </summary>
public abstract class Employee
{
	public enum SexT
	{
		M,
		F,
		// Candidate files may spell the sexes out; the short names come first so ToString keeps
		// giving the portrait prefix.
		Male = M,
		Female = F
	}

	public enum ActiveOrInactiveStatusT
	{
		Invalid = -1,
		Active,
		Dismissed,
		Resigned,
		Retired,
		Fallen
	}

	private enum StatusT
	{
		AVAILABLE,
		IN_BASIC_TRAINING,
		IN_ADVANCED_TRAINING,
		IN_PERMANENT_ADVANCED_TRAINING,
		UNAVAILABLE
	}

	// Hires are still in basic training at the interseason after their first season, where the
	// basic training random events (extension, failure) and the "hired" news look for them.
	private const int _numSeasonsForBasicTraining = 2;
	private const int _numSeasonsForAdvancedTraining = 2;

	private float[] _skillsCompetencies = new float[PersonnelManager.NumSkillsCompetencies];
	private StatusT _status = StatusT.AVAILABLE;

	public int GlobalID { get; private set; }
	public int ID { get; private set; }
	public string Name { get; private set; }
	public float Age;
	public float Salary;
	public int Morale;
	public int LearningPotential { get; private set; }
	public int YearJoined { get; private set; }
	public int SeasonJoined { get; private set; }
	public SexT Sex { get; private set; }
	public bool HasOwnPortrait { get; private set; }
	public int GenericPortraitID { get; private set; }

	// Assignment to a mission slot (astronauts and mission control) or R&D slot (SET); -1 when none.
	public int MissionIDAssignedTo = -1;
	public int SlotIDAssignedTo = -1;
	public VABAssignmentsOverlay.AssignmentsOverlayT AssignmentOverlayTypeAssignedTo = VABAssignmentsOverlay.AssignmentsOverlayT.Invalid;

	public int SeasonsInTrainingRemaining;
	public int UnavailableSeasonsRemaining;
	public int SpecialtyIndexInAdvancedTraining { get; private set; }
	public float TargetSkillLevelForPermanentAdvancedTraining { get; private set; }

	// Museum records.
	public int NumSeasonsAvailable { get; private set; }
	public int NumberOfTimesSentToAdvancedTraining { get; private set; }
	public int MinMoraleRecord { get; private set; }
	public int MaxMoraleRecord { get; private set; }
	public float MinSalaryRecord { get; private set; }
	public float MaxSalaryRecord { get; private set; }
	public List<EmployeeSeasonStatusRecord> EmployeeSeasonStatusRecords = new List<EmployeeSeasonStatusRecord>();

	/// <summary>
	/// For LoadData.
	/// </summary>
	protected Employee()
	{
	}

	protected Employee(int globalID, int employeeID, string name, int age, float salary, int morale, int learningPotential,
	                   int periodJoined, int yearJoined, float[] skillsCompetencies, SexT sex, bool hasOwnPortrait, int genericPortraitID)
	{
		GlobalID = globalID;
		ID = employeeID;
		Name = name;
		Age = age;
		Salary = MinSalaryRecord = MaxSalaryRecord = salary;
		Morale = MinMoraleRecord = MaxMoraleRecord = morale;
		LearningPotential = learningPotential;
		SeasonJoined = periodJoined;
		YearJoined = yearJoined;
		// Copied, so the candidate the values came from is not changed by later training.
		Array.Copy(skillsCompetencies, _skillsCompetencies, _skillsCompetencies.Length);
		Sex = sex;
		HasOwnPortrait = hasOwnPortrait;
		GenericPortraitID = genericPortraitID;
	}

	#region - Skills -

	/// <summary>
	/// Indices 0..4 are the skills; an index past them is the general skill (the mission control
	/// flight director position), which is the average of the five.
	/// </summary>
	public float GetSkillCompetency(int skillIndex)
	{
		return skillIndex < _skillsCompetencies.Length ? _skillsCompetencies[skillIndex] : GetAverageSkillCompetency();
	}

	public void SetSkillCompetency(int skillIndex, float value)
	{
		_skillsCompetencies[skillIndex] = value;
	}

	public float[] GetAllSkillsCompetencies()
	{
		return (float[])_skillsCompetencies.Clone();
	}

	public float GetAverageSkillCompetency()
	{
		float sum = 0;
		Array.ForEach(_skillsCompetencies, o => sum += o);
		return sum / _skillsCompetencies.Length;
	}

	private static string GetSkillCompetencyEnumAsString(PersonnelManager.EmployeeTypeT employeeType, int skillIndex)
	{
		switch (employeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS: return AstronautEmployee.GetSkillCompetencyEnumAsString(skillIndex);
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL: return MissionControlEmployee.GetSkillCompetencyEnumAsString(skillIndex);
		default: return SETEmployee.GetSkillCompetencyEnumAsString(skillIndex);
		}
	}

	/// <summary>
	/// The name is the string "SKILL_" + the skill's enum name; multiLine puts each word on its own
	/// line, for the labels under the speciality buttons.
	/// </summary>
	public static string GetSkillCompetencyName(GameWorld gameWorld, PersonnelManager.EmployeeTypeT employeeType, int skillIndex, bool multiLine = false)
	{
		string name = gameWorld.GetCommonGameWorldOrUIString("SKILL_" + GetSkillCompetencyEnumAsString(employeeType, skillIndex));
		return multiLine ? name.Replace(' ', '\n') : name;
	}

	public static string[] GetAllSkillsCompetenciesNames(GameWorld gameWorld, PersonnelManager.EmployeeTypeT employeeType, bool multiLine)
	{
		string[] names = new string[PersonnelManager.NumSkillsCompetencies];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = GetSkillCompetencyName(gameWorld, employeeType, i, multiLine);
		}
		return names;
	}

	#endregion

	#region - Status -

	public bool IsInBasicTraining() { return _status == StatusT.IN_BASIC_TRAINING; }
	public bool IsInAdvancedTrainingNonPermanent() { return _status == StatusT.IN_ADVANCED_TRAINING; }
	public bool IsInPermanentAdvancedTraining() { return _status == StatusT.IN_PERMANENT_ADVANCED_TRAINING; }
	public bool IsInAdvancedOrPermanentAdvancedTraining() { return IsInAdvancedTrainingNonPermanent() || IsInPermanentAdvancedTraining(); }
	public bool IsInTraining() { return IsInBasicTraining() || IsInAdvancedOrPermanentAdvancedTraining(); }
	public bool IsUnavailable() { return _status == StatusT.UNAVAILABLE; }

	public abstract bool IsAssigned();

	/// <summary>
	/// Free for a new assignment: not training, not unavailable, not assigned (nor resting, for
	/// astronauts).
	/// </summary>
	public virtual bool IsAvailable()
	{
		return _status == StatusT.AVAILABLE && !IsAssigned();
	}

	public int NumSeasonsForAdvancedTraining()
	{
		return _numSeasonsForAdvancedTraining;
	}

	/// <summary>
	/// The skill highlighted in lists: the one trained, else the one used by the assignment, else -1.
	/// </summary>
	public int SpecialtyIndexInAdvancedTrainingOrInUse()
	{
		return IsInAdvancedOrPermanentAdvancedTraining() ? SpecialtyIndexInAdvancedTraining : (IsAssigned() ? SkillIndexInUse() : -1);
	}

	protected virtual int SkillIndexInUse()
	{
		return -1;
	}

	/// <summary>
	/// Ends training or unavailability; the assignment (State) is not touched.
	/// </summary>
	public void SetAsAvailable()
	{
		_status = StatusT.AVAILABLE;
		SeasonsInTrainingRemaining = 0;
		UnavailableSeasonsRemaining = 0;
	}

	public void SendToBasicTraining()
	{
		_status = StatusT.IN_BASIC_TRAINING;
		SeasonsInTrainingRemaining = _numSeasonsForBasicTraining;
	}

	public void ExtendBasicTraining(int numSeasons)
	{
		SeasonsInTrainingRemaining += numSeasons;
	}

	public void SendToAdvancedTraining(int specialtyIndex)
	{
		SendToAdvancedTrainingCommon(StatusT.IN_ADVANCED_TRAINING, specialtyIndex);
	}

	/// <summary>
	/// Sent again each time a course ends below the target (see Player.UpdateEmployeeSkillsAfterAdvancedTraining...).
	/// </summary>
	public void SendToPermanentAdvancedTraining(int specialtyIndex, float targetSkillLevel)
	{
		SendToAdvancedTrainingCommon(StatusT.IN_PERMANENT_ADVANCED_TRAINING, specialtyIndex);
		TargetSkillLevelForPermanentAdvancedTraining = targetSkillLevel;
	}

	private void SendToAdvancedTrainingCommon(StatusT status, int specialtyIndex)
	{
		// SET staff may be sent while on R&D; the player has already freed the component's slot.
		ClearAssignment();
		_status = status;
		SpecialtyIndexInAdvancedTraining = specialtyIndex;
		SeasonsInTrainingRemaining = NumSeasonsForAdvancedTraining();
		NumberOfTimesSentToAdvancedTraining++;
	}

	protected virtual void ClearAssignment()
	{
	}

	/// <summary>
	/// Replaces any training under way; an assignment is kept.
	/// </summary>
	public void SetUnavailable(int numSeasons)
	{
		_status = StatusT.UNAVAILABLE;
		SeasonsInTrainingRemaining = 0;
		UnavailableSeasonsRemaining = numSeasons;
	}

	/// <summary>
	/// The name of the mission configuration the employee is assigned to; SET employees give the
	/// mission component instead.
	/// </summary>
	public virtual string GetAssignment(GameWorld gameWorld)
	{
		ScheduledMissionBase mission = gameWorld.GamePlayerScriptRef.Player.GetScheduledOrInProgressMission(MissionIDAssignedTo);
		return mission == null ? string.Empty : gameWorld.MissionsConfigurationsManagerRef.GetMissionConfigurationName(mission.PgmCtgID, mission.PgmID, mission.MsnCnfgID);
	}

	#endregion

	#region - Records -

	/// <summary>
	/// Called at each season's end, before the season changes anything: records what the employee
	/// did during it.
	/// </summary>
	public void UpdateSeasonStatusRecords(GameWorld gameWorld)
	{
		EmployeeSeasonStatusRecord.StatusT status;
		if (IsInBasicTraining())							{ status = EmployeeSeasonStatusRecord.StatusT.BasicTraining; }
		else if (IsInAdvancedTrainingNonPermanent())		{ status = EmployeeSeasonStatusRecord.StatusT.AdvancedTraining; }
		else if (IsInPermanentAdvancedTraining())			{ status = EmployeeSeasonStatusRecord.StatusT.PermanentAdvancedTraining; }
		else if (IsUnavailable())							{ status = EmployeeSeasonStatusRecord.StatusT.Unavailable; }
		else if (IsAssigned())								{ status = EmployeeSeasonStatusRecord.StatusT.Assigned; }
		else if (IsAvailable())								{ status = EmployeeSeasonStatusRecord.StatusT.Available; }
		else												{ status = EmployeeSeasonStatusRecord.StatusT.RestSeason; }

		// Seasons available for duty: neither training nor unavailable.
		if (!IsInTraining() && !IsUnavailable())
		{
			NumSeasonsAvailable++;
		}
		EmployeeSeasonStatusRecords.Add(new EmployeeSeasonStatusRecord(gameWorld.CurrYear, gameWorld.CurrPeriod, status, SpecialtyIndexInAdvancedTraining,
		                                                               IsAssigned() ? GetAssignment(gameWorld) : string.Empty));
	}

	public void UpdateMinAndMaxRecords()
	{
		MinMoraleRecord = Math.Min(MinMoraleRecord, Morale);
		MaxMoraleRecord = Math.Max(MaxMoraleRecord, Morale);
		MinSalaryRecord = Math.Min(MinSalaryRecord, Salary);
		MaxSalaryRecord = Math.Max(MaxSalaryRecord, Salary);
	}

	#endregion

	#region - Save and Load -

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlNode = doc.CreateElement("Employee");
		xmlNode.SetAttribute("Type", GetType().Name);
		xmlNode.SetAttribute("GlobalID", GlobalID.ToString());
		xmlNode.SetAttribute("ID", ID.ToString());
		xmlNode.SetAttribute("Name", Name);
		xmlNode.SetAttribute("Age", Age.ToString());
		xmlNode.SetAttribute("Salary", Salary.ToString());
		xmlNode.SetAttribute("Morale", Morale.ToString());
		xmlNode.SetAttribute("LearningPotential", LearningPotential.ToString());
		xmlNode.SetAttribute("YearJoined", YearJoined.ToString());
		xmlNode.SetAttribute("SeasonJoined", SeasonJoined.ToString());
		xmlNode.SetAttribute("Sex", Sex.ToString());
		xmlNode.SetAttribute("HasOwnPortrait", HasOwnPortrait.ToString());
		xmlNode.SetAttribute("GenericPortraitID", GenericPortraitID.ToString());
		xmlNode.SetAttribute("SkillsCompetencies", SkillsToString(_skillsCompetencies));
		xmlNode.SetAttribute("Status", _status.ToString());
		xmlNode.SetAttribute("SeasonsInTrainingRemaining", SeasonsInTrainingRemaining.ToString());
		xmlNode.SetAttribute("UnavailableSeasonsRemaining", UnavailableSeasonsRemaining.ToString());
		xmlNode.SetAttribute("SpecialtyIndexInAdvancedTraining", SpecialtyIndexInAdvancedTraining.ToString());
		xmlNode.SetAttribute("TargetSkillLevelForPermanentAdvancedTraining", TargetSkillLevelForPermanentAdvancedTraining.ToString());
		xmlNode.SetAttribute("MissionIDAssignedTo", MissionIDAssignedTo.ToString());
		xmlNode.SetAttribute("SlotIDAssignedTo", SlotIDAssignedTo.ToString());
		xmlNode.SetAttribute("AssignmentOverlayTypeAssignedTo", AssignmentOverlayTypeAssignedTo.ToString());
		xmlNode.SetAttribute("NumSeasonsAvailable", NumSeasonsAvailable.ToString());
		xmlNode.SetAttribute("NumberOfTimesSentToAdvancedTraining", NumberOfTimesSentToAdvancedTraining.ToString());
		xmlNode.SetAttribute("MinMoraleRecord", MinMoraleRecord.ToString());
		xmlNode.SetAttribute("MaxMoraleRecord", MaxMoraleRecord.ToString());
		xmlNode.SetAttribute("MinSalaryRecord", MinSalaryRecord.ToString());
		xmlNode.SetAttribute("MaxSalaryRecord", MaxSalaryRecord.ToString());
		SaveState(xmlNode);
		foreach (EmployeeSeasonStatusRecord record in EmployeeSeasonStatusRecords)
		{
			xmlNode.AppendChild(record.SaveData(doc));
		}
		return xmlNode;
	}

	public void LoadData(XmlNode xmlNode)
	{
		GlobalID = int.Parse(Attr(xmlNode, "GlobalID"));
		ID = int.Parse(Attr(xmlNode, "ID"));
		Name = Attr(xmlNode, "Name");
		Age = float.Parse(Attr(xmlNode, "Age"));
		Salary = float.Parse(Attr(xmlNode, "Salary"));
		Morale = int.Parse(Attr(xmlNode, "Morale"));
		LearningPotential = int.Parse(Attr(xmlNode, "LearningPotential"));
		YearJoined = int.Parse(Attr(xmlNode, "YearJoined"));
		SeasonJoined = int.Parse(Attr(xmlNode, "SeasonJoined"));
		Sex = (SexT)Enum.Parse(typeof(SexT), Attr(xmlNode, "Sex"));
		HasOwnPortrait = bool.Parse(Attr(xmlNode, "HasOwnPortrait"));
		GenericPortraitID = int.Parse(Attr(xmlNode, "GenericPortraitID"));
		_skillsCompetencies = SkillsFromString(Attr(xmlNode, "SkillsCompetencies"));
		_status = (StatusT)Enum.Parse(typeof(StatusT), Attr(xmlNode, "Status"));
		SeasonsInTrainingRemaining = int.Parse(Attr(xmlNode, "SeasonsInTrainingRemaining"));
		UnavailableSeasonsRemaining = int.Parse(Attr(xmlNode, "UnavailableSeasonsRemaining"));
		SpecialtyIndexInAdvancedTraining = int.Parse(Attr(xmlNode, "SpecialtyIndexInAdvancedTraining"));
		TargetSkillLevelForPermanentAdvancedTraining = float.Parse(Attr(xmlNode, "TargetSkillLevelForPermanentAdvancedTraining"));
		MissionIDAssignedTo = int.Parse(Attr(xmlNode, "MissionIDAssignedTo"));
		SlotIDAssignedTo = int.Parse(Attr(xmlNode, "SlotIDAssignedTo"));
		AssignmentOverlayTypeAssignedTo = (VABAssignmentsOverlay.AssignmentsOverlayT)Enum.Parse(typeof(VABAssignmentsOverlay.AssignmentsOverlayT), Attr(xmlNode, "AssignmentOverlayTypeAssignedTo"));
		NumSeasonsAvailable = int.Parse(Attr(xmlNode, "NumSeasonsAvailable"));
		NumberOfTimesSentToAdvancedTraining = int.Parse(Attr(xmlNode, "NumberOfTimesSentToAdvancedTraining"));
		MinMoraleRecord = int.Parse(Attr(xmlNode, "MinMoraleRecord"));
		MaxMoraleRecord = int.Parse(Attr(xmlNode, "MaxMoraleRecord"));
		MinSalaryRecord = float.Parse(Attr(xmlNode, "MinSalaryRecord"));
		MaxSalaryRecord = float.Parse(Attr(xmlNode, "MaxSalaryRecord"));
		LoadState(xmlNode);
		EmployeeSeasonStatusRecords.Clear();
		foreach (XmlNode child in xmlNode.SelectNodes("EmployeeSeasonStatusRecord"))
		{
			EmployeeSeasonStatusRecord record = new EmployeeSeasonStatusRecord();
			record.LoadData(child);
			EmployeeSeasonStatusRecords.Add(record);
		}
	}

	/// <summary>
	/// The subclass's own assignment fields.
	/// </summary>
	protected abstract void SaveState(XmlElement xmlNode);
	protected abstract void LoadState(XmlNode xmlNode);

	protected static string Attr(XmlNode xmlNode, string name)
	{
		return xmlNode.Attributes[name].InnerText;
	}

	internal static string SkillsToString(float[] skillsCompetencies)
	{
		return string.Join(";", Array.ConvertAll(skillsCompetencies, o => o.ToString()));
	}

	internal static float[] SkillsFromString(string skillsCompetencies)
	{
		return Array.ConvertAll(skillsCompetencies.Split(';'), float.Parse);
	}

	#endregion
}
