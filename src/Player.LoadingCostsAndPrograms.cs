using System.Collections.Generic;
using System.Linq;
using System.Xml;

// Class to represent the player.
public partial class Player
{
#region Save and Load methods

	// A slot whose employee records no free slot of the list takes the first empty one.
	private void PutAssignmentsBackInTheirSlots(List<MissionPersonnelAssignmentSlot> slots)
	{
		List<MissionPersonnelAssignmentSlot> filledSlots = slots.FindAll(o => o != null);
		List<MissionPersonnelAssignmentSlot> unplacedSlots = new List<MissionPersonnelAssignmentSlot>();
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i] = null;
		}
		foreach (MissionPersonnelAssignmentSlot slot in filledSlots)
		{
			Employee employee = GetActiveEmployee(slot.EmployeeType, slot.EmployeeID);
			int slotID = (employee != null) ? employee.SlotIDAssignedTo : -1;
			if ((slotID >= 0) && (slotID < slots.Count) && (slots[slotID] == null))
			{
				slots[slotID] = slot;
			}
			else
			{
				unplacedSlots.Add(slot);
			}
		}
		foreach (MissionPersonnelAssignmentSlot slot in unplacedSlots)
		{
			slots[slots.IndexOf(null)] = slot;
		}
	}

	// Load variable values from a given XmlNode.
	public void LoadData(XmlNode xmlNodePlayer)
	{
		XmlNode node;

		node = xmlNodePlayer.SelectSingleNode("SpaceAgency");
		// Enum.Parse throws if the text is not a SpaceAgencyT name, so every saved game must carry
		// this tag with a valid value.
		_spaceAgency = (SpaceAgencyT) System.Enum.Parse(typeof(SpaceAgencyT), node.InnerText);
		
		_openedPgmCtgIDs.Clear();
		XmlNodeList nodeOpenedProgramsCategoriesIDs = xmlNodePlayer.SelectNodes("OpenedPgmCtgsIDs/OpenedPgmCtgID");
		foreach (XmlNode nodeOpenedProgramCategoryID in nodeOpenedProgramsCategoriesIDs)
		{
			_openedPgmCtgIDs.Add(nodeOpenedProgramCategoryID.InnerText);
		}
		
		// This count and the season count below are optional in saves; when the tag is missing
		// they start at 0, not at the -1 that makes GetNumberOfOpenedRocketPrograms recompute the
		// count.
		_numOpenedRocketPrograms = 0;
		node = xmlNodePlayer.SelectSingleNode("NumberOfOpenedRocketPrograms");
		if (node != null)
		{
			_numOpenedRocketPrograms = int.Parse(node.InnerText);
		}
		
		_numOpenedRocketProgramsCurrentSeason = 0;
		node = xmlNodePlayer.SelectSingleNode("NumberOfOpenedRocketProgramsCurrentSeason");
		if (node != null)
		{
			_numOpenedRocketProgramsCurrentSeason = int.Parse(node.InnerText);
		}

		// The list is cleared first so loading over an existing player does not mix old and saved
		// IDs.
		_pgmCtgsIDsThatWereAvailableLastTurn.Clear();
		XmlNodeList nodeProgramCategoriesWhichWereAvailableInLastTurn = xmlNodePlayer.SelectNodes("PgmCtgsIDsThatWereAvailableLastTurn/PgmCtgsIDThatWasAvailableLastTurn");
		foreach (XmlNode nodeProgramCategoryWhichWasAvailableInLastTurn in nodeProgramCategoriesWhichWereAvailableInLastTurn)
		{
			_pgmCtgsIDsThatWereAvailableLastTurn.Add(nodeProgramCategoryWhichWasAvailableInLastTurn.InnerText);
		}

		_openedPgmIDs.Clear();
		XmlNodeList nodeOpenedProgramsIDs = xmlNodePlayer.SelectNodes("OpenedPgmIDs/ProgramID");
		foreach (XmlNode nodeProgramID in nodeOpenedProgramsIDs)
		{
			ProgramID pgmID = new ProgramID();
			pgmID.LoadData(nodeProgramID);
			_openedPgmIDs.Add(pgmID);
		}

		// GameMode, NextScheduledMissionID, PrestigePoints, Funds and the three mission counters
		// are required tags; a missing one makes SelectSingleNode return null and the parse
		// throws.
		node = xmlNodePlayer.SelectSingleNode("GameMode");
		_gameMode = (GameModeT.GameMode) System.Enum.Parse(typeof(GameModeT.GameMode), node.InnerText);
		
		node = xmlNodePlayer.SelectSingleNode("NextScheduledMissionID");
		_nextScheduledMissionID = int.Parse(node.InnerText);
		
		node = xmlNodePlayer.SelectSingleNode("PrestigePoints");
		_prestigePoints = int.Parse(node.InnerText);
		
		node = xmlNodePlayer.SelectSingleNode("Funds");
		// float.Parse uses the current culture, so the text must use that culture's decimal
		// separator.
		_funds = float.Parse(node.InnerText);

		node = xmlNodePlayer.SelectSingleNode("SuccessfulMissions");
		_successfulMissions = int.Parse(node.InnerText);
		
		node = xmlNodePlayer.SelectSingleNode("FailedMissions");
		_failedMissions = int.Parse(node.InnerText);
		
		node = xmlNodePlayer.SelectSingleNode("CancelledMissions");
		_cancelledMissions = int.Parse(node.InnerText);
		
		// Mission components
		_missionComponents.Clear();
		XmlNodeList nodeMissionComponents = xmlNodePlayer.SelectNodes("MissionComponents/MissionComponent");
		foreach (XmlNode nodeMissionComponent in nodeMissionComponents)
		{
			// Each component is first copied from the catalog entry found by its "ID" attribute,
			// then the saved per-player values are applied over it. The ID must exist in the
			// catalog.
			MissionComponent missionComponent = new MissionComponent(_missionComponentsManagerRef.GetMissionComponent(((XmlNode)nodeMissionComponent.Attributes["ID"]).InnerText));
			missionComponent.LoadData(nodeMissionComponent);
			_missionComponents.Add(missionComponent);
		}
		
		_scheduledNonCancelledMissions.Clear();
		XmlNodeList nodeScheduledNonCancelledMissions = xmlNodePlayer.SelectNodes("ScheduledNonCancelledMissions/ScheduledMission");
		foreach (XmlNode nodeScheduledMission in nodeScheduledNonCancelledMissions)
		{
			ScheduledMissionToLaunch scheduledMission = new ScheduledMissionToLaunch();
			scheduledMission.LoadData(nodeScheduledMission);
			_scheduledNonCancelledMissions.Add(scheduledMission);
		}

		// This index refers to positions in the non-cancelled list loaded just above, so it is
		// read after that list.
		node = xmlNodePlayer.SelectSingleNode("ScheduledNonCancelledMissionIndex");
		_nextSchedNonCancelledMsnsIndex = int.Parse(node.InnerText);

		_scheduledCancelledMissions.Clear();
		XmlNodeList nodeScheduledCancelledMissions = xmlNodePlayer.SelectNodes("ScheduledCancelledMissions/ScheduledMission");
		foreach (XmlNode nodeScheduledMission in nodeScheduledCancelledMissions)
		{
			ScheduledMissionToLaunch scheduledMission = new ScheduledMissionToLaunch();
			scheduledMission.LoadData(nodeScheduledMission);
			_scheduledCancelledMissions.Add(scheduledMission);
		}
		
		// Goals IDs
		_goalsAchievedIDs.Clear();
		XmlNodeList nodeGoalsAchievedIDs = xmlNodePlayer.SelectNodes("GoalsAchievedIDs/GoalAchievedID");
		foreach (XmlNode nodeGoalAchievedID in nodeGoalsAchievedIDs)
		{
			_goalsAchievedIDs.Add(nodeGoalAchievedID.InnerText);
		}
		
		_goalsCancelledIDs.Clear();
		XmlNodeList nodeGoalsCancelledIDs = xmlNodePlayer.SelectNodes("GoalsCancelledIDs/GoalCancelledID");
		foreach (XmlNode nodeGoalCancelleddID in nodeGoalsCancelledIDs)
		{
			_goalsCancelledIDs.Add(nodeGoalCancelleddID.InnerText);
		}
		
		// Periods records
		_periodRecords.Clear();
		XmlNodeList nodePeriodsRecords = xmlNodePlayer.SelectNodes("PeriodRecords/PeriodRecord");
		foreach (XmlNode nodePeriodRecord in nodePeriodsRecords)
		{
			PeriodRecord periodRecord = new PeriodRecord();
			periodRecord.LoadData(nodePeriodRecord);
			_periodRecords.Add(periodRecord);
		}
		
		_missionsInProgress.Clear();
		XmlNodeList nodesScheduledMissionInProgress = xmlNodePlayer.SelectNodes("MissionsInProgress/ScheduledMission");
		foreach (XmlNode nodeScheduledMissionInProgress in nodesScheduledMissionInProgress)
		{
			ScheduledMissionInProgress scheduledMissionInProgress = new ScheduledMissionInProgress();
			scheduledMissionInProgress.LoadData(nodeScheduledMissionInProgress);
			_missionsInProgress.Add(scheduledMissionInProgress);
		}
		
		// Missions scrubbed
		_missionsScrubbedAndPostponedForXDays.Clear();
		XmlNodeList nodesMissionScrubbed = xmlNodePlayer.SelectNodes("MissionsScrubbedAndPostponedForXDays/MissionScrubbedAndPostponedForXDays");
		foreach (XmlNode nodeMissionScrubbed in nodesMissionScrubbed)
		{
			ScheduledMissionToLaunch missionScrubbed = new ScheduledMissionToLaunch();
			missionScrubbed.LoadData(nodeMissionScrubbed);
			_missionsScrubbedAndPostponedForXDays.Add(missionScrubbed);
		}
		// The fetch index points into the scrubbed list loaded just above.
		node = xmlNodePlayer.SelectSingleNode("NextMissionScrubbedAndPostponedForXDaysToFetchIndex");
		_nextMissionScrubbedAndPostponedForXDaysToFetchIndex = int.Parse(node.InnerText);
		
		_tasksAchieved.Clear();
		XmlNodeList nodesTaskAchieved = xmlNodePlayer.SelectNodes("TasksAchieved/TaskAchieved");
		foreach (XmlNode nodeTaskAchieved in nodesTaskAchieved)
		{
			TaskAchieved taskAchieved = new TaskAchieved();
			taskAchieved.LoadData(nodeTaskAchieved);
			_tasksAchieved.Add(taskAchieved);
		}
		
		_permanentMissionComponents.Clear();
		XmlNodeList nodesPermMissionComponents = xmlNodePlayer.SelectNodes("MissionStepPermanentMissionComponents/MissionStepPermanentMissionComponent");
		foreach (XmlNode nodePermComponent in nodesPermMissionComponents)
		{
			MissionStepPermanentMissionComponent permanentMissionComponent = new MissionStepPermanentMissionComponent();
			permanentMissionComponent.LoadData(nodePermComponent);
			_permanentMissionComponents.Add(permanentMissionComponent);
		}

		// Load personnel groups data
		XmlNodeList nodePersonnelGroupsList = xmlNodePlayer.SelectNodes("PersonnelGroups/PersonnelGroup");
		// Personnel groups are matched by position, not by ID, so the saved order must match the
		// order of _personnelGroups. More saved groups than existing groups throws an index error.
		// Groups with no saved entry keep their current data.
		int groupIndex = 0;
		foreach (XmlNode nodePersonnelGroup in nodePersonnelGroupsList)
		{
			_personnelGroups[groupIndex].LoadData(nodePersonnelGroup);

			groupIndex++;
		}

		// Saves hold only the filled slots of a mission, so each goes back to the slot that its
		// employee records.
		foreach (ScheduledMissionBase mission in _scheduledNonCancelledMissions.Concat(_missionsInProgress).Concat(_missionsScrubbedAndPostponedForXDays))
		{
			PutAssignmentsBackInTheirSlots(mission.AssignedFlightControllers);
			PutAssignmentsBackInTheirSlots(mission.AssignedFlightCrew);
		}

		_dismissedEmployees.Clear();
		XmlNodeList nodeDismissedEmployeesList = xmlNodePlayer.SelectNodes("DismissedEmployees/DismissedEmployee");
		foreach (XmlNode nodeDismissedEmployee in nodeDismissedEmployeesList)
		{
			// The EmployeeType attribute is read before construction because the constructor needs
			// the type. LoadData then fills in the rest.
			PersonnelManager.EmployeeTypeT newEmployeeTypeToDismiss = (PersonnelManager.EmployeeTypeT)System.Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), ((XmlNode)nodeDismissedEmployee.Attributes["EmployeeType"]).InnerText);
			DismissedEmployee dismissedEmployee = new DismissedEmployee(newEmployeeTypeToDismiss);
			dismissedEmployee.LoadData(nodeDismissedEmployee);
			_dismissedEmployees.Add(dismissedEmployee);
		}

		_failedBasicTrainingEmployees.Clear();
		XmlNodeList nodeFailedBasicTrainingEmployeesList = xmlNodePlayer.SelectNodes("FailedBasicTrainingEmployees/FailedBasicTrainingEmployee");
		foreach (XmlNode nodeFailedBasicTrainingEmployee in nodeFailedBasicTrainingEmployeesList)
		{
			PersonnelManager.EmployeeTypeT newEmployeeTypeWhoFailedBasicTraining = (PersonnelManager.EmployeeTypeT)System.Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), ((XmlNode)nodeFailedBasicTrainingEmployee.Attributes["EmployeeType"]).InnerText);
			FailedBasicTrainingEmployee failedBasicTrainingEmployee = new FailedBasicTrainingEmployee(newEmployeeTypeWhoFailedBasicTraining);
			failedBasicTrainingEmployee.LoadData(nodeFailedBasicTrainingEmployee);
			_failedBasicTrainingEmployees.Add(failedBasicTrainingEmployee);
		}

		_fallenAstronauts.Clear();
		XmlNodeList nodeFallenAstronautsList = xmlNodePlayer.SelectNodes("FallenAstronauts/FallenAstronaut");
		foreach (XmlNode nodeFallenAstronaut in nodeFallenAstronautsList)
		{
			FallenAstronaut fallenAstronaut = new FallenAstronaut();
			fallenAstronaut.LoadData(nodeFallenAstronaut);
			_fallenAstronauts.Add(fallenAstronaut);
		}

		_resigningEmployees.Clear();
		XmlNodeList nodeResigningEmployeesList = xmlNodePlayer.SelectNodes("ResigningEmployees/ResigningEmployee");
		foreach (XmlNode nodeResigningEmployee in nodeResigningEmployeesList)
		{
			ResigningEmployee resigningEmployee = new ResigningEmployee();
			resigningEmployee.LoadData(nodeResigningEmployee);
			_resigningEmployees.Add(resigningEmployee);
		}

		_retiringEmployees.Clear();
		XmlNodeList nodeRetiringEmployeesList = xmlNodePlayer.SelectNodes("RetiringEmployees/RetiringEmployee");
		foreach (XmlNode nodeRetiringEmployee in nodeRetiringEmployeesList)
		{
			RetiringEmployee retiringEmployee = new RetiringEmployee();
			retiringEmployee.LoadData(nodeRetiringEmployee);
			_retiringEmployees.Add(retiringEmployee);
		}


		// Load Space Complex Data

		// Load space complex show buildings button status
		node = xmlNodePlayer.SelectSingleNode("SpaceComplexShowBuildingsButtonActive");
		_spaceComplexShowBuildingsButtonActive = bool.Parse(node.InnerText);

		// Load space center buildings states.
		XmlNodeList nodeSpaceCenterBuildingStatesList = xmlNodePlayer.SelectNodes("SpaceCenterBuildingsStates/SpaceCenterBuildingState"); 	 
		// A new dictionary is built on every load. Two saved states with the same building type
		// make Add throw.
		_spaceCenterBuildingStates = new Dictionary<SpaceComplexDataManager.SpaceCenterBuildingsType, SpaceCenterBuildingState>();
		foreach (XmlNode nodeSpaceCenterBuildingState in nodeSpaceCenterBuildingStatesList)
		{
			SpaceCenterBuildingState spaceCenterBuildingState = new SpaceCenterBuildingState();
			spaceCenterBuildingState.LoadData(nodeSpaceCenterBuildingState);
			// Add spaceCenterBuildingState to dictionary.
			_spaceCenterBuildingStates.Add(spaceCenterBuildingState.SpaceCenterBuildingType, spaceCenterBuildingState);
		}

		// Load acknowledged messages at the Instructions window.
		XmlNodeList nodeInstructionMessagesAcknowledgedList = xmlNodePlayer.SelectNodes("InstructionMessagesAcknowledged/InstructionMessageAcknowledged");
		// Entries are appended without clearing; this list is only emptied in Initialize.
		foreach (XmlNode nodeInstructionMessageAcknowledged in nodeInstructionMessagesAcknowledgedList)
		{	
			_instructionMessagesAcknowledged.Add(nodeInstructionMessageAcknowledged.InnerText);			
		}
	
		// Load last opened Program Management screen per program.
		XmlNodeList nodelastProgramManManagScreenOpenedPerPgmList = xmlNodePlayer.SelectNodes("LastProgramManagementScreensOpenedPerProgram/LastProgramManagementScreensOpened");
		// Add throws if the same program appears twice. As with the list above, this dictionary is
		// only cleared in Initialize.
		foreach (XmlNode nodelastProgramManManagScreenOpenedPerPgm in nodelastProgramManManagScreenOpenedPerPgmList)
		{			
			ProgramID pgmId = new ProgramID();
			pgmId.PgmCtgID = ((XmlNode)nodelastProgramManManagScreenOpenedPerPgm.Attributes["PgmCtgID"]).InnerText;
			pgmId.PgmID = ((XmlNode)nodelastProgramManManagScreenOpenedPerPgm.Attributes["PgmID"]).InnerText;
			ProgramManagementScreenTypeT pgmMngmtScreenType = (ProgramManagementScreenTypeT)System.Enum.Parse(typeof(ProgramManagementScreenTypeT), ((XmlNode)nodelastProgramManManagScreenOpenedPerPgm.Attributes["ProgramManagementScreenType"]).InnerText);
			
			// The key is a ProgramID built from the PgmCtgID and PgmID attributes. The screen type
			// must be a valid ProgramManagementScreenTypeT name.
			_lastProgramManagementScreensOpenedPerProgram.Add(pgmId, pgmMngmtScreenType);
		}

		// Not all saved games have the following tags.
		// Verify if the node is not equal to null before using it.
		node = xmlNodePlayer.SelectSingleNode("NumberOfSeasonsElapsed");
		// When a tag is absent, the field keeps whatever value it already had, which is 0 after
		// Initialize.
		if (node != null)
		{
			_numberOfSeasonsElapsed = int.Parse(node.InnerText);
		}
		node = xmlNodePlayer.SelectSingleNode("PrestigePointsInLastBudgetReview");
		if (node != null)
		{
			_prestigePointsInLastBudgetReview = int.Parse(node.InnerText);
		}

		// In the case of _yearWhenLastBatchOfEmployeesWereHired, get the year if the substag was successfully parsed; otherwise, it defaults to 1954.
		node = xmlNodePlayer.SelectSingleNode("YearWhenLastBatchOfEmployeesWereHired");
		if (node != null)
		{
			// All three attributes must be present once the tag exists. A missing attribute leaves
			// a null node, and reading its InnerText throws.
			_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.SET] = int.Parse(((XmlNode)node.Attributes["SET"]).InnerText);
			_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.MISSIONCONTROL] = int.Parse(((XmlNode)node.Attributes["MISSIONCONTROL"]).InnerText);
			_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.ASTRONAUTS] = int.Parse(((XmlNode)node.Attributes["ASTRONAUTS"]).InnerText);
		}
		else
		{
			_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.SET]
				= _yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.MISSIONCONTROL]
				= _yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.ASTRONAUTS]
				= 1954;
		}

		// Load Long Term Campaign Objectives
		XmlNodeList nodeLongTermCampaignObjectivesList = xmlNodePlayer.SelectNodes("LongTermCampaignObjectives/CampaignObjective");
		// The campaign objectives and the default-rocket dictionary below are appended without
		// clearing, so they depend on Initialize having emptied them. A repeated mission
		// configuration makes the dictionary Add throw.
		foreach (XmlNode nodeLongTermCampaignObjective in nodeLongTermCampaignObjectivesList)
		{
			CampaignObjective campaignObj = new CampaignObjective();
			campaignObj.LoadData(nodeLongTermCampaignObjective, false);
			_longTermCampaignObjectives.Add(campaignObj);
		}
		// Load Short Term Campaign Objectives
		XmlNodeList nodeShortTermCampaignObjectivesList = xmlNodePlayer.SelectNodes("ShortTermCampaignObjectives/CampaignObjective");
		foreach (XmlNode nodeShortTermCampaignObjective in nodeShortTermCampaignObjectivesList)
		{
			CampaignObjective campaignObj = new CampaignObjective();
			campaignObj.LoadData(nodeShortTermCampaignObjective, false);
			_shortTermCampaignObjectives.Add(campaignObj);
		}

		// Load Default Rockets For All Msn Cnfgs
		XmlNodeList nodeDefaultRocketForMsnCnfgList = xmlNodePlayer.SelectNodes("DefaultRocketsForAllMsnCnfgs/DefaultRocketsForMsnCnfg");
		foreach (XmlNode nodeDefaultRocketForMsnCnfg in nodeDefaultRocketForMsnCnfgList)
		{
			DefaultRocketsForMsnCnfg defaultRocketForMsnCnfg = new DefaultRocketsForMsnCnfg();
			defaultRocketForMsnCnfg.LoadData(nodeDefaultRocketForMsnCnfg);

			// MissionConfigurationID object required before adding entry to the dictionary.
			MissionConfigurationID msnCnfgID = new MissionConfigurationID(defaultRocketForMsnCnfg.PgmCtgID,
			                                                         defaultRocketForMsnCnfg.PgmID,
			                                                         defaultRocketForMsnCnfg.MsnCnfgID);
			// Add defaultRocketForMsnCnfg to dictionary
			_defaultRocketsForAllMsnCnfgs.Add(msnCnfgID, defaultRocketForMsnCnfg);
		}

		// Not all saved games have the following tags.
		// Verify if the node is not equal to null before using it.
		node = xmlNodePlayer.SelectSingleNode("ChancesForTriggeringGoodRandomEvents");
		if (node != null) ChancesForTriggeringGoodRandomEvents = float.Parse(node.InnerText);
		node = xmlNodePlayer.SelectSingleNode("ChancesForTriggeringBadRandomEvents");
		if (node != null) ChancesForTriggeringBadRandomEvents = float.Parse(node.InnerText);
		node = xmlNodePlayer.SelectSingleNode("ChancesForTriggeringDecisionEvents");
		if (node != null) ChancesForTriggeringDecisionEvents = float.Parse(node.InnerText);
		node = xmlNodePlayer.SelectSingleNode("MaxNumLaunchesAllowedThisSeason");
		// The saved tag is named "...ThisSeason", but the property it loads into is named
		// "...NextSeason". Both refer to the same _maxNumLaunchesAllowedThisSeason field, so keep
		// the tag name as it is so older saves still load.
		if (node != null) MaxNumLaunchesAllowedNextSeason = int.Parse(node.InnerText);
		node = xmlNodePlayer.SelectSingleNode("MissionComponentsUnavailable");
		if (node != null) MissionComponentsUnavailable.LoadData(node);

		// Fixed costs multiplier
		node = xmlNodePlayer.SelectSingleNode("FixedCostsMultiplier");
		// Without the tag, the multiplier keeps its Initialize value of factor 1.0 for 0 seasons.
		if (node != null) _fixedCostsMultiplier.LoadData(node);

		// RD results multiplier
		node = xmlNodePlayer.SelectSingleNode("RDResultsMultiplier");
		if (node != null) _RDResultsMultiplier.LoadData(node);

		// Now load the Museum records. If none exist, just use default empty values.
		node = xmlNodePlayer.SelectSingleNode("MuseumRecords");
		if (node != null) _museumRecords.LoadData(node);
	}

#endregion


	// Property for Space Agency Type.
	public SpaceAgencyT SpaceAgency
	{
		get
		{
			return _spaceAgency; 
		}
		set
		{
			_spaceAgency = value; 
		}
	}

	// Property for Space Agency Type as Program Management zero-based index.
	public int SpaceAgencyAsZeroBasedIndex
	{
		// Example: with _spaceAgency at 1 this returns 0. SpaceAgencyUndefined gives whatever its
		// numeric value minus 1 is.
		get
		{
			// Because _spaceAgency starts at 1, the subtraction of 1 is necessary
			// to obtain the zero-based index that will be returned.
			return (int)_spaceAgency - 1;
		}
	}
	
	// Property for Opened Programs Categories.
	public List<string> OpenedPgmCtgIDs
	{
		get
		{
			return _openedPgmCtgIDs;
		}
	}
	
	// Property for list of program categories that were available in the last turn.
	public HashSet<string> PgmCtgsIDsThatWereAvailableLastTurn
	{
		get
		{
			return _pgmCtgsIDsThatWereAvailableLastTurn;
		}
	}
	
	// Property for list of Opened ProgramsIDs.
	public List<ProgramID> OpenedPgmsIDs
	{
		get
		{
			return _openedPgmIDs;
		}
	}
	
	// Property for Game Mode.
	public GameModeT.GameMode GameMode
	{
		get
		{
			return _gameMode;
		}
	}
	
	// Property for Prestige Points.
	public int PrestigePoints
	{
		get
		{
			return _prestigePoints;
		}
		set
		{
			_prestigePoints = value;
		}
	}
	
	// Property for Funds.
	public float Funds
	{
		get
		{
			return _funds;
		}
		set
		{
			_funds = value;
		}
	}
	
	// Property for Successful Missions.
	public int SuccessfulMissions
	{
		get
		{
			return _successfulMissions;
		}
	}
	
	// Property for Failed Missions.
	public int FailedMissions
	{
		get
		{
			return _failedMissions;
		}
	}
	
	// Property for Cancelled Missions.
	public int CancelledMissions
	{
		get
		{
			return _cancelledMissions;
		}
	}
	
	// Properties for lists of ScheduledMissions.
	public List<ScheduledMissionBase> ScheduledNonCancelledMissions
	{
		get
		{
			return _scheduledNonCancelledMissions;
		}
	}
	public List<ScheduledMissionBase> ScheduledCancelledMissions
	{
		get
		{
			return _scheduledCancelledMissions;
		}
	}
	
	// Property for acsses to Goals achieved IDs.
	public List<string> GoalsAchievedIDs
	{
		get
		{
			return _goalsAchievedIDs;
		}
	}

	// Property for acsses to Goals cancelled IDs.
	public List<string> GoalsCancelledIDs
	{
		get
		{
			return _goalsCancelledIDs;
		}
	}

	// Get list of goals achieved and cancelled IDs.
	public List<string> GetGoalsAchievedOrCancelledIDs()
	{
		// Achieved IDs come first, then cancelled ones. An ID present in both lists appears twice.
		List<string> outList = new List<string>();
		outList.AddRange(GoalsAchievedIDs);
		outList.AddRange(GoalsCancelledIDs);
		return outList;		
	}
	
	// Get reference to the last period record in the list, or return null if list is empty.
	public PeriodRecord GetLastPeriodRecord()
	{
		return _periodRecords.Count > 0 ? _periodRecords[_periodRecords.Count-1] : null;
	}
	
	// Properties for list of missions in progress.
	public List<ScheduledMissionBase> MissionsInProgress
	{
		get
		{
			return _missionsInProgress;
		}
	}

	// Property for SpaceComplexShowBuildingsButtonActive
	public bool SpaceComplexShowBuildingsButtonActive
	{
		get { return _spaceComplexShowBuildingsButtonActive; }
		set { _spaceComplexShowBuildingsButtonActive = value; }
	}

	// Property for the number of seasons elapsed.
	public int NumberOfSeasonsElapsed
	{
		get{ return _numberOfSeasonsElapsed; }
		set{ _numberOfSeasonsElapsed = value; }
	}

	// Property of prestige points in last budget review.
	public int PrestigePointsInLastBudgetReview
	{
		get{ return _prestigePointsInLastBudgetReview; }
		set{ _prestigePointsInLastBudgetReview = value; }
	}
	
	// Property for long term campaign objectives.
	public List<CampaignObjective> LongTermCampaignObjectives
	{
		get{ return _longTermCampaignObjectives; }
	}
	
	// Property for short term campaign objectives.
	public List<CampaignObjective> ShortTermCampaignObjectives
	{
		get{ return _shortTermCampaignObjectives; }
	}
	
	// Property for Has Failed Long Term Campaign Objective.
	public bool HasFailedLongTermCampaignObjective
	{
		get{ return _hasFailedLongTermCampaignObjective; }
		set{ _hasFailedLongTermCampaignObjective = value; }
	}
	
	// Property for Has Accomplished Long Term Campaign Objective In Last Turn.
	public bool HasAccomplishedLongTermCampaignObjectiveInLastTurn
	{
		get{ return _hasAccomplishedLongTermCampaignObjectiveInLastTurn; }
		set{ _hasAccomplishedLongTermCampaignObjectiveInLastTurn = value; }
	}
	
	// Property for chances for triggering good random events.
	public float ChancesForTriggeringGoodRandomEvents
	{
		get{ return _chancesForTriggeringGoodRandomEvents; }
		set{ _chancesForTriggeringGoodRandomEvents = value; }
	}
	
	// Property for chances for triggering bad random events.
	public float ChancesForTriggeringBadRandomEvents
	{
		get{ return _chancesForTriggeringBadRandomEvents; }
		set{ _chancesForTriggeringBadRandomEvents = value; }
	}
	
	// Property for chances for triggering decision events.
	public float ChancesForTriggeringDecisionEvents
	{
		get{ return _chancesForTriggeringDecisionEvents; }
		set{ _chancesForTriggeringDecisionEvents = value; }
	}
	
	// Property for maximum number of launches allowed each turn.
	public int MaxNumLaunchesAllowedNextSeason {
		get { return _maxNumLaunchesAllowedThisSeason; }
		set { _maxNumLaunchesAllowedThisSeason = value; }
	}
	
	// Record for the mission components which aren't available.
	public MissionComponentsUnavailable MissionComponentsUnavailable {
		get { return _missionComponentsUnavailable; }
	}
	
	// Museum Records
	public MuseumRecords MuseumRecords
	{
		get { return _museumRecords; }
	}
	
	
	// Initialize the variables to default values or reset the lists of the Player.
	public void Initialize(GoalsManager goalsManager, MissionComponentsManager missionComponentsManager)
	{
		// Collections are cleared rather than replaced, so references already handed out through
		// the properties stay valid.
		_spaceAgency = SpaceAgencyT.SpaceAgencyUndefined;
		_openedPgmCtgIDs.Clear();
		_numOpenedRocketPrograms = 0;
		_numOpenedRocketProgramsCurrentSeason = 0;
		_pgmCtgsIDsThatWereAvailableLastTurn.Clear();
		_openedPgmIDs.Clear();
		// A reset player defaults to Sandbox, which leaves out the campaign objectives added in
		// InitializeFirstSeason.
		_gameMode = GameModeT.GameMode.Sandbox;
		_nextScheduledMissionID = 0;
		_prestigePoints = 0;
		_funds = 0;
		_successfulMissions = 0;
		_failedMissions = 0;
		_cancelledMissions = 0;

		// Clear mission components list
		_missionComponents.Clear();
		
		_scheduledNonCancelledMissions.Clear();
		_nextSchedNonCancelledMsnsIndex = 0;
		_scheduledCancelledMissions.Clear();
		_goalsAchievedIDs.Clear();
		_goalsCancelledIDs.Clear();
		_periodRecords.Clear();
		_missionsInProgress.Clear();
		_missionsInProgressToFetchOrder.Clear();
		_missionsScrubbedAndPostponedForXDays.Clear();
		_nextMissionScrubbedAndPostponedForXDaysToFetchIndex = 0;
		_tasksAchieved.Clear();
		_permanentMissionComponents.Clear();

		_dismissedEmployees.Clear();
		_fallenAstronauts.Clear();

		_instructionMessagesAcknowledged.Clear();
		_lastProgramManagementScreensOpenedPerProgram.Clear();

		_numberOfSeasonsElapsed = 0;
		_prestigePointsInLastBudgetReview = 0;

		_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.SET] =
		_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.MISSIONCONTROL] =
		_yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.ASTRONAUTS] = 1954;
		
		_longTermCampaignObjectives.Clear();
		_shortTermCampaignObjectives.Clear();
		_hasFailedLongTermCampaignObjective = false;
		_hasAccomplishedLongTermCampaignObjectiveInLastTurn = false;
		
		_defaultRocketsForAllMsnCnfgs.Clear();

		_chancesForTriggeringGoodRandomEvents = 0.2f;
		_chancesForTriggeringBadRandomEvents = 0.05f;
		_chancesForTriggeringDecisionEvents = 1.0f;
		
		// int.MaxValue means there is effectively no launch limit until something lowers it.
		_maxNumLaunchesAllowedThisSeason = int.MaxValue;
		
		_missionComponentsUnavailable.Reset();

		// A factor of 1.0 applied for 0 seasons leaves costs and R&D results unchanged.
		_fixedCostsMultiplier.SetMultiplierFactorAndNumberOfSeasons(1.0f, 0);
		_RDResultsMultiplier.SetMultiplierFactorAndNumberOfSeasons(1.0f, 0);
		_museumRecords = new MuseumRecords();

		// The manager references are set here, so LoadData must run after Initialize, since it
		// uses _missionComponentsManagerRef.
		_goalsManagerRef = goalsManager;
		_missionComponentsManagerRef = missionComponentsManager;

		InitializePersonnel();
	}


	// Initializes a new season of the game.
	// Players' initial list of personnel groups are also initialized here.
	public void InitializeFirstSeason(GameWorld gameWorld, GameModeT.GameMode GameMode, DifficultyLevelT difficultyLevel, SpaceAgencyT spaceAgency, PersonnelManager personnelManager, ConstantsManager constantsManager, SPMRandom spmRandom)
	{
		_gameMode = GameMode;
		_spaceAgency = spaceAgency;
		_nextScheduledMissionID = 0;
		// This 0 is overwritten two lines below by the configured initial prestige.
		_prestigePoints = 0;

		// Set the player initial funds and prestige points.
		_funds = constantsManager.PlayerInitialFunds;
		_prestigePoints = constantsManager.PlayerInitialPrestigePoints;		

		// Store the funds and prestige point of the player as the funds and prestige points of the start of this period.
		StoreRecordsPeriodStart();
		
		GetInitialGroupOfSETEmployees(personnelManager, spmRandom, 5, 20);

		// Now initialize the Space Center buildings levels.
		InitializeSpaceCenterBuildings();

		// Add the campaign objectives for the agency only if playing in the GSA campaign mode.
		if(_gameMode == GameModeT.GameMode.CampaignGSA)
		{
			if(_spaceAgency == SpaceAgencyT.GSA)
			{
				AddLongTermCampaignObjective(gameWorld.RetrieveLongTermGSACampaignObjectives());

				// Hard mode has 3 budget reviews per term, the other levels have 2.
				int budgetReviewsPerTerm = 2;
				// Example: BuzzHard passes 3 reviews per term to the short-term objective
				// generator; every other level passes 2.
				if(difficultyLevel == DifficultyLevelT.BuzzHard)
				{
					budgetReviewsPerTerm = 3;
				}
				// The next budget review number is computed from this player, so it reflects the
				// period record and season count already set above.
				AddShortTermCampaignObjectives(gameWorld.RetrieveShortTermGSACampaignObjectives(gameWorld.ComputeNextBudgetReviewNumber(this), budgetReviewsPerTerm, spmRandom));
			}
		}
	}
	
	
	// Reset the index of the next mission scrubbed and postponed to fetch.
	public void PrepareToRunScheduledMissions()
	{
		_nextMissionScrubbedAndPostponedForXDaysToFetchIndex = 0;
	}
	
	
	// Store the funds and prestige points that are the starting values for this period.
	public void StoreRecordsPeriodStart()
	{
		PeriodRecord perState = new PeriodRecord();
		// The end values stay at 0 until StoreRecordsPeriodEnd fills them in.
		perState.FundsStart = perState.FundsEnd = 0.0f;
		perState.PrestigePointsStart = perState.PrestigePointsEnd = 0;

		perState.FundsStart = _funds;
		perState.PrestigePointsStart = _prestigePoints;
		
		// Add the new record to the last of the record list.
		_periodRecords.Add(perState);
	}

	
	// Store the funds and prestige points earned in the past period.
	public void StoreRecordsPeriodEnd(SpaceComplexDataManager spaceComplexDataManager)
	{
		// Get the last record.
		PeriodRecord perState = GetLastPeriodRecord();
		
		// Update the period record object with funds and prestige points earned last turn.
		perState.FundsEnd = _funds;
		perState.PrestigePointsEnd = _prestigePoints;

		// Store the value of the current space complex buildings with the fixed cost.
		perState.SpaceComplexBuildingsFixedCosts = ComputeSpaceComplexBuildingsFixedCost(spaceComplexDataManager);

		// Store the value of the current personnel groups with the salaries.
		for (int i = 0; i < 3; i++)
		{
			PersonnelManager.EmployeeTypeT newEmployeeType = (PersonnelManager.EmployeeTypeT)i;
			
			perState.PersonnelGroupsSalariesEnd[i] = GetPersonnelGroupCombinedSalary(newEmployeeType);
		}

	}
	
	
	// Return the income balance by subtracting the total fixed costs from the total income.
	public float ComputeIncomeBalance(float currentBudgetPerSeason, ProgramsManager programsManager, SpaceComplexDataManager spaceComplexDataManager)
	{
		// Example: a budget of 1000 with 1200 in fixed costs returns -200; a negative result means
		// costs exceed income.
		return currentBudgetPerSeason - ComputeFixedCosts(programsManager, spaceComplexDataManager);
	}
	
	
	// Return the total fixed costs by adding the personnel salaries, the programs and mission components
	// maintenance costs and the space complex buildings maintenance costs, scaled by the fixed costs
	// multiplier of a random event while it lasts.
	public float ComputeFixedCosts(ProgramsManager programsManager, SpaceComplexDataManager spaceComplexDataManager)
	{
		float totalFixedCosts = 0; 
		
		// Salaries, program and component upkeep, and building upkeep are added together. The int
		// building cost is promoted to float.
		totalFixedCosts += GetAllPersonnelGroupsCombinedSalary();

		totalFixedCosts += ComputeProgramsAndMissionComponentsFixedCosts(programsManager);

		totalFixedCosts += ComputeSpaceComplexBuildingsFixedCost(spaceComplexDataManager);
		
		return totalFixedCosts * _fixedCostsMultiplier.MultiplierFactor;
	}
	
	
	// Return the total fixed costs associated to programs and to mission components.
	public float ComputeProgramsAndMissionComponentsFixedCosts(ProgramsManager programsManager)
	{
		float totalFixedCosts = 0;
		
		// Go throgh all the opened programs and add their maintenance fees to the total fixed costs.
		foreach (ProgramID programID in _openedPgmIDs)
		{
			totalFixedCosts += programsManager.GetProgramMaintenanceCost(programID.PgmCtgID, programID.PgmID);
		}
		
		// Go throgh all the active mission components and add their maintenance fees to the total fixed costs.
		foreach (MissionComponent missionComponent in _missionComponents)
		{
			// Components deactivated by closing a program remain in the list but cost nothing.
			if (missionComponent.IsActive == true)
			{
				totalFixedCosts += missionComponent.MaintenanceCost;
			}
		}
		return totalFixedCosts;
	}
	
	
	// Return the total maintenance fees for all current space complex buildings and their levels.
	public int ComputeSpaceComplexBuildingsFixedCost(SpaceComplexDataManager spaceComplexDataManager)
	{
		int result = 0;
		for(int i = 0; i < _spaceCenterBuildingStates.Values.Count; i++)
		{
			// The building type is read from the value, and its state is looked up again by that
			// type; both refer to the same dictionary entry.
			SpaceComplexDataManager.SpaceCenterBuildingsType newSpaceCenterBuildingType = _spaceCenterBuildingStates.Values.ElementAt(i).SpaceCenterBuildingType;
			SpaceCenterBuildingState spaceCenterBuildingState = GetSpaceCenterBuildingState(newSpaceCenterBuildingType);
			result += spaceComplexDataManager.GetMaintenanceCosts(newSpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		}

		return result;
	}


	// Get the number of opened programs' categories.
	public int GetNumberOfOpenedProgramCategories()
	{
		return _openedPgmCtgIDs.Count;
	}

	
	// Add a new Program Category to the list of already opened program categories.
	private void AddToOpenedProgramCategoriesIDs(string PgmCtgID)
	{
		_openedPgmCtgIDs.Add(PgmCtgID);
		// This writes into the current period record, so one must exist.
		GetLastPeriodRecord().OpenedPgmsCtgsIDs.Add(PgmCtgID);
	}
	
	// Open specified program, add its required mission components,
	// update funds, and update last period record.
	public void OpenProgramAndAddMissionComponents(float programCost, string pgmCtgID, string pgmID, MissionComponentsManager missionComponentsManager, ProgramsManager programsManager)
	{
		// Substract cost of program from funds.
		SubstractFromFunds(programCost);

		// Add program to list of opened programs.
		OpenProgram(pgmCtgID, pgmID, missionComponentsManager, programsManager);

		// Add mission components required by newly opened program.
		AddMissionComponents(pgmCtgID, pgmID, missionComponentsManager, programsManager);
	}

	// Get the number of opened rocket programs.
	public int GetNumberOfOpenedRocketPrograms()
	{
		// -1 is the marker for "not known yet". In that case the count is rebuilt from the active
		// rocket components and cached.
		if(_numOpenedRocketPrograms != -1)
		{
			// Return current value stored.
			return _numOpenedRocketPrograms;
		}
		else
		{
			// Otherwise, compute it.
			return _numOpenedRocketPrograms = GetAllRocketsMissionComponentsCount(true);
		}
	}
	
	// Open specified rocket program, add its required mission component,
	// update funds, and update rockets counts.
	public void OpenRocketProgramAndAddMissionComponents(float programCost, string rocketMissionComponentID, MissionComponentsManager missionComponentsManager, ProgramsManager programsManager)
	{
		// Substract cost of program from funds.
		SubstractFromFunds(programCost);

		// Add purchased rocket to list of rockets.
		AddMissionComponent(rocketMissionComponentID, missionComponentsManager);
		
		// Update rockets count.
		_numOpenedRocketPrograms++;

		// Update rockets count for current season.
		_numOpenedRocketProgramsCurrentSeason++;
	}
	
	// Open the specified program and update the last period record object.
	private void OpenProgram(string pgmCtgID, string pgmID, MissionComponentsManager missionComponentsManager, ProgramsManager programsManager)
	{
		// There is no duplicate check. Opening an already opened program adds it a second time,
		// both here and in the period record.
		_openedPgmIDs.Add(new ProgramID(pgmCtgID, pgmID));
		
		if(!IsProgramCategoryOpened(pgmCtgID))
		{
			// Program category was not opened yet.
			AddToOpenedProgramCategoriesIDs(pgmCtgID);
		}
		
		//Update last period record object.
		GetLastPeriodRecord().OpenedPgmIDs.Add(new ProgramID(pgmCtgID, pgmID));
	}
	
	// Add all mission components required by specified program to player.
	private void AddMissionComponents(string pgmCtgID, string pgmID, MissionComponentsManager missionComponentsManager, ProgramsManager programsManager)
	{
		List<string> missionComponentsIDs = programsManager.GetProgramReqMissionComponentsIDs(pgmCtgID, pgmID);
		
		foreach (string missionComponentID in missionComponentsIDs)
		{
			AddMissionComponent(missionComponentID, missionComponentsManager);
		}
	}
	
	// Add specified mission component to player.
	private void AddMissionComponent(string missionComponentID, MissionComponentsManager missionComponentsManager)
	{
		// Reopening reuses the existing component and reactivates it, keeping its saved state,
		// instead of adding a second copy.
		if (!HasMissionComponent(missionComponentID))
		{
			MissionComponent newMissionComponent = missionComponentsManager.GetMissionComponent(missionComponentID);
			AddMsnComponentBought(newMissionComponent, missionComponentsManager);
		}
		else
		{
			// Mission component already exists, make sure it is active.
			GetMissionComponent(missionComponentID).IsActive = true;
		}
	}


	// Close rocket program, update rockets count.
	// Closing a rocket program only closes a specific rocket program.
	// Other programs are closed with the generic method CloseProgram().
	public void CloseRocketProgram(string rocketMissionComponentID)
	{
		// Unassign all SET astronauts currently assigned to a mission component.
		UnassignAllSETPersonnelFromMissionComponent(GetMissionComponent(rocketMissionComponentID), false);
		
		// Set mission component as inactive.
		GetMissionComponent(rocketMissionComponentID).IsActive = false;
		
		_numOpenedRocketPrograms--;
	}


	// Close specified program and deactivate the mission components
	// no longer required by any opened program.
	public void CloseProgram(string pgmCtgID, string pgmID, MissionComponentsManager missionComponentsManager, ProgramsManager programsManager)
	{
		// Find Program ID in list of opened program IDs and Delete it from list.
		int indexToDelete = _openedPgmIDs.FindIndex(o => o.PgmCtgID.Equals(pgmCtgID) && o.PgmID.Equals(pgmID));
		// A program that is not open is silently skipped, but the component check below still runs
		// for it.
		if(indexToDelete >= 0)
		{
			_openedPgmIDs.RemoveAt(indexToDelete);
		}



		// Close mission components no longer required by any programs.
		List<string> missionComponentsIDsToCheck = new List<string>();
		// This runs after the program was removed, so the closed program no longer counts as a
		// user of its own components.
		List<string> reqMissionComponentsIDs = programsManager.GetProgramReqMissionComponentsIDs(pgmCtgID, pgmID);
		foreach (string missionComponentID in reqMissionComponentsIDs)
		{
			List<ProgramID> programIDs = programsManager.GetAllProgramsThatUseMissionComponent(missionComponentID);
			bool componentIDStillInUse = false;
			foreach (ProgramID programID in programIDs)
			{
				// Any one opened program that uses the component keeps it active.
				if (IsProgramOpened(programID.PgmCtgID, programID.PgmID))
				{
					componentIDStillInUse = true;
				}
			}
			
			if (!componentIDStillInUse)
			{
				missionComponentsIDsToCheck.Add(missionComponentID);
			}
		}
		
		// Deactivation happens in a second pass, after every required component has been checked.
		foreach (string missionComponentID in missionComponentsIDsToCheck)
		{
			// Unassign all SET astronauts currently assigned to a mission component.
			UnassignAllSETPersonnelFromMissionComponent(GetMissionComponent(missionComponentID), false);
			
			// Set mission component as inactive.
			GetMissionComponent(missionComponentID).IsActive = false;
		}
	}
}
