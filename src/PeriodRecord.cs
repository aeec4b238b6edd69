/*
 * Holds what happened during one period: funds and prestige at its start and end, end-of-period
 * salaries per personnel group, building fixed costs, and lists of events such as programs opened,
 * missions scheduled or cancelled, components bought or updated, goals achieved or cancelled,
 * personnel changes and building works. It also writes all of this to XML and reads it back. The
 * record is filled through the scalar setters and by adding to the lists that the getters hand
 * out. SaveData turns the whole record into one PeriodRecord element with a container per list,
 * and LoadData reads such an element back into an existing instance. The nested HiredEmployee and
 * GraduatedEmployee follow the same SaveData/LoadData pattern that this class calls on every other
 * item type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Xml;

public class PeriodRecord
{
	/// <summary>
	/// Funds at the start and end of the period, written as attributes of the PeriodRecord element;
	/// both attributes are required when loading.
	/// </summary>
	float							_fundsStart;
	float							_fundsEnd;

	/// <summary>
	/// Prestige at the start and end of the period, stored as whole numbers; like the funds, both
	/// attributes must be present on load.
	/// </summary>
	int								_prestigePointsStart;
	int								_prestigePointsEnd;

	/// <summary>
	/// One end-of-period salary per personnel group, indexed by the int value of
	/// PersonnelManager.EmployeeTypeT. The fixed length of 3 sets how many PersonnelGroupSalary
	/// entries SaveData writes. A loaded entry whose type maps outside 0..2 throws
	/// IndexOutOfRangeException.
	/// </summary>
	float[]							_personnelGroupsSalariesEnd	= new float[3];

	/// <summary>
	/// Unlike funds and prestige, this value may be missing from the XML; LoadData then sets it to
	/// 0.
	/// </summary>
	int								_spaceComplexBuildingsFixedCosts;

	/// <summary>
	/// Category IDs are plain strings saved as element text, while program IDs are ProgramID
	/// objects that write and read their own XML.
	/// </summary>
	List<string>					_openedPgmCtgIDs			= new List<string>();
	List<ProgramID>					_openedPgmIDs				= new List<ProgramID>();
	
	/// <summary>
	/// Both lists hold the same item type; only the list an item sits in, and so the container it
	/// is saved under, tells scheduled missions from cancelled ones.
	/// </summary>
	List<ScheduledMissionToLaunch>	_scheduledNonCancelledMissions		= new List<ScheduledMissionToLaunch>();
	List<ScheduledMissionToLaunch>	_scheduledCancelledMissions			= new List<ScheduledMissionToLaunch>();
	List<MissionComponent>			_missionComponentsBought			= new List<MissionComponent>();
	List<MissionComponentUpdated>	_missionComponentsUpdated			= new List<MissionComponentUpdated>();
	List<SETEmployeeAvailableBackAgain>	_SETEmployeesAvailableBackAgain = new List<SETEmployeeAvailableBackAgain>();

	/// <summary>
	/// Achieved and cancelled goals share one record type and are told apart only by which list,
	/// and which container, holds them.
	/// </summary>
	List<GoalAchievedOrCancelledRecord>	_goalsAchievedRecords   = new List<GoalAchievedOrCancelledRecord>();
	List<GoalAchievedOrCancelledRecord>	_goalsCancelledRecords	 = new List<GoalAchievedOrCancelledRecord>();
	List<MissionRecord>					_missionRecords  = new List<MissionRecord>();

	/// <summary>
	/// Component IDs kept as plain strings and saved as element text, one child per entry,
	/// duplicates included.
	/// </summary>
	List<string> 						_msnCmpsIDsBoughtForMissions	= new List<string>();

	List<HiredEmployee>					_hiredEmployees = new List<HiredEmployee>();
	List<GraduatedEmployee>				_graduatedEmployees = new List<GraduatedEmployee>();

	/// <summary>
	/// Global IDs saved as decimal text and read back with int.Parse.
	/// </summary>
	List<int>							_astronautsComingOutFromRestSeasonGlobalIDs = new List<int>();

	/// <summary>
	/// Four lists of building types, each saved by enum name in element text and parsed back by
	/// name. Nothing here stops the same type from appearing more than once in a list.
	/// </summary>
	List<SpaceComplexDataManager.SpaceCenterBuildingsType>	_spaceCenterBuildingsConstructionStarted	= new List<SpaceComplexDataManager.SpaceCenterBuildingsType>();
	List<SpaceComplexDataManager.SpaceCenterBuildingsType>	_spaceCenterBuildingsConstructionEnded		= new List<SpaceComplexDataManager.SpaceCenterBuildingsType>();
	List<SpaceComplexDataManager.SpaceCenterBuildingsType>	_spaceCenterBuildingsUpgradeStarted			= new List<SpaceComplexDataManager.SpaceCenterBuildingsType>();
	List<SpaceComplexDataManager.SpaceCenterBuildingsType>	_spaceCenterBuildingsUpgradeEnded			= new List<SpaceComplexDataManager.SpaceCenterBuildingsType>();

	List<DismissedEmployee>				_dismissedEmployees = new List<DismissedEmployee>();
	List<FailedBasicTrainingEmployee>	_failedBasicTrainingEmployees = new List<FailedBasicTrainingEmployee>();

	List<FallenAstronaut>				_fallenAstronauts = new List<FallenAstronaut>();

	List<ResigningEmployee>				_resigningEmployees = new List<ResigningEmployee>();
	List<RetiringEmployee>				_retiringEmployees = new List<RetiringEmployee>();
	
	/// <summary>
	/// All state comes from the field initializers: funds, prestige and costs start at 0, salaries
	/// at 0, and every list starts empty.
	/// </summary>
	public PeriodRecord()
	{
	}
	
	public float FundsStart
	{
		get { return _fundsStart; }
		set { _fundsStart = value; }
	}
	
	public float FundsEnd
	{
		get { return _fundsEnd; }
		set { _fundsEnd = value; }
	}

	public int PrestigePointsStart
	{
		get { return _prestigePointsStart; }
		set { _prestigePointsStart = value; }
	}
	
	public int PrestigePointsEnd
	{
		get { return _prestigePointsEnd; }
		set { _prestigePointsEnd = value; }
	}
	
	/// <summary>
	/// Returns the live array, so callers set salaries by writing its elements. There is no setter,
	/// and the length stays 3.
	/// </summary>
	public float[] PersonnelGroupsSalariesEnd
	{
		get { return _personnelGroupsSalariesEnd; }
	}

	public int SpaceComplexBuildingsFixedCosts
	{
		get { return _spaceComplexBuildingsFixedCosts; }
		set { _spaceComplexBuildingsFixedCosts = value; }
	}

	/// <summary>
	/// Each list getter hands out the record's own list, so adding to it changes what SaveData
	/// writes. The instance is never replaced, and LoadData clears it in place.
	/// </summary>
	public List<string> OpenedPgmsCtgsIDs
	{
		get { return _openedPgmCtgIDs; }
	}
	
	public List<ProgramID> OpenedPgmIDs
	{
		get { return _openedPgmIDs; }
	}
	
	public List<ScheduledMissionToLaunch> ScheduledNonCancelledMissions
	{
		get { return _scheduledNonCancelledMissions; }
	}
	
	public List<ScheduledMissionToLaunch> ScheduledCancelledMsns
	{
		get { return _scheduledCancelledMissions; }
	}

	public List<MissionComponent> MissionComponentsBought
	{
		get { return _missionComponentsBought; }
	}
	public List<MissionComponentUpdated> MissionComponentsUpdated
	{
		get { return _missionComponentsUpdated; }
	}
	public List<SETEmployeeAvailableBackAgain> SETEmployeesAvailableBackAgain
	{
		get { return _SETEmployeesAvailableBackAgain; }
	}

	public List<GoalAchievedOrCancelledRecord> GoalsAchievedRecords
	{
		get { return _goalsAchievedRecords; }
	}
	public List<GoalAchievedOrCancelledRecord> GoalsCancelledRecords
	{
		get { return _goalsCancelledRecords; }
	}
	
	public List<MissionRecord> MissionRecords
	{
		get { return _missionRecords; }
	}
	
	public List<string> MsnCmpsIDsBoughtForMissions
	{
		get { return _msnCmpsIDsBoughtForMissions; }
	}
	
	/// <summary>
	/// Same pattern as above: each getter exposes the underlying list itself rather than a copy
	/// held by this class.
	/// </summary>
	public List<HiredEmployee> HiredEmployees { get { return _hiredEmployees; } }
	public List<GraduatedEmployee> GraduatedEmployees { get { return _graduatedEmployees; } }
	public List<int> AstronautsComingOutFromRestSeasonGlobalIDs { get { return _astronautsComingOutFromRestSeasonGlobalIDs; } }
	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> SpaceCenterBuildingsConstructionStarted { get { return _spaceCenterBuildingsConstructionStarted; } }
	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> SpaceCenterBuildingsConstructionEnded { get { return _spaceCenterBuildingsConstructionEnded; } }
	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> SpaceCenterBuildingsUpgradeStarted { get { return _spaceCenterBuildingsUpgradeStarted; } }
	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> SpaceCenterBuildingsUpgradeEnded { get { return _spaceCenterBuildingsUpgradeEnded; } }
	public List<DismissedEmployee> DismissedEmployees { get { return _dismissedEmployees; } }
	public List<FailedBasicTrainingEmployee> FailedBasicTrainingEmployees { get { return _failedBasicTrainingEmployees; } }
	public List<FallenAstronaut> FallenAstronauts { get { return _fallenAstronauts; } }
	public List<ResigningEmployee> ResigningEmployees { get { return _resigningEmployees; } }
	public List<RetiringEmployee> RetiringEmployees { get { return _retiringEmployees; } }
	
	/// <summary>
	/// One hire, saved as three attributes of a HiredEmployee element.
	/// </summary>
	public class HiredEmployee
	{
		public int GlobalID;
		public PersonnelManager.EmployeeTypeT EmployeeType;
		public bool Available;
		
		public HiredEmployee()
		{
		}
		
		/// <summary>
		/// Writes the enum by name and the bool as True or False, the forms that Enum.Parse and
		/// bool.Parse in LoadData accept back.
		/// </summary>
		public XmlElement SaveData(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("HiredEmployee");
			element.SetAttribute("GlobalID", GlobalID.ToString());
			element.SetAttribute("EmployeeType", EmployeeType.ToString());
			element.SetAttribute("Available", Available.ToString());
			return element;
		}
		
		/// <summary>
		/// Every attribute must be present: for a missing one the indexer returns null and the
		/// InnerText access throws. Text that does not parse throws from Parse.
		/// </summary>
		public void LoadData(XmlNode xmlNode)
		{
			GlobalID = int.Parse(xmlNode.Attributes["GlobalID"].InnerText);
			EmployeeType = (PersonnelManager.EmployeeTypeT) Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode.Attributes["EmployeeType"].InnerText);
			Available = bool.Parse(xmlNode.Attributes["Available"].InnerText);
		}
	}

	/// <summary>
	/// INVALID is pinned to -1 so the real graduation kinds number from 0 upward; values are saved
	/// and loaded by name.
	/// </summary>
	public enum GraduationTypeT
	{
		INVALID = -1,
		BASIC_TRAINING,
		ADVANCED_TRAINING,
		ADVANCED_TRAINING_AND_BACK_AGAIN
	}
	
	/// <summary>
	/// Holds both GlobalID and ID plus the kind of training completed. The specialty index and
	/// improvement are stored whatever the GraduationType, so all six attributes are always written
	/// and all are required on load.
	/// </summary>
	public class GraduatedEmployee
	{
		public int GlobalID;
		public int ID;
		public PersonnelManager.EmployeeTypeT EmployeeType;
		public GraduationTypeT GraduationType;
		public int SpecialtyIndexInAdvancedTraining;
		public float SpecialtyImprovement;
		
		public GraduatedEmployee()
		{
		}
		
		/// <summary>
		/// Each field becomes one attribute; enums are written through ToString, so they appear by
		/// member name.
		/// </summary>
		public XmlElement SaveData(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("GraduatedEmployee");
			element.SetAttribute("GlobalID", GlobalID.ToString());
			element.SetAttribute("ID", ID.ToString());
			element.SetAttribute("EmployeeType", EmployeeType.ToString());
			element.SetAttribute("GraduationType", GraduationType.ToString());
			element.SetAttribute("SpecialtyIndexInAdvancedTraining", SpecialtyIndexInAdvancedTraining.ToString());
			element.SetAttribute("SpecialtyImprovement", SpecialtyImprovement.ToString());
			return element;
		}
		
		public void LoadData(XmlNode xmlNode)
		{
			GlobalID = int.Parse(xmlNode.Attributes["GlobalID"].InnerText);
			ID = int.Parse(xmlNode.Attributes["ID"].InnerText);
			EmployeeType = (PersonnelManager.EmployeeTypeT) Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode.Attributes["EmployeeType"].InnerText);
			// Enum.Parse also accepts the numeric text that ToString produces for a value outside
			// the declared members, so such a value survives the round trip.
			GraduationType = (GraduationTypeT) Enum.Parse(typeof(GraduationTypeT), xmlNode.Attributes["GraduationType"].InnerText);
			
			SpecialtyIndexInAdvancedTraining = int.Parse(xmlNode.Attributes["SpecialtyIndexInAdvancedTraining"].InnerText);
			SpecialtyImprovement = float.Parse(xmlNode.Attributes["SpecialtyImprovement"].InnerText);
		}
	}
	
	/// <summary>
	/// Builds a PeriodRecord element from doc that is not yet attached, so the caller must append
	/// it. Scalars become attributes. Each list becomes one container element, written even when
	/// empty, holding one child per item in list order.
	/// </summary>
	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement element = doc.CreateElement("PeriodRecord");
		
		element.SetAttribute("FundsStart", _fundsStart.ToString());
		element.SetAttribute("FundsEnd", _fundsEnd.ToString());
		
		element.SetAttribute("PrestigePointsStart", _prestigePointsStart.ToString());
		element.SetAttribute("PrestigePointsEnd", _prestigePointsEnd.ToString());

		element.SetAttribute("SpaceComplexBuildingsFixedCosts", _spaceComplexBuildingsFixedCosts.ToString());

		// Writes every slot of the salary array, not just the ones that were set. Slot i is
		// labelled with ((EmployeeTypeT)i).ToString(): slot 0 gets the name of the member whose
		// value is 0, and LoadData maps that label back to slot 0.
		XmlElement node = doc.CreateElement("PersonnelGroupsSalaries");
		for (int i = 0; i < _personnelGroupsSalariesEnd.Length; ++i)
		{
			XmlElement subNode = doc.CreateElement("PersonnelGroupSalary");
			subNode.SetAttribute("EmployeeGroupType", ((PersonnelManager.EmployeeTypeT) i).ToString());
			subNode.InnerText = _personnelGroupsSalariesEnd[i].ToString();
			node.AppendChild(subNode);
		}
		element.AppendChild(node);
		
		// Each string ID becomes the text of its own child element, so an empty string is saved as
		// an empty element and read back as an empty string.
		XmlElement node2 = doc.CreateElement("OpenedPgmCtgsIDs");
		foreach (string strPgmCtgID in _openedPgmCtgIDs)
		{
			XmlElement node3 = doc.CreateElement("OpenedPgmCtgID");
			node3.InnerText = strPgmCtgID;
			node2.AppendChild(node3);
		}
		element.AppendChild(node2);
		
		// Item types with their own SaveData produce their own child elements. LoadData finds them
		// by the element names those methods use, such as ProgramID here.
		XmlElement node4 = doc.CreateElement("OpenedPgmIDs");
		foreach (ProgramID pgmId in _openedPgmIDs)
		{
			node4.AppendChild(pgmId.SaveData(doc));
		}
		element.AppendChild(node4);
		
		// Scheduled and cancelled missions go to separate containers, which is what keeps them
		// apart on reload.
		XmlElement node5 = doc.CreateElement("ScheduledNonCancelledMissions");
		foreach (ScheduledMissionToLaunch schdMsn in _scheduledNonCancelledMissions)
		{
			node5.AppendChild(schdMsn.SaveData(doc));
		}
		element.AppendChild(node5);
		
		XmlElement node6 = doc.CreateElement("ScheduledCancelledMissions");
		foreach (ScheduledMissionToLaunch schdMsn in _scheduledCancelledMissions)
		{
			node6.AppendChild(schdMsn.SaveData(doc));
		}
		element.AppendChild(node6);
		
		XmlElement node7 = doc.CreateElement("MissionComponentsBought");
		foreach (MissionComponent msnCmp in _missionComponentsBought)
		{
			node7.AppendChild(msnCmp.SaveData(doc));
		}
		element.AppendChild(node7);
		
		XmlElement node8 = doc.CreateElement("MissionComponentsUpdated");
		foreach (MissionComponentUpdated msnCmpUpdated in _missionComponentsUpdated)
		{
			node8.AppendChild(msnCmpUpdated.SaveData(doc));
		}
		element.AppendChild(node8);

		XmlElement node9 = doc.CreateElement("SETEmployeesAvailableBackAgain");
		foreach (SETEmployeeAvailableBackAgain aSETEmployee in _SETEmployeesAvailableBackAgain)
		{
			node9.AppendChild(aSETEmployee.SaveData(doc));
		}
		element.AppendChild(node9);

		// Achieved and cancelled goals are written with the same SaveData, each into its own
		// container.
		XmlElement node10 = doc.CreateElement("GoalsAchievedRecords");
		foreach(GoalAchievedOrCancelledRecord achievedGoal in _goalsAchievedRecords)
		{
			node10.AppendChild(achievedGoal.SaveData(doc));
		}
		element.AppendChild(node10);

		XmlElement node11 = doc.CreateElement("GoalsCancelledRecords");
		foreach(GoalAchievedOrCancelledRecord cancelledGoal in _goalsCancelledRecords)
		{
			node11.AppendChild(cancelledGoal.SaveData(doc));
		}
		element.AppendChild(node11);
		
		XmlElement node12 = doc.CreateElement("MissionRecords");
		foreach(MissionRecord missionRecord in _missionRecords)
		{
			node12.AppendChild(missionRecord.SaveData(doc));
		}
		element.AppendChild(node12);
		
		// The container is named MissionComponentsIDsBoughtForMissions, not after the field;
		// LoadData reads the same path.
		XmlElement node13 = doc.CreateElement("MissionComponentsIDsBoughtForMissions");
		foreach(string strMissionComponentIDBoughtForMission in _msnCmpsIDsBoughtForMissions)
		{
			XmlElement subNode = doc.CreateElement("MissionComponentIDBoughtForMission");
			subNode.InnerText = strMissionComponentIDBoughtForMission;
			node13.AppendChild(subNode);
		}
		element.AppendChild(node13);

		XmlElement node14 = doc.CreateElement("HiredEmployees");
		foreach (HiredEmployee aHiredEmployee in _hiredEmployees)
		{
			node14.AppendChild(aHiredEmployee.SaveData(doc));
		}
		element.AppendChild(node14);
		
		XmlElement node15 = doc.CreateElement("GraduatedEmployees");
		foreach (GraduatedEmployee aGraduatedEmployee in _graduatedEmployees)
		{
			node15.AppendChild(aGraduatedEmployee.SaveData(doc));
		}
		element.AppendChild(node15);

		// Each astronaut global ID becomes one child element holding its decimal text.
		XmlElement node16 = doc.CreateElement("AstronautsComingOutFromRestSeasonGlobalIDs");
		foreach (int anAstronautGlobalID in _astronautsComingOutFromRestSeasonGlobalIDs)
		{
			XmlElement node16_1 = doc.CreateElement("AstronautComingOutFromRestSeasonGlobalID");
			node16_1.InnerText = anAstronautGlobalID.ToString();
			node16.AppendChild(node16_1);
		}
		element.AppendChild(node16);

		// Building types are written by enum name, one child per list entry, in the same way for
		// all four building lists.
		XmlElement node17 = doc.CreateElement("SpaceCenterBuildingsConstructionStarted");
		foreach (SpaceComplexDataManager.SpaceCenterBuildingsType aSpaceCenterBuildingConstructionStarted in _spaceCenterBuildingsConstructionStarted)
		{
			XmlElement node17_1 = doc.CreateElement("SpaceCenterBuildingConstructionStarted");
			node17_1.InnerText = aSpaceCenterBuildingConstructionStarted.ToString();
			node17.AppendChild(node17_1);
		}
		element.AppendChild(node17);

		XmlElement node18 = doc.CreateElement("SpaceCenterBuildingsConstructionEnded");
		foreach (SpaceComplexDataManager.SpaceCenterBuildingsType aSpaceCenterBuildingConstructionEnded in _spaceCenterBuildingsConstructionEnded)
		{
			XmlElement node18_1 = doc.CreateElement("SpaceCenterBuildingConstructionEnded");
			node18_1.InnerText = aSpaceCenterBuildingConstructionEnded.ToString();
			node18.AppendChild(node18_1);
		}
		element.AppendChild(node18);

		XmlElement node19 = doc.CreateElement("SpaceCenterBuildingsUpgradeStarted");
		foreach (SpaceComplexDataManager.SpaceCenterBuildingsType aSpaceCenterBuildingUpgradeStarted in _spaceCenterBuildingsUpgradeStarted)
		{
			XmlElement node19_1 = doc.CreateElement("SpaceCenterBuildingUpgradeStarted");
			node19_1.InnerText = aSpaceCenterBuildingUpgradeStarted.ToString();
			node19.AppendChild(node19_1);
		}
		element.AppendChild(node19);

		XmlElement node20 = doc.CreateElement("SpaceCenterBuildingsUpgradeEnded");
		foreach (SpaceComplexDataManager.SpaceCenterBuildingsType aSpaceCenterBuildingUpgradeEnded in _spaceCenterBuildingsUpgradeEnded)
		{
			XmlElement node20_1 = doc.CreateElement("SpaceCenterBuildingUpgradeEnded");
			node20_1.InnerText = aSpaceCenterBuildingUpgradeEnded.ToString();
			node20.AppendChild(node20_1);
		}
		element.AppendChild(node20);

		// The remaining personnel lists are written in this order, but LoadData reads each one by
		// its own path, so the order of containers does not matter.
		XmlElement node21 = doc.CreateElement("DismissedEmployees");
		foreach (DismissedEmployee aDismissedEmployee in _dismissedEmployees)
		{
			node21.AppendChild(aDismissedEmployee.SaveData(doc));
		}
		element.AppendChild(node21);
		
		XmlElement node22 = doc.CreateElement("FailedBasicTrainingEmployees");
		foreach (FailedBasicTrainingEmployee aFailedBasicTrainingEmployee in _failedBasicTrainingEmployees)
		{
			node22.AppendChild(aFailedBasicTrainingEmployee.SaveData(doc));
		}
		element.AppendChild(node22);

		XmlElement node23 = doc.CreateElement("FallenAstronauts");
		foreach (FallenAstronaut aFallenAstronaut in _fallenAstronauts)
		{
			node23.AppendChild(aFallenAstronaut.SaveData(doc));
		}
		element.AppendChild(node23);

		XmlElement node24 = doc.CreateElement("ResigningEmployees");
		foreach (ResigningEmployee aResigningEmployee in _resigningEmployees)
		{
			node24.AppendChild(aResigningEmployee.SaveData(doc));
		}
		element.AppendChild(node24);

		XmlElement node25 = doc.CreateElement("RetiringEmployees");
		foreach (RetiringEmployee aRetiringEmployee in _retiringEmployees)
		{
			node25.AppendChild(aRetiringEmployee.SaveData(doc));
		}
		element.AppendChild(node25);

		// The returned element owns all the containers built above; none of them were attached to
		// doc directly.
		return element;
	}
	
	/// <summary>
	/// Fills this existing instance from a PeriodRecord element as written by SaveData. The four
	/// funds and prestige attributes must exist. Every list container is optional, because
	/// SelectNodes on a missing path returns an empty node list, which leaves that list cleared but
	/// empty.
	/// </summary>
	public void LoadData(XmlNode xmlNode)
	{
		_fundsStart = float.Parse(xmlNode.Attributes["FundsStart"].InnerText);
		_fundsEnd = float.Parse(xmlNode.Attributes["FundsEnd"].InnerText);
		
		_prestigePointsStart = int.Parse(xmlNode.Attributes["PrestigePointsStart"].InnerText);
		_prestigePointsEnd = int.Parse(xmlNode.Attributes["PrestigePointsEnd"].InnerText);

		XmlNodeList xmlNodesList;
		
		// The cast requires xmlNode to be an element; it is needed only to call HasAttribute.
		XmlElement recordElement = (XmlElement)xmlNode;

		// A record without this attribute loads with 0, so the field never keeps a value from
		// before the call.
		if (recordElement.HasAttribute("SpaceComplexBuildingsFixedCosts"))
		{
			_spaceComplexBuildingsFixedCosts = int.Parse(xmlNode.Attributes["SpaceComplexBuildingsFixedCosts"].InnerText);
		}
		else
		{
			_spaceComplexBuildingsFixedCosts = 0;
		}

		// Salaries are not reset first. Each saved entry overwrites the slot of its type, and any
		// slot without an entry keeps its previous value. For example, with a single entry for the
		// type whose value is 1, slots 0 and 2 are left as they were.
		xmlNodesList = xmlNode.SelectNodes("PersonnelGroupsSalaries/PersonnelGroupSalary");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			PersonnelManager.EmployeeTypeT employeeGroupType = (PersonnelManager.EmployeeTypeT) Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode2.Attributes["EmployeeGroupType"].InnerText);
			_personnelGroupsSalariesEnd[(int) employeeGroupType] = float.Parse(xmlNode2.InnerText.ToString());
		}
		
		// Each list is cleared before reading, so loading into a used record replaces its contents
		// instead of appending to them.
		_openedPgmCtgIDs.Clear();
		xmlNodesList = xmlNode.SelectNodes("OpenedPgmCtgsIDs/OpenedPgmCtgID");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			_openedPgmCtgIDs.Add(xmlNode2.InnerText);
		}
		
		_openedPgmIDs.Clear();
		// Each ProgramID child is handed to a fresh ProgramID, which reads its own fields from
		// that node.
		xmlNodesList = xmlNode.SelectNodes("OpenedPgmIDs/ProgramID");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			ProgramID pgmID = new ProgramID();
			pgmID.LoadData(xmlNode2);
			_openedPgmIDs.Add(pgmID);
		}
		
		_scheduledNonCancelledMissions.Clear();
		// Children are looked up as ScheduledMission, so this relies on
		// ScheduledMissionToLaunch.SaveData using that element name.
		xmlNodesList = xmlNode.SelectNodes("ScheduledNonCancelledMissions/ScheduledMission");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			ScheduledMissionToLaunch yoUOsTeOdio = new ScheduledMissionToLaunch();
			yoUOsTeOdio.LoadData(xmlNode2);
			_scheduledNonCancelledMissions.Add(yoUOsTeOdio);
		}
		
		_scheduledCancelledMissions.Clear();
		xmlNodesList = xmlNode.SelectNodes("ScheduledCancelledMissions/ScheduledMission");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			ScheduledMissionToLaunch yoUOsTeOdio = new ScheduledMissionToLaunch();
			yoUOsTeOdio.LoadData(xmlNode2);
			_scheduledCancelledMissions.Add(yoUOsTeOdio);
		}
		
		_missionComponentsBought.Clear();
		xmlNodesList = xmlNode.SelectNodes("MissionComponentsBought/MissionComponent");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			MissionComponent msnCmp = new MissionComponent();
			msnCmp.LoadData(xmlNode2);
			_missionComponentsBought.Add(msnCmp);
		}
		
		_missionComponentsUpdated.Clear();
		xmlNodesList = xmlNode.SelectNodes("MissionComponentsUpdated/MissionComponentUpdated");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			MissionComponentUpdated msnCmpUpdated = new MissionComponentUpdated();
			msnCmpUpdated.LoadData(xmlNode2);
			_missionComponentsUpdated.Add(msnCmpUpdated);
		}

		_SETEmployeesAvailableBackAgain.Clear();
		xmlNodesList = xmlNode.SelectNodes("SETEmployeesAvailableBackAgain/SETEmployeeAvailableBackAgain");
		foreach(XmlNode xmlNode2 in xmlNodesList)
		{
			SETEmployeeAvailableBackAgain aSETEmployee = new SETEmployeeAvailableBackAgain();
			aSETEmployee.LoadData(xmlNode2);
			_SETEmployeesAvailableBackAgain.Add(aSETEmployee);
		}

		_goalsAchievedRecords.Clear();
		// Both goal lists read children named GoalAchievedRecord, the element name expected from
		// GoalAchievedOrCancelledRecord.SaveData for either list.
		xmlNodesList = xmlNode.SelectNodes("GoalsAchievedRecords/GoalAchievedRecord");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			GoalAchievedOrCancelledRecord goalAchievedRecord = new GoalAchievedOrCancelledRecord();
			goalAchievedRecord.LoadData(xmlNode2);
			_goalsAchievedRecords.Add(goalAchievedRecord);
		}

		_goalsCancelledRecords.Clear();
		xmlNodesList = xmlNode.SelectNodes("GoalsCancelledRecords/GoalAchievedRecord");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			GoalAchievedOrCancelledRecord goalCancelledRecord = new GoalAchievedOrCancelledRecord();
			goalCancelledRecord.LoadData(xmlNode2);
			_goalsCancelledRecords.Add(goalCancelledRecord);
		}
		
		_missionRecords.Clear();
		xmlNodesList = xmlNode.SelectNodes("MissionRecords/MissionRecord");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			MissionRecord missionRecord = new MissionRecord();
			missionRecord.LoadData(xmlNode2);
			_missionRecords.Add(missionRecord);
		}
		
		_msnCmpsIDsBoughtForMissions.Clear();
		// Same path as the one SaveData writes, so component IDs come back in saved order.
		xmlNodesList = xmlNode.SelectNodes("MissionComponentsIDsBoughtForMissions/MissionComponentIDBoughtForMission");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			_msnCmpsIDsBoughtForMissions.Add(xmlNode2.InnerText);
		}

		_hiredEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("HiredEmployees/HiredEmployee");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			HiredEmployee aHiredEmployee = new HiredEmployee();
			aHiredEmployee.LoadData(xmlNode2);
			_hiredEmployees.Add(aHiredEmployee);
		}
		
		_graduatedEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("GraduatedEmployees/GraduatedEmployee");
		foreach (XmlNode xmlNode2 in xmlNodesList)
		{
			GraduatedEmployee aGraduatedEmployee = new GraduatedEmployee();
			aGraduatedEmployee.LoadData(xmlNode2);
			_graduatedEmployees.Add(aGraduatedEmployee);
		}

		_astronautsComingOutFromRestSeasonGlobalIDs.Clear();
		// int.Parse throws on text that is not a whole number. Because every list is refilled in
		// place, a failure here leaves the earlier lists already replaced and the later ones
		// untouched.
		xmlNodesList = xmlNode.SelectNodes("AstronautsComingOutFromRestSeasonGlobalIDs/AstronautComingOutFromRestSeasonGlobalID");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			_astronautsComingOutFromRestSeasonGlobalIDs.Add(int.Parse(aXmlNode.InnerText));
		}
		
		_spaceCenterBuildingsConstructionStarted.Clear();
		xmlNodesList = xmlNode.SelectNodes("SpaceCenterBuildingsConstructionStarted/SpaceCenterBuildingConstructionStarted");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			// Enum.Parse returns an object: the inner cast unboxes it as int and the outer cast
			// converts it back to the building type, yielding the value that was saved by name. An
			// unknown name throws.
			_spaceCenterBuildingsConstructionStarted.Add((SpaceComplexDataManager.SpaceCenterBuildingsType) (int) Enum.Parse (typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), aXmlNode.InnerText));
		}
		
		_spaceCenterBuildingsConstructionEnded.Clear();
		xmlNodesList = xmlNode.SelectNodes("SpaceCenterBuildingsConstructionEnded/SpaceCenterBuildingConstructionEnded");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			_spaceCenterBuildingsConstructionEnded.Add ((SpaceComplexDataManager.SpaceCenterBuildingsType) (int) Enum.Parse (typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), aXmlNode.InnerText));
		}
		
		_spaceCenterBuildingsUpgradeStarted.Clear();
		xmlNodesList = xmlNode.SelectNodes("SpaceCenterBuildingsUpgradeStarted/SpaceCenterBuildingUpgradeStarted");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			_spaceCenterBuildingsUpgradeStarted.Add((SpaceComplexDataManager.SpaceCenterBuildingsType) (int) Enum.Parse (typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), aXmlNode.InnerText));
		}
		
		_spaceCenterBuildingsUpgradeEnded.Clear();
		xmlNodesList = xmlNode.SelectNodes("SpaceCenterBuildingsUpgradeEnded/SpaceCenterBuildingUpgradeEnded");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			_spaceCenterBuildingsUpgradeEnded.Add ((SpaceComplexDataManager.SpaceCenterBuildingsType) (int) Enum.Parse (typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), aXmlNode.InnerText));
		}

		// The personnel lists are read in a different order from the one SaveData writes them in,
		// which works because each is selected by its own container path.
		_dismissedEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("DismissedEmployees/DismissedEmployee");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			DismissedEmployee aDismissedEmployee = new DismissedEmployee();
			aDismissedEmployee.LoadData(aXmlNode);
			_dismissedEmployees.Add(aDismissedEmployee);
		}

		// Each fallen astronaut is rebuilt by its own LoadData from one FallenAstronaut child.
		_fallenAstronauts.Clear();
		xmlNodesList = xmlNode.SelectNodes("FallenAstronauts/FallenAstronaut");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			FallenAstronaut aFallenAstronaut = new FallenAstronaut();
			aFallenAstronaut.LoadData(aXmlNode);
			_fallenAstronauts.Add(aFallenAstronaut);
		}

		_failedBasicTrainingEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("FailedBasicTrainingEmployees/FailedBasicTrainingEmployee");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			FailedBasicTrainingEmployee aFailedBasicTrainingEmployees = new FailedBasicTrainingEmployee();
			aFailedBasicTrainingEmployees.LoadData(aXmlNode);
			_failedBasicTrainingEmployees.Add(aFailedBasicTrainingEmployees);
		}

		_resigningEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("ResigningEmployees/ResigningEmployee");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			ResigningEmployee aResigningEmployee = new ResigningEmployee();
			aResigningEmployee.LoadData(aXmlNode);
			_resigningEmployees.Add(aResigningEmployee);
		}

		// Last list read; after this, every list and scalar reflects the given element, except
		// salary slots that had no entry.
		_retiringEmployees.Clear();
		xmlNodesList = xmlNode.SelectNodes("RetiringEmployees/RetiringEmployee");
		foreach (XmlNode aXmlNode in xmlNodesList)
		{
			RetiringEmployee aRetiringEmployee = new RetiringEmployee();
			aRetiringEmployee.LoadData(aXmlNode);
			_retiringEmployees.Add(aRetiringEmployee);
		}
	}
}
