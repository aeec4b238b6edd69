/*
 * Answers queries about the player's mission components, research assignments, goals, mission
 * history and active missions, and records changes to them. Rockets are the components whose SET
 * skill is INVALID or HUMAN_RATED_ROCKETS, and payloads are all the others. Many writes go to
 * GetLastPeriodRecord(), the record for the current season, while history queries walk
 * _periodRecords in order. Record index 0 is taken as year 1955, period 1, with four periods per
 * year. Missions in progress are read by calling PrepareToFetchMissionsInProgress first and then
 * GetNextMissionInProgress while HasMissionsInProgressToFetch returns true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class Player
{
	#region mission components interface
	/// <summary>
	/// Returns component IDs in list order. TOTAL_SET_SKILLS acts as "every skill" and selects all
	/// components. Any other value keeps only the components whose AssociatedSETSkill equals it.
	/// </summary>
	public List<string> GetMissionComponentsIDs(SETEmployee.SETEmployeeSkillT setEmployeeSkill)
	{
		List<string> returnValue = new List<string>();
		List<MissionComponent> missionComponents = new List<MissionComponent>();		
		
		// retrieve all mission components
		if (setEmployeeSkill == SETEmployee.SETEmployeeSkillT.TOTAL_SET_SKILLS)
		{
			// The stored list itself is used here rather than a filtered copy. It is only read,
			// since the IDs are copied into a new list below.
			missionComponents = _missionComponents; 
		}
		// retrieve mission components with the associated setEmployeeSkill
		else
		{
			missionComponents = _missionComponents.FindAll(o => o.AssociatedSETSkill.Equals(setEmployeeSkill));			
		}
		
		missionComponents.ForEach(o => returnValue.Add(o.ID));
		
		return returnValue;
	}
	
	public int GetMissionComponentsCount()
	{
		return _missionComponents.Count;
	}
	
	/// <summary>
	/// A rocket is a component whose skill is INVALID or HUMAN_RATED_ROCKETS. For the same flag,
	/// this set and GetAllPayloadsMissionComponentsIDs together cover every component exactly once.
	/// When the flag is true, inactive rockets are left out.
	/// </summary>
	public List<string> GetAllRocketsMissionComponentsIDs(bool retrieveActiveRocketsOnly)
	{
		List<string> returnValue = new List<string>();
		
		List<MissionComponent> missionComponents;
		if (retrieveActiveRocketsOnly)
		{
			missionComponents = _missionComponents.FindAll(o => o.IsActive && (o.AssociatedSETSkill == SETEmployee.SETEmployeeSkillT.INVALID || 
			                                                                   o.AssociatedSETSkill == SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS));
		}
		// retrieve all active and inactive rockets
		else
		{
			missionComponents = _missionComponents.FindAll(o => o.AssociatedSETSkill == SETEmployee.SETEmployeeSkillT.INVALID || 
			                                                    o.AssociatedSETSkill == SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS);
		}
		
		missionComponents.ForEach(o => returnValue.Add(o.ID));
		
		return returnValue;
	}

	public int GetAllRocketsMissionComponentsCount(bool retrieveActiveRocketsOnly)
	{
		return GetAllRocketsMissionComponentsIDs(retrieveActiveRocketsOnly).Count;
	}

	/// <summary>
	/// Returns true at the first active rocket whose maximum payload for this launch type is at
	/// least the required payload, less any boost the payload itself provides. For example, a
	/// required 5.0 with a boost of 1.0 is compared against 4.0. Returns false when there are no
	/// active rockets.
	/// </summary>
	public bool HasAtLeastOneRocketCapableForTheSelectedLaunch(LaunchInformation launchInformation, MissionComponentsManager missionComponentsManager)
	{
		List<string> allActiveRocketsIDs = GetAllRocketsMissionComponentsIDs(true);
		float payloadMinusExtraBoostProvidedByPayload = launchInformation.ComputeRequiredPayloadMinusExtraBoostProvidedByPayload(missionComponentsManager);
		foreach (string missionComponentsID in allActiveRocketsIDs)
		{
			MissionComponent missionComponent = GetMissionComponent(missionComponentsID);
			if (missionComponent.GetMaxPayloadSupported(launchInformation.LaunchType) >= payloadMinusExtraBoostProvidedByPayload)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Payloads are the complement of rockets: any skill other than INVALID or HUMAN_RATED_ROCKETS.
	/// The active-only flag works as it does for rockets.
	/// </summary>
	public List<string> GetAllPayloadsMissionComponentsIDs(bool retrieveActivePayloadsOnly)
	{
		List<string> returnValue = new List<string>();
		
		List<MissionComponent> missionComponents;
		if (retrieveActivePayloadsOnly)
		{
			missionComponents = _missionComponents.FindAll(o => o.IsActive && o.AssociatedSETSkill != SETEmployee.SETEmployeeSkillT.INVALID && 
			                                                                  o.AssociatedSETSkill != SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS);
		}
		// retrieve all active and inactive payloads
		else
		{
			missionComponents = _missionComponents.FindAll(o => o.AssociatedSETSkill != SETEmployee.SETEmployeeSkillT.INVALID && 
			                                                    o.AssociatedSETSkill != SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS);
		}
		
		missionComponents.ForEach(o => returnValue.Add(o.ID));
		
		return returnValue;
	}
	
	public int GetAllPayloadsMissionComponentsCount(bool retrieveActivePayloads)
	{
		return GetAllPayloadsMissionComponentsIDs(retrieveActivePayloads).Count;
	}

	/// <summary>
	/// Unlike GetMissionComponentsIDs, TOTAL_SET_SKILLS gets no special case here, so only
	/// components whose skill equals the argument are returned.
	/// </summary>
	public List<MissionComponent> GetAllMissionComponentsAssociatedToSETSkill(SETEmployee.SETEmployeeSkillT associatedSETSkill)
	{
		return _missionComponents.FindAll(o => o.AssociatedSETSkill == associatedSETSkill);
	}
	
	/// <summary>
	/// Sets the component's live reliability and logs the change to the current period record. No
	/// employee is touched here.
	/// ProcessAndRetrieveAllMissionComponentsThatReachedMaxRDReliabilityAtSomePointDuringTheLastSeason
	/// and GetAllMissionComponentsThatReachedMaxReliabilityLastSeason later read these entries.
	/// </summary>
	public void UpdateMissionComponentAndMakeSETEmployeesAvailableBackAgain(string missionComponentID, float currentReliability, float previousReliability)
	{
		MissionComponent missionComponent = _missionComponents[_missionComponents.FindIndex(o => o.ID == missionComponentID)];
		missionComponent.CurrReliability = currentReliability;
		
		MissionComponentUpdated mscuTemp = new MissionComponentUpdated();
		mscuTemp.MsnCmpID = missionComponentID;
		mscuTemp.CurrReliability = currentReliability;
		mscuTemp.PreviousReliability = previousReliability;
		
		// Both flags are taken at the moment of this update. For example, a reliability of 0.8
		// against a MaxRDReliability of 0.75 marks the R&D cap as reached, even if the value falls
		// again later in the season.
		mscuTemp.MaxRDReliabilityReached = currentReliability >= missionComponent.MaxRDReliability;
		mscuTemp.MaxReliabilityReached = currentReliability >= missionComponent.MaxReliability;
		
		GetLastPeriodRecord().MissionComponentsUpdated.Add(mscuTemp);
	}

	/// <summary>
	/// Walks the four assignment slots, where -1 marks an empty slot. Each occupant is removed from
	/// both the slot and the R&amp;D team, then made available. The flag decides only whether a
	/// SETEmployeeAvailableBackAgain entry is logged for the season report. The employee is freed
	/// either way.
	/// </summary>
	public void UnassignAllSETPersonnelFromMissionComponent(MissionComponent missionComponent, bool setSETEmployeeAsAvailableBackAgain)
	{
		for (int i = 0; i < 4; i++)
		{			
			int assignedSETEmployeeID = missionComponent.GetAssignedSETEmployeeID(i);			
			if (assignedSETEmployeeID != -1)
			{
				// remove emp from slot
				missionComponent.RemoveSETEmployeeFromSlot(i);			
				// remove emp from rd team
				missionComponent.RemoveSETEmployee(assignedSETEmployeeID);
				// and set it available back again			
				SetEmployeeAvailable(PersonnelManager.EmployeeTypeT.SET, assignedSETEmployeeID);
				
				// add mscre record
				if (setSETEmployeeAsAvailableBackAgain)
				{
					// Logged against the current period record, so the entry belongs to the season
					// in which the component was released.
					SETEmployeeAvailableBackAgain setEmployeeAvailableBackAgain = new SETEmployeeAvailableBackAgain(assignedSETEmployeeID, missionComponent.ID);
					GetLastPeriodRecord().SETEmployeesAvailableBackAgain.Add(setEmployeeAvailableBackAgain);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills records with one value per period, from the period the component was bought up to the
	/// end of the history, and returns the buy date through the out parameters. For reliability,
	/// each period gets its last logged update. For purchase history, it gets the number bought in
	/// that period. The caller's list is appended to and not cleared first.
	/// </summary>
	public void GetMissionComponentRecords(string missionComponentID, List<float> records, MissionComponentsRecordKindT missionComponentsRecordKind, out int firstYear, out int firstPeriod)
	{
		// find when the mission component was bought
		float dummy;
		FindMissionComponentBoughtDate(missionComponentID, out firstYear, out firstPeriod, out dummy);
		
		// find when the mission component was bought based on the period records
		int firstPeriodIndex = (firstYear - 1955) * 4 + firstPeriod - 1;
		
		// find all mission component updated record
		if (missionComponentsRecordKind == MissionComponentsRecordKindT.MSN_CMPS_RECORD_RELIABILITY)
		{
			float previousReliabilityRecord = 0.0f;
			// Starts at the buy period. For example, a purchase in 1957, period 3 gives
			// (1957-1955)*4 + 3 - 1 = 10, the eleventh record.
			for(int i = firstPeriodIndex; i < _periodRecords.Count; i++)
			{
				// The value for each period is passed on as the previous value for the next call,
				// so the series is built as a chain.
				GetLastMissionComponentUpdateInAPeriod(_periodRecords[i], missionComponentID, out dummy, previousReliabilityRecord);
				previousReliabilityRecord = dummy;
				
				records.Add(dummy);
			}
		}
		// find the number of allocations on each period
		else if (missionComponentsRecordKind == MissionComponentsRecordKindT.MSN_CMPS_RECORD_PURCHASE_HISTORY)
		{
			for(int i = firstPeriodIndex; i < _periodRecords.Count; i++)
			{
				records.Add(GetNumberOfMissionComponentsBoughtInAPeriod(_periodRecords[i], missionComponentID));
			}
		}
		
		// The entry for the final period record is dropped, so the series ends at the record
		// before the last.
		records.RemoveAt(records.Count - 1);
	}
	
	/// <summary>
	/// Keeps the opened programs, in their stored order, whose definition in programsManager
	/// includes this component.
	/// </summary>
	public List<ProgramID> GetAllOpenedProgramsThatUseMsnCmpID(ProgramsManager programsManager, string missionComponentID)
	{
		List<ProgramID> returnValue = new List<ProgramID>();
		{
			foreach (ProgramID programID in _openedPgmIDs)
			{
				if (programsManager.MissionComponentBelongsToProgram(missionComponentID, programID.PgmCtgID, programID.PgmID))
				{
					returnValue.Add(programID);
				}
			}
		}
		
		return returnValue;
	}
	#endregion
	
	#region interface to get mission components to rd
	/// <summary>
	/// Return copies of all mission components that were scheduled for rd,
	/// filtered by the program category group of each mission component
	/// </summary>
	public void GetMissionComponentsToRD(List<MissionComponent> missionComponentsToRD, ProgramCategoryGroupIDT programCategoryGroupIDFilter)
	{
		// Cleared first, so the caller's list ends up holding only this query's results.
		missionComponentsToRD.Clear();
		
		List<MissionComponent> missionComponents = FindAllMissionComponentsAssignedToRD();
		foreach (MissionComponent missionComponent in missionComponents)
		{
			// RoboticAndCrewed turns the group filter off. Any other value keeps only components
			// whose group, looked up through _missionComponentsManagerRef, equals the filter.
			if ((programCategoryGroupIDFilter == ProgramCategoryGroupIDT.RoboticAndCrewed) ||
				(_missionComponentsManagerRef.GetMissionComponentProgramCategoryGroupID(missionComponent.ID) == programCategoryGroupIDFilter))
			{
				missionComponentsToRD.Add(new MissionComponent(missionComponent));
			}
		}
	}
	
	/// <summary>
	/// Return mission components ids for all mission components that were scheduled for rd
	/// </summary>
	public List<string> GetMissionComponentsToRDIDs()
	{
		List<string> missionComponentsIDs = new List<string>();
		
		List<MissionComponent> missionComponents = FindAllMissionComponentsAssignedToRD();
		foreach (MissionComponent missionComponent in missionComponents)
		{
			missionComponentsIDs.Add(missionComponent.ID);
		}

		return missionComponentsIDs;
	}

	public int GetMissionComponentsToRDCount()
	{
		return FindAllMissionComponentsAssignedToRD().Count;
	}
	
	public MissionComponent GetMissionComponentToRD(string missionComponentID)
	{
		// Returns the live component, not a copy, and returns null when the ID is absent or the
		// component is not in the RD_STATE_ASSIGNED state.
		MissionComponent missionComponent = _missionComponents.Find(o => (o.RDAssignmentState == MissionComponent.RDAssignmentStateT.RD_STATE_ASSIGNED) && o.ID.Equals(missionComponentID));
		return missionComponent;
	}

	public bool MissionComponentIsScheduledForRD(string missionComponentID)
	{
		return _missionComponents.Find(o => o.ID.Equals(missionComponentID)).RDAssignmentState == MissionComponent.RDAssignmentStateT.RD_STATE_ASSIGNED;
	}

	public bool HasMissionComponentsScheduledForRD()
	{
		return FindAllMissionComponentsAssignedToRD().Count > 0;
	}
	#endregion

	#region process all mission components that reached max rd reliability
	/// <summary>
	/// Looks at this season's updates flagged as having reached the R&amp;D reliability cap and
	/// checks each against its current reliability. Components still at or above the cap have all
	/// their SET staff released, with release records logged, and their IDs are returned. The
	/// others had their reliability drop back under the cap after the flagged update, so their flag
	/// is cleared instead.
	/// </summary>
	public List<string> ProcessAndRetrieveAllMissionComponentsThatReachedMaxRDReliabilityAtSomePointDuringTheLastSeason()
	{
		List<string> returnValue = new List<string>();

		// FindAll builds a new list, but it holds the same update objects, so clearing a flag
		// below changes the period record itself.
		List<MissionComponentUpdated> missionComponentsUpdated = GetLastPeriodRecord().MissionComponentsUpdated.FindAll(o => o.MaxRDReliabilityReached);
		foreach (MissionComponentUpdated missionComponentUpdated in missionComponentsUpdated)
		{
			// mission component reached max rd reliability at the end of the season
			if(GetMissionComponentCurrReliability(missionComponentUpdated.MsnCmpID) >= GetMissionComponent(missionComponentUpdated.MsnCmpID).MaxRDReliability)
			{
				// unassigned all employees since the max rd was reached and the rd is not going to be needed anymore
				UnassignAllSETPersonnelFromMissionComponent(GetMissionComponent(missionComponentUpdated.MsnCmpID), true);
				// Only components that stay at the cap are returned. Each of them has already been
				// released from R&D at this point.
				returnValue.Add(missionComponentUpdated.MsnCmpID);
			}
			// the max rd was reached but with the monthly degradation the mission component might be in below th rd threshold again
			else
			{
				// just set that it did not reach the max rd at the next period report
				missionComponentUpdated.MaxRDReliabilityReached = false;
			}
		}

		return returnValue;
	}
	#endregion
	
	#region goals interface
	/// <summary>
	/// Reads the MaxReliabilityReached flag exactly as it was set at update time. The end-of-season
	/// check applied to the R&amp;D flag does not apply here, so a component can be listed even if
	/// its reliability has since dropped.
	/// </summary>
	public List<string> GetAllMissionComponentsThatReachedMaxReliabilityLastSeason()
	{
		List<string> missionComponentsIDs = new List<string>();		
		
		List<MissionComponentUpdated> missionComponentsUpdated = GetLastPeriodRecord().MissionComponentsUpdated.FindAll(o => o.MaxReliabilityReached);
		foreach (MissionComponentUpdated missionComponentUpdated in missionComponentsUpdated)
		{
			missionComponentsIDs.Add(missionComponentUpdated.MsnCmpID);
		}
		
		return missionComponentsIDs;
	}
	
	/// <summary>
	/// Does nothing and returns 0 if the goal is already achieved or cancelled, which makes
	/// repeated calls harmless. Otherwise it records the goal, sets the matching Steam achievement,
	/// awards its prestige through goalsManager, and logs a record in the current period. It then
	/// cancels every goal that this goal cancels. The return value is the prestige for this goal
	/// plus the prestige from every goal newly cancelled by the cascade.
	/// </summary>
	public int AddGoalAchieved(string goalID, int year, int period, string pgmCtgID, string pgmID, int msnCnfgID, GoalsManager goalsManager)
	{
		int goalPrestigePoints = 0;
		int prestigePointsEarned = 0;
		if(!HasAchievedOrCancelledGoal(goalID))
		{
			_goalsAchievedIDs.Add(goalID);
			SetSteamAchievement(goalID);
			goalPrestigePoints = goalsManager.AddGoalAccomplishedByPlayer(goalID, year, period, _spaceAgency);
			prestigePointsEarned += goalPrestigePoints;
			
			GoalAchievedOrCancelledRecord goalAchievedRecord = new GoalAchievedOrCancelledRecord(
				goalID,
				year,
				period,
				pgmCtgID,
				pgmID,
				msnCnfgID,
				goalPrestigePoints);
		
			GetLastPeriodRecord().GoalsAchievedRecords.Add(goalAchievedRecord);
			
			// Cancelled goals also earn prestige, because AddGoalCancelled awards their points
			// through the same AddGoalAccomplishedByPlayer call.
			List<string> goalsCancelledIDs = goalsManager.GetAllGoalsCancelledByGoal(goalID);
			foreach(string goalCancelledID in goalsCancelledIDs)
			{
				prestigePointsEarned += AddGoalCancelled(goalCancelledID, year, period, pgmCtgID, pgmID, msnCnfgID, goalsManager);
			}
		}
		return prestigePointsEarned;
	}
	
	/// <summary>
	/// Explores the entire goal tree because there could be subgoals canceled by other subgoals that we are now marking as canceled.
	/// Marks the goal as cancelled and adds its points to the PeriodRecord's GoalsCancelledRecords.
	/// </summary>
	private int AddGoalCancelled(string goalID, int year, int period, string pgmCtgID, string pgmID, int msnCnfgID, GoalsManager goalsManager)
	{
		int goalPrestigePoints = 0;
		int prestigePointsEarned = 0;
		if(!HasAchievedOrCancelledGoal(goalID))
		{
			_goalsCancelledIDs.Add(goalID);
			SetSteamAchievement(goalID);
			goalPrestigePoints = goalsManager.AddGoalAccomplishedByPlayer(goalID, year, period, _spaceAgency);
			prestigePointsEarned += goalPrestigePoints;
			
			GoalAchievedOrCancelledRecord goalAchievedRecord = new GoalAchievedOrCancelledRecord(
				goalID,
				year,
				period,
				pgmCtgID,
				pgmID,
				msnCnfgID,
				goalPrestigePoints);
		
			GetLastPeriodRecord().GoalsCancelledRecords.Add(goalAchievedRecord);
		}
		
		// This recursion runs even when the goal had already been recorded. That is how goals
		// further down the tree are still reached. Already-recorded goals add 0 points, so each
		// goal is counted at most once.
		List<string> goalsCancelledIDs = goalsManager.GetAllGoalsCancelledByGoal(goalID);
		foreach(string goalCancelledID in goalsCancelledIDs)
		{
			prestigePointsEarned += AddGoalCancelled(goalCancelledID, year, period, pgmCtgID, pgmID, msnCnfgID, goalsManager);
		}
		return prestigePointsEarned;
	}
	
	/// <summary>
	/// The goal ID is used directly as the achievement name. StoreStats commits the change.
	/// </summary>
	private void SetSteamAchievement(string goalID)
	{
		Steamworks.SteamUserStats.SetAchievement(goalID);
		Steamworks.SteamUserStats.StoreStats();
	}
	
	/// <summary>
	/// Linear search of both lists using exact string comparison. A goal counts once it appears in
	/// either list.
	/// </summary>
	public bool HasAchievedOrCancelledGoal(string goalID)
	{
		return _goalsAchievedIDs.FindIndex(o => o.Equals(goalID)) != -1 || 
			   _goalsCancelledIDs.FindIndex(o => o.Equals(goalID)) != -1;
	}
	
	/// <summary>
	/// Scans the period records in order and returns the first achieved or cancelled record for the
	/// goal. Achieved records are checked before cancelled ones within each period. On success,
	/// year and period hold that record's date. On failure they run past the last record and the
	/// points and code keep their defaults.
	/// </summary>
	public bool GetGoalAchievedOrCancelledInformation(string goalID, out int year, out int period, out int prestigePointsGranted, out string missionCodeID)
	{
		year = 1955;
		period = 1;
		prestigePointsGranted = 0;
		missionCodeID = string.Empty;
		
		// year and period follow the loop index. For example, the sixth record (index 5) is
		// reached as year 1956, period 2.
		foreach (PeriodRecord periodRecord in _periodRecords)
		{
			int index;
			if ((index = periodRecord.GoalsAchievedRecords.FindIndex(o => o.ID.Equals(goalID))) != -1)
			{
				prestigePointsGranted = periodRecord.GoalsAchievedRecords[index].PrestigePointsGranted;
				missionCodeID = periodRecord.GoalsAchievedRecords[index].MsnCnfgCode;
				return (true);
			}
			else if ((index = periodRecord.GoalsCancelledRecords.FindIndex(o => o.ID.Equals(goalID))) != -1)
			{
				prestigePointsGranted = periodRecord.GoalsCancelledRecords[index].PrestigePointsGranted;
				missionCodeID = periodRecord.GoalsCancelledRecords[index].MsnCnfgCode;
				return (true);
			}
			
			// advance year and period
			if (++period > 4)
			{
				++year;
				period = 1;
			}
		}
		
		// goal not on record
		return (false);
	}
	
	/// <summary>
	/// Keeps, in the order they are returned, the achieved or cancelled goal IDs that
	/// _goalsManagerRef reports as generic.
	/// </summary>
	public List<string> GetAllGenericGoalsAchievedOrCancelledIDs()
	{
		List<string> allGenericGoalsAchievedOrCancelledIDs = new List<string>();
		
		List<string> allGoalsAchievedOrCancelledIDs = GetGoalsAchievedOrCancelledIDs();
		foreach (string goalID in allGoalsAchievedOrCancelledIDs)
		{
			if (_goalsManagerRef.IsGoalGeneric(goalID))
			{
				allGenericGoalsAchievedOrCancelledIDs.Add(goalID);
			}
		}

		return allGenericGoalsAchievedOrCancelledIDs;
	}

	/// <summary>
	/// Achieved records come first, then cancelled ones, in a new list that holds the same record
	/// objects.
	/// </summary>
	public List<GoalAchievedOrCancelledRecord> GetGoalsAchievedOrCancelledRecordsLastSeason()
	{
		List<GoalAchievedOrCancelledRecord> allGoalsAchievedOrCancelledRecords = new List<GoalAchievedOrCancelledRecord>();

		allGoalsAchievedOrCancelledRecords.AddRange(GetLastPeriodRecord().GoalsAchievedRecords);
		allGoalsAchievedOrCancelledRecords.AddRange(GetLastPeriodRecord().GoalsCancelledRecords);

		return allGoalsAchievedOrCancelledRecords;
	}
	#endregion

	#region goals achieved reports
	/// <summary>
	/// Appends one count per period record, oldest first, without clearing the list. Cancelled
	/// goals are not counted.
	/// </summary>
	public void GetNumberOfGoalsAchievedRecords(List<int> NumberOfGoalsAchievedRecords)
	{
		foreach (PeriodRecord periodRecord in _periodRecords)
		{
			NumberOfGoalsAchievedRecords.Add(periodRecord.GoalsAchievedRecords.Count);
		}
	}
	#endregion

	#region retrieve goals completed information
	/// <summary>
	/// The first list is cleared and refilled with every goal of the program, cancelled goals
	/// included. The other two lists are only appended to, so callers should pass them empty. Each
	/// goal goes into exactly one of them, depending on whether it is already achieved or
	/// cancelled.
	/// </summary>
	public void GetNumGoalsAccomplishedForProgramID(string pgmCtgID, string pgmID, MissionsConfigurationsManager missionsConfigurationsManager, GoalsManager goalsManager, List<string> goalsAccomplishedAndUnaccomplishedIDs, List<string> goalsAccomplishedIDs, List<string> goalsUnaccomplishedIDs)
	{
		goalsAccomplishedAndUnaccomplishedIDs.Clear();
		goalsAccomplishedAndUnaccomplishedIDs.AddRange(missionsConfigurationsManager.GetGoalsAchievedIDs(pgmCtgID, pgmID, GoalsRetrieveModeT.GetGoalsAndAllCancelledGoals, goalsManager, this));

		foreach (string goalID in goalsAccomplishedAndUnaccomplishedIDs)
		{
			if (HasAchievedOrCancelledGoal(goalID))
			{
				goalsAccomplishedIDs.Add(goalID);
			}
			else
			{
				goalsUnaccomplishedIDs.Add(goalID);
			}
		}
	}
	#endregion
	
	#region scheduled or in progress missions
	/// <summary>
	/// Scheduled missions are searched first, so that list wins when an ID appears in both. Returns
	/// null when the ID is in neither list.
	/// </summary>
	public ScheduledMissionBase GetScheduledOrInProgressMission(int missionID)
	{
		ScheduledMissionBase scheduledMission = _scheduledNonCancelledMissions.Find(o => (o.ID == missionID));
		if (scheduledMission == null)
		{
			scheduledMission = _missionsInProgress.Find(o => (o.ID == missionID));
		}
		return scheduledMission;
	}
	#endregion
	
	#region clear scheduled missions by pgm ctg methods
	/// <summary>
	/// The fetch index is reset together with the list, so it never points past the emptied list.
	/// </summary>
	public void ClearNonCancelledMissionsAndResetIndex()
	{
		_scheduledNonCancelledMissions.Clear();
		_nextSchedNonCancelledMsnsIndex = 0;
	}

	public void ClearCancelledMissions()
	{
		_scheduledCancelledMissions.Clear();
	}
	#endregion

	#region mission records
	public void GetMissionRecords(List<MissionRecord> MissionRecords)
	{
		GetMissionRecords(MissionRecords, ProgramCategoryGroupIDT.Invalid, string.Empty);
	}

	/// <summary>
	/// Invalid and an empty string each turn off their own filter. When both filters are set, a
	/// record must match both. In-progress records are always skipped. Results are in period order,
	/// and the list is cleared first.
	/// </summary>
	public void GetMissionRecords(List<MissionRecord> missionRecords, ProgramCategoryGroupIDT programCategoryGroupID, 
	                              string pgmCtgFilter)
	{			
		missionRecords.Clear();
		foreach (PeriodRecord periodRecord in _periodRecords)
		{
			foreach (MissionRecord missionRecord in periodRecord.MissionRecords)
			{
				// skip all missions that are in progress
				if(missionRecord.IsInProgress)
				{
					continue;
				}

				if (programCategoryGroupID != ProgramCategoryGroupIDT.Invalid && !pgmCtgFilter.Equals(string.Empty))
				{
					if(missionRecord.ProgramCategoryGroupID == programCategoryGroupID &&
					   missionRecord.PgmCtgID.Equals(pgmCtgFilter))
					{
						missionRecords.Add(missionRecord);
					}
				}
				else if (programCategoryGroupID != ProgramCategoryGroupIDT.Invalid)
				{
					if(missionRecord.ProgramCategoryGroupID == programCategoryGroupID)
					{
						missionRecords.Add(missionRecord);
					}
				}
				else if (!pgmCtgFilter.Equals(string.Empty))
				{
					if(missionRecord.PgmCtgID.Equals(pgmCtgFilter))
					{
						missionRecords.Add(missionRecord);
					}
				}
				else
				{
					missionRecords.Add(missionRecord);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the most recent nPeriods records, newest first. For example, with 10 records and
	/// nPeriods 3, indexes 9, 8 and 7 are checked. The lower bound is exclusive, so when it is
	/// clamped to 0, index 0 is not examined.
	/// </summary>
	public bool HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcome.MissionOutcomeT missionOutcome, int nPeriods)
	{
		int lastPeriodRecordIndex = _periodRecords.Count - 1;
		int firstPeriodRecordIndexInRange = Math.Max(lastPeriodRecordIndex - nPeriods, 0);
		for(int i = lastPeriodRecordIndex; i > firstPeriodRecordIndexInRange; --i)
		{
			foreach (MissionRecord missionRecord in _periodRecords[i].MissionRecords)
			{
				if(missionRecord.MissionOutcome == missionOutcome)
				{
					return(true);
				}
			}
		}
		return(false);
	}
	
	/// <summary>
	/// Only successful, failed and cancelled outcomes change the running totals. Any other outcome
	/// is still stored in the current period record.
	/// </summary>
	public void AddMissionRecord(MissionRecord missionRecord)
	{
		switch (missionRecord.MissionOutcome)
		{    
		case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL:
			_successfulMissions++;    
			break;
			
		case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE:
			_failedMissions++;
			break;
			
		case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CANCELLED:
			_cancelledMissions++;
			break;
		}			
		
		GetLastPeriodRecord().MissionRecords.Add(missionRecord);
	}
	
	/// <summary>
	/// Goes through AddMissionRecord, so each cancelled entry also increases _cancelledMissions.
	/// </summary>
	public void AddCancelledMissionsToRecord(int year, int period)
	{
		foreach (ScheduledMissionToLaunch scheduledMissionToLaunch in _scheduledCancelledMissions)
		{
			// add empty mission record
			if (scheduledMissionToLaunch.ScheduledMissionState == ScheduledMissionStateT.SCHED_MSN_STATE_CANCELLED)
			{
				// Only cancelled missions produce a cancelled record.
				MissionRecord missionRecord = new MissionRecord(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CANCELLED, 1, false, year, period, 0, scheduledMissionToLaunch.ProgramCategoryGroupID, scheduledMissionToLaunch.PgmCtgID, scheduledMissionToLaunch.PgmID, scheduledMissionToLaunch.MsnCnfgID);
				AddMissionRecord(missionRecord);
			}
		}
	}
	
	/// <summary>
	/// Results are in period order and skip in-progress records. A category that appears twice in
	/// pgmCtgIDs adds matching records twice.
	/// </summary>
	public void GetMissionRecords(List<MissionRecord> missionRecords, List<string> pgmCtgIDs)
	{			
		// clear current list
		missionRecords.Clear();
		
		foreach (PeriodRecord periodRecord in _periodRecords)
		{
			foreach (MissionRecord missionRecord in periodRecord.MissionRecords)
			{
				foreach (string pgmCtgID in pgmCtgIDs)
				{
					if(missionRecord.PgmCtgID.Equals(pgmCtgID))
					{
						// skip all missions that are in progress
						if(!missionRecord.IsInProgress)
						{
							missionRecords.Add(missionRecord);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the current period's own list, not a copy. Changes made by the caller alter the
	/// record.
	/// </summary>
	public List<MissionRecord> GetMissionRecordsLastSeason()
	{
		return GetLastPeriodRecord().MissionRecords;
	}
	
	/// <summary>
	/// year counts whole years from the first record. Multiplying by 4 picks that year's first
	/// period. For example, year 2 reads index 8.
	/// </summary>
	public int GetPrestigePointsAtYear(int year)
	{
		return _periodRecords[year * 4].PrestigePointsStart;
	}
	
	/// <summary>
	/// Uses the same indexing as GetPrestigePointsAtYear: the first period of the year-th year.
	/// </summary>
	private float GetFundsAtYear(int year)
	{
		return _periodRecords[year * 4].FundsStart;
	}
	
	public int GetNumberOfSuccessfulMissions(int year)
	{
		return GetNumberOfXMissions(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, true, year);
	}
	
	public int GetNumberOfFailedMissions(int Year)
	{
		return GetNumberOfXMissions(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE, true, Year);
	}
	
	public int GetNumberOfTimesMissionSuccessful(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		return GetNumberOfTimesMissionX(pgmCtgID, pgmID, msnCnfgID, MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL);
	}
	
	public int GetNumberOfTimesMissionFailed(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		return GetNumberOfTimesMissionX(pgmCtgID, pgmID, msnCnfgID, MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE);
	}
	
	/// <summary>
	/// Counts successful and nearly successful finished missions of the category in period order,
	/// and returns as soon as the count reaches numMissions. A numMissions of 0 or less never
	/// matches, because the count is checked only after it has been incremented to at least 1.
	/// </summary>
	public bool HasAccomplishedAtLeastNMsnsFromPgmCtgX(int numMissions, string pgmCtgID)
	{		
		int missionsCount = 0;
		foreach (PeriodRecord pr in _periodRecords)
		{
			foreach (MissionRecord mr in pr.MissionRecords)
			{
				if (mr.PgmCtgID == pgmCtgID && !mr.IsInProgress)
				{
					if (mr.MissionOutcome == MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL ||
					    mr.MissionOutcome == MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL)
					{
						missionsCount++;
						if (missionsCount == numMissions)
						{
							return true;
						}						
					}
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// The run count comes from successful runs only. For example, 0 gives FIRST_TIME, 1 gives
	/// SECOND_TIME and 3 gives LATER_TIME.
	/// </summary>
	public MissionRunCountT GetMissionRunCount(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		MissionRunCountT missionRunCount;

		int numSuccessfulMissions = GetNumberOfTimesMissionSuccessful(pgmCtgID, pgmID, msnCnfgID);
        if (numSuccessfulMissions == 0)
        {
        	missionRunCount = MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME;
        }
        else if (numSuccessfulMissions == 1)
        {
        	missionRunCount = MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME;
        }
        else if (numSuccessfulMissions > 1)
        {
        	missionRunCount = MissionRunCountT.MSN_RUN_COUNT_LATER_TIME;
        }
        else
        {
       		// Reached only if the success count is negative.
       		missionRunCount = MissionRunCountT.MSN_RUN_COUNT_INVALID; 
        }
        
        return missionRunCount;
	}
	#endregion
	
	#region missions in progress
	/// <summary>
	/// Creates the mission at season 1. The number of controller and crew slots comes from the two
	/// layouts, and the rocket IDs are copied into the mission's own list.
	/// </summary>
	public void AddMissionInProgress(int ID, string pgmCtgID, string pgmID, int msnCnfgID, int totalSeasons,
	                                 string missionControlLayoutID, string flightCrewLayoutID,
	                                 MissionAssignmentsManager missionAssignmentsManager, 
	                                 List<string> assignedRocketsIDs)
	{
		ScheduledMissionInProgress scheduledMissionInProgress = new ScheduledMissionInProgress();
		scheduledMissionInProgress.ID = ID;
		scheduledMissionInProgress.PgmCtgID = pgmCtgID;
		scheduledMissionInProgress.PgmID = pgmID;
		scheduledMissionInProgress.MsnCnfgID = msnCnfgID;
		scheduledMissionInProgress.TotalSeasons = totalSeasons;
		scheduledMissionInProgress.CurrSeason = 1;
		scheduledMissionInProgress.SetNumFlightControllers(missionAssignmentsManager.GetNumSlots(missionControlLayoutID));
		scheduledMissionInProgress.SetNumFlightCrew(missionAssignmentsManager.GetNumSlots(flightCrewLayoutID));
		scheduledMissionInProgress.AssignedRocketsIDs.AddRange(assignedRocketsIDs);
		
		_missionsInProgress.Add(scheduledMissionInProgress);
	}
	
	/// <summary>
	/// Unknown IDs are ignored.
	/// </summary>
	public void DeleteMissionInProgress(int ID)
	{
		int index = _missionsInProgress.FindIndex(o => o.ID == ID);
		if (index != -1)
		{
			_missionsInProgress.RemoveAt(index);
		}
	}
	
	/// <summary>
	/// Takes a snapshot of the current mission IDs as a queue. Missions added or deleted afterwards
	/// do not change the order that is fetched.
	/// </summary>
	public void PrepareToFetchMissionsInProgress()
	{
		// fill the fetch order
		_missionsInProgressToFetchOrder.Clear();
		foreach(ScheduledMissionBase scheduledMission in _missionsInProgress)
		{
			_missionsInProgressToFetchOrder.Enqueue(scheduledMission.ID);	
		}
	}
	
	/// <summary>
	/// Call only while HasMissionsInProgressToFetch is true, because dequeuing from an empty queue
	/// throws. Returns null if the mission was deleted after the snapshot was taken.
	/// </summary>
	public ScheduledMissionBase GetNextMissionInProgress()
	{
		// fetch the order defined on PrepareToFetchMissionsInProgress
		int nextMissionInProgressID = _missionsInProgressToFetchOrder.Dequeue();
		ScheduledMissionBase nextMissionInProgress = _missionsInProgress.Find(o => o.ID == nextMissionInProgressID);
		return nextMissionInProgress;		
	}
	
	public bool HasMissionsInProgress()
	{
		return _missionsInProgress.Count > 0;
	}
	
	public bool HasMissionsInProgressToFetch()
	{
		return _missionsInProgressToFetchOrder.Count > 0;
	}
	
	/// <summary>
	/// Adds up the flight-crew or mission-control slots in use for every mission in progress, in
	/// the season that will need them. Other employee types add 0.
	/// </summary>
	public int GetNumEmployeesRequiredForMissionsInProgress(MissionsConfigurationsManager missionsConfigurationsManager,
	                                                        MissionAssignmentsManager missionAssignmentsManager,
	                                                        MissionsSimulationsManager missionsSimulationsManager,
	                                                        GoalsManager goalsManager,
	                                                        PersonnelManager.EmployeeTypeT employeeType,
	                                                        bool isInPreInterseasonScreen)
	{
		int count = 0;
		
		// precompute missions control assignment slots and flight crew assignment slots
		foreach (ScheduledMissionBase missionInProgress in _missionsInProgress)
		{
			int effectiveCurrSeason = 1;
			bool oneMoreSeasonRequired = true;
			// On the pre-interseason screen, an executed season looks ahead one season. For
			// example, CurrSeason 2 of 3 counts season 3's staff, while CurrSeason 3 of 3 is
			// skipped. An unexecuted season counts its own staff.
			if (isInPreInterseasonScreen)
			{
				// every season came up okay and the mission should be advanced to next season, 
				// it should get the required people from the next season
				if (missionInProgress.CurrentSeasonHasBeenExecuted)
				{
					// the mission is scheduled to end on the last season, it should not count towards anything
					// on the required count
					if (missionInProgress.CurrSeason + 1 > missionInProgress.TotalSeasons)
					{
						oneMoreSeasonRequired = false;
					}
					// otherwise it get the required people for the next season
					else
					{
						effectiveCurrSeason = missionInProgress.CurrSeason + 1;
					}
				}
				// otherwise the flow got redirect to random outcomes or success percentage mini game
				// if scrubbed or failed it will not get to this point because everyone needed got freed to leave
				// the MGM screen, if it is successful and the mission is not configured as a success percentage mini game
				// the mission will return to the pre interseason screen and will request the people needed in the current
				// season
				else
				{
					effectiveCurrSeason = missionInProgress.CurrSeason;
				}
			}
			// in order to request the correct people for the current season in any other screen
			// e.g. show the number of 'people running behind' correctly, we need to add the effective
			// curr season first
			else
			{
				effectiveCurrSeason = missionInProgress.CurrSeason;
			}

			// skip it because the mission is in the process of advancing past its last season
			if (!oneMoreSeasonRequired)
			{
				continue;
			}

			// get all people needed for the mission
			HashSet<int> missionControlEmployeesAssignedSlotsIndex = new HashSet<int>();
			HashSet<int> flightCrewEmployeesAssignedSlotsIndex = new HashSet<int>();					
			// Slot indexes come back as sets, so each slot is counted once. The count of a set is
			// the headcount for that role.
			missionsSimulationsManager.RetrieveSlotsIDsInUse(missionInProgress.PgmCtgID,
			                                                 missionInProgress.PgmID,
			                                                 missionInProgress.MsnCnfgID,
			                                                 effectiveCurrSeason,
			                                                 missionsConfigurationsManager,
			                                                 null,
			                                                 goalsManager,
			                                                 missionAssignmentsManager,
			                                                 this,
			                                                 out missionControlEmployeesAssignedSlotsIndex,
			                                                 out flightCrewEmployeesAssignedSlotsIndex);
			
			// get required people
			if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
			{
				count += flightCrewEmployeesAssignedSlotsIndex.Count;
			}
			else if(employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
			{
				count += missionControlEmployeesAssignedSlotsIndex.Count;
			}
		}

		return count;
	}

	/// <summary>
	/// Counts, for each scheduled mission whose current season has not run yet, the slots of the
	/// requested type in both its mission-control and flight-crew layouts.
	/// </summary>
	public int GetNumEmployeesRequiredForScheduledMissions(MissionsConfigurationsManager missionsConfigurationsManager, 
	                                                       MissionAssignmentsManager missionAssignmentsManager,
	                                                       PersonnelManager.EmployeeTypeT employeeType)
	{			
		int count = 0;
		
		// precompute pool of people required
		foreach (ScheduledMissionBase scheduledMissionBase in _scheduledNonCancelledMissions)
		{
			// mission is being advanced to the next season and the current season has been executed which
			// the player has access to all required mission control and flight crew employes 
			// on the next season
			if (scheduledMissionBase.CurrentSeasonHasBeenExecuted)
			{
				continue;
			}

			count += RetrieveNumberOfEmployeesNeededForLayoutID(missionsConfigurationsManager, missionAssignmentsManager, employeeType, scheduledMissionBase.PgmCtgID, scheduledMissionBase.PgmID, scheduledMissionBase.MsnCnfgID);
		}

		return count;
	}

	/// <summary>
	/// The type check is done per slot, so both layouts can be summed whatever the requested type.
	/// </summary>
	private int RetrieveNumberOfEmployeesNeededForLayoutID(MissionsConfigurationsManager missionsConfigurationsManager, MissionAssignmentsManager missionAssignmentsManager, PersonnelManager.EmployeeTypeT employeeType, string pgmCtgID, string pgmID, int msnCnfgID)
	{
		string layoutID;
		int count = 0;

		layoutID = missionsConfigurationsManager.GetMissionConfigurationMissionControlLayoutID(pgmCtgID, pgmID, msnCnfgID);
		count += RetrieveNumEmployeesRequiredForLayoutID(employeeType, layoutID, missionAssignmentsManager);

		layoutID = missionsConfigurationsManager.GetMissionConfigurationFlightCrewLayoutID(pgmCtgID, pgmID, msnCnfgID);
		count += RetrieveNumEmployeesRequiredForLayoutID(employeeType, layoutID, missionAssignmentsManager);

		return count;
	}

	/// <summary>
	/// A layout with zero slots gives 0.
	/// </summary>
	private int RetrieveNumEmployeesRequiredForLayoutID(PersonnelManager.EmployeeTypeT employeeType, string layoutID, MissionAssignmentsManager missionAssignmentsManager)
	{
		int count = 0;

		int numSlots = missionAssignmentsManager.GetNumSlots(layoutID);
		for (int assignkmentSlot = 0; assignkmentSlot < numSlots; assignkmentSlot++)
		{
			int specialityIndex;
			PersonnelManager.EmployeeTypeT tempEmployeeType;
			missionAssignmentsManager.GetSpecialityIndexAndEmployeeTypeForAssignmentSlot(layoutID, assignkmentSlot, out specialityIndex, out tempEmployeeType);
			if (tempEmployeeType == employeeType)
			{
				count++;						
			}
		}
		
		return count;
	}

	/// <summary>
	/// Applies to every mission in progress with no check against TotalSeasons. Run
	/// ClearMissionsInProgressThatHaveEnded to remove the missions that have finished.
	/// </summary>
	public void AdvanceSeasonInAllMissionsInProgressAndSetToNotExecuted()
	{
		foreach (ScheduledMissionBase scheduledMissionBase in _missionsInProgress)
		{
			scheduledMissionBase.CurrentSeasonHasBeenExecuted = false;
			scheduledMissionBase.CurrSeason++;
		}
	}

	// after the mission has ended or was cancelled just remove it from the mgm
	public void ClearMissionsInProgressThatHaveEnded()
	{
		// Removes missions whose counter equals TotalSeasons. For example, a two-season mission is
		// removed once one advance has taken it from 1 to 2. A counter above TotalSeasons does not
		// match.
		_missionsInProgress.RemoveAll(o => o.CurrSeason == o.TotalSeasons);
	}
			                       
	#endregion

	#region mission scrubbed and postponed for n days interface
	/// <summary>
	/// Stores a copy marked as already postponed, so later changes to the caller's object do not
	/// affect it.
	/// </summary>
	public void AddMissionScrubbedAndPostponedForXDays(ScheduledMissionToLaunch scheduledMission)
	{
		ScheduledMissionToLaunch copyOfScheduledMission = new ScheduledMissionToLaunch(scheduledMission);
		copyOfScheduledMission.MissionAlreadyPostponedForXDays = true;
		_missionsScrubbedAndPostponedForXDays.Add(copyOfScheduledMission);
	}
	
	/// <summary>
	/// The index only moves forward, so each entry is returned once. Returns null once all entries
	/// have been fetched. Entries added later can still be fetched, because the check uses the
	/// current Count.
	/// </summary>
	public ScheduledMissionToLaunch GetNextMissionScrubbedAndPostponedForXDays()
	{
		if (HasMissionsScrubbedAndPostponedForXDaysToFetch())
		{
			return _missionsScrubbedAndPostponedForXDays[_nextMissionScrubbedAndPostponedForXDaysToFetchIndex++];
		}
		
		return null;
	}
	
	public bool HasMissionsScrubbedAndPostponedForXDaysToFetch()
	{
		return _nextMissionScrubbedAndPostponedForXDaysToFetchIndex < _missionsScrubbedAndPostponedForXDays.Count;
	}	
	#endregion
	
	#region tasks achieved
	/// <summary>
	/// No duplicate check is made, so the same task can be added more than once.
	/// </summary>
	public void AddToTasksAchieved(TaskAchieved taskAchieved)
	{
		_tasksAchieved.Add(taskAchieved);
	}
	
	/// <summary>
	/// Matches on the ID with exact string comparison.
	/// </summary>
	public bool IsTaskAchieved(string taskID)
	{
		return _tasksAchieved.FindIndex(o => o.ID.Equals(taskID)) != -1;
	}
	#endregion
}
