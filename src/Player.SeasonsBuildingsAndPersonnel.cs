using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class Player
{
	public void ClearTasksAchieved(List<string> taskAchievedList)
    {
		// Every entry in _tasksAchieved whose ID is in the argument list is removed.
		taskAchievedList.ForEach(o => {
            ClearTaskAchieved(o);
        });
    }

	public void ClearTaskAchieved(string taskID)
    {
        _tasksAchieved.RemoveAll(o => (o.ID.Equals(taskID)));
    }

	//------------------------------------------------------------------------
	// GetMissionComponentsCostReductionForTaskAchieved
	//
	// pgmCtgID:  Program category ID
	// pgmID:  Program ID
	// msnCnfgID:  Mission configuration order
	//------------------------------------------------------------------------
	public float GetMissionComponentsCostReductionForTaskAchieved(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		float missionComponentsCostReduction = 0;
		// The key joins category, program and configuration with hyphens, for example "C-P-3".
		// Contains is a substring match, so configuration 1 also matches IDs containing "-1"
		// followed by more digits, such as "C-P-12".
		string taskAchievedToSearchID = pgmCtgID + "-" + 
										pgmID + "-" +
										msnCnfgID.ToString();

		foreach (TaskAchieved ta in _tasksAchieved)
		{
            if (ta.ID.Contains(taskAchievedToSearchID))
            {
				foreach (string mscCmpID in ta.MsnCmpsAvoidedIDs)
				{
					// A component listed as avoided in several matching tasks is counted once per
					// task, so its unit cost can be added more than once.
					missionComponentsCostReduction = missionComponentsCostReduction +
						_missionComponentsManagerRef.GetMissionComponentUnitCost(mscCmpID);
				}
            }
		}

		return missionComponentsCostReduction;
	}

	private void UpdateAchievedTasksPeriodsRemaining()
	{
		// The counter is decremented here, and a task drops out once it reaches zero or below.
		_tasksAchieved.ForEach(x => x.ActivePeriodsRemaining--);

		// RemoveAll runs after the whole update so every task is adjusted once before any is
		// dropped.
		_tasksAchieved.RemoveAll(x => x.ActivePeriodsRemaining <= 0);
	}

	public void AddToPermanentMissionComponents(MissionStepPermanentMissionComponent msnStepPermanentMsnCmp)
	{
		_permanentMissionComponents.Add(msnStepPermanentMsnCmp);
	}

	public void RemoveFromPermanentMissionComponents(string missionComponentID)
	{
		_permanentMissionComponents.RemoveAll(o => (o.MissionComponentID.Equals(missionComponentID)));
					
	}


	public bool HasPermanentMissionComponent(string missionComponentID)
	{
		return (_permanentMissionComponents.FindIndex(o => (o.MissionComponentID.Equals(missionComponentID)))
			!= -1);
	}

																									
	private void UpdatePermanentMissionComponentsPeriodsRemaining()
	{
		// Service life is decremented first, so a component with service life 1 is removed in this
		// same call; one with 3 survives two seasons.
		_permanentMissionComponents.ForEach(o => o.ServiceLife--);

		_permanentMissionComponents.RemoveAll(o => (o.ServiceLife <= 0));
	}


	//------------------------------------------------------------------------
	// AdvanceSeasonRightAfterEndSeason
	//------------------------------------------------------------------------
	public void AdvanceSeasonRightAfterEndSeason(GameWorld gameWorld)
	{
		// The steps run in a fixed order. Buildings finishing construction are recorded into the
		// last period record, so that record must already exist for the season being closed.
		UpdateAchievedTasksPeriodsRemaining();
		
        UpdatePermanentMissionComponentsPeriodsRemaining();
		
        AdvanceSeasonInAllMissionsInProgressAndSetToNotExecuted();

        UpdateSpaceCenterBuildings();

        UpdatePersonnel(gameWorld);

        UpdateProgramCategoriesAvailableList(gameWorld.ProgramsManagerRef);

        UpdateUnavailableMissionComponentsSeasonsRemaining();

        UpdateAllTemporaryMultiplierFactorSeasonsRemaining();

		// int.MaxValue means no launch limit until something sets a lower value for the next
		// season.
		MaxNumLaunchesAllowedNextSeason = int.MaxValue;
	}

	public void AdvanceSeasonPostInterseasonScreen(GameWorld gameWorld)
	{
		_museumRecords.Update(this, gameWorld.ProgramsManagerRef, gameWorld.CurrYear, gameWorld.CurrPeriod);

        // The per-season counter resets only after the interseason screen so the screen can still
        // show this season's count.
        _numOpenedRocketProgramsCurrentSeason = 0;

		// Ended missions are cleared after museum records are updated, so the museum sees them for
		// this period.
		ClearMissionsInProgressThatHaveEnded();
	}

	//------------------------------------------------------------------------
	// StartNewBudgetPeriod
	//
	// prestigePointsInLastBudgetReview:  Prestige points at the start of the
	//				last budget period
	//------------------------------------------------------------------------
	public void StartNewBudgetPeriod(int prestigePointsInLastBudgetReview)
	{
		_prestigePointsInLastBudgetReview = prestigePointsInLastBudgetReview;
	}
	
	//------------------------------------------------------------------------
	// FindMsnComponent
	//
	// missionComponentID: Mission component to find
	// missionComponent:   The mission component itself
	// FindMsnComponent() searches a mission component in the player's
	// representation of mission components by its ID.
	//------------------------------------------------------------------------
	public bool FindMsnComponent(string missionComponentID, ref 
		MissionComponent missionComponent)
	{
		int index = _missionComponents.FindIndex(o => o.ID.Equals(missionComponentID));

		if (index >= 0)
		{
			// The caller receives a copy; changing it does not change the player's own list.
			missionComponent = new MissionComponent(_missionComponents[index]);

			return true;
		}

        return false;
    }

	//------------------------------------------------------------------------
	// FindsMsnComponentIndex
	//
	// missionComponentID: Mission componet ID to search for
	// missionComponent:  The index in MissionComponents in Player, or -1 if
	//			not found
	//------------------------------------------------------------------------
	public int FindsMsnComponentIndex(string missionComponentID)
	{
		return _missionComponents.FindIndex(o => o.ID.Equals(missionComponentID));
	}

	//------------------------------------------------------------------------
	// FindAllMissionComponentsAssignedToRD
	// 
	// Returns a list of all mission components assigned to R&D
	//------------------------------------------------------------------------
	private List<MissionComponent> FindAllMissionComponentsAssignedToRD()
	{
		return _missionComponents.FindAll(o => o.RDAssignmentState == 
			MissionComponent.RDAssignmentStateT.RD_STATE_ASSIGNED);
	}

	//------------------------------------------------------------------------
	// GetNumberOfXMissions
	//
	// missionOutcome:	Mission outcome for the counter
	// userYearParam:   If true, then uses the year parameter for the count
	// year:			Year to use
	//
	// If userYearParam is true, counts the missions of type x in year.
	// 
	// If userParamYear is false, counts the missions of type x in all of the 
	// player's history.
	//------------------------------------------------------------------------
	private int GetNumberOfXMissions(MissionOutcome.MissionOutcomeT missionOutcome,
		bool userYearParam, int year)
	{
		int numberOfXMissions = 0;

		// Year filter

		if (userYearParam)
		{
			// Each year holds two consecutive period records starting from 1955, so 1957 reads
			// indices 4 and 5. A year before 1955 or beyond the recorded history indexes out of
			// range.
			int firstIndex = (year - 1955) * 2;

            for (int i = 0; i < 2; i++)
            {
				foreach (MissionRecord mr in _periodRecords[firstIndex + i].MissionRecords )
				{
					if (missionOutcome == mr.MissionOutcome)
					{
						numberOfXMissions++;
					}
				}
            }
		}
        else
        {
			foreach (PeriodRecord pr in _periodRecords)
			{
				foreach (MissionRecord mr in pr.MissionRecords)
				{
                    if (missionOutcome == mr.MissionOutcome)
					{
						numberOfXMissions++;
					}
				}
			}
        }

		return numberOfXMissions;
	}

	//------------------------------------------------------------------------
	// GetNumberOfTimesMissionX
	//
	// pgmCtgID:  Program category ID
	// pgmID:  Program ID
	// msnCnfgID:  Mission configuration order
	// missionOutcome:  Mission outcome type
	// 
	// Returns the number of times that a mission has occurred in the player's
	// record
	//------------------------------------------------------------------------
	private int GetNumberOfTimesMissionX(string pgmCtgID, string pgmID, int msnCnfgID,
		MissionOutcome.MissionOutcomeT missionOutcome)
	{
		int numberOfTimes = 0;

		foreach (PeriodRecord pr in _periodRecords)
		{
			foreach (MissionRecord mr in pr.MissionRecords)
			{
                if (mr.PgmCtgID.Equals(pgmCtgID) &&
					mr.PgmID.Equals(pgmID) &&
					mr.MsnCnfgID == msnCnfgID &&
					mr.MissionOutcome == missionOutcome &&
					!mr.IsInProgress)
				{
					numberOfTimes++;
				}
			}
		}

        return numberOfTimes;
	}

	//------------------------------------------------------------------------
	// GetFundsSpentAtCategory
	// 
	// periodRecord: 	Period record
	// programCategoryGroupID:		Program category group
	// programsManager:		Programs manager, needed for programs opening costs
	// 
	// This function calculates the funds needed by this player in the
	// period record at a Program category group.
	//
	// This function is only going to be called at the end of a budget season,
	// when the player has a lot of information available to him.  This function
	// needs to allow the player to see what it cost to make certain programs
	// successful while other programs got stuck.
	//------------------------------------------------------------------------
	private float GetFundsSpentAtCategory(PeriodRecord periodRecord,
		ProgramCategoryGroupIDT programCategoryGroupID,
		ProgramsManager programsManager,
		MissionsConfigurationsManager missionsConfigurationsManager)
	{
		float fundsSpentAtCategory = 0;

		// Period record: Programs opened

        fundsSpentAtCategory = fundsSpentAtCategory +
            programsManager.GetSumOfProgramsOpeningCosts(periodRecord.OpenedPgmIDs,
                                                   programCategoryGroupID);

        fundsSpentAtCategory = fundsSpentAtCategory +
            missionsConfigurationsManager.GetSumOfMissionsLaunchCost(periodRecord.ScheduledNonCancelledMissions, programCategoryGroupID, this);

		fundsSpentAtCategory = fundsSpentAtCategory +
			_missionComponentsManagerRef.
					GetSumOfMissionComponentsCreationCost(
					periodRecord.MissionComponentsBought, programCategoryGroupID);

		return fundsSpentAtCategory;
	}

	private void GetPrestigePointsEarnedAndLostAtCategory(PeriodRecord periodRecord,
		ProgramCategoryGroupIDT programCategoryGroupID,
		out int prestigePointsEarned,
		out int prestigePointsLost)
	{
		prestigePointsEarned = prestigePointsLost = 0;

		foreach (MissionRecord mr in periodRecord.MissionRecords)
		{
            // RoboticAndCrewed acts as "all groups" and matches every mission record regardless of
            // its own group.
            if ((programCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed) ||
                (mr.ProgramCategoryGroupID == programCategoryGroupID))
			{
				if (mr.PrestigePoints >= 0)
				{
					prestigePointsEarned = prestigePointsEarned + mr.PrestigePoints;
				}
				else
				{
					// Negative points are summed as negatives here and turned into a positive
					// total below, so both outputs are zero or greater. For example, records of
					// +5, -3 and -2 give 5 earned and 5 lost.
					prestigePointsLost = prestigePointsLost + mr.PrestigePoints;
				}
			}
		}

        prestigePointsLost = -prestigePointsLost;
	}

	private int GetNumberOfCancelledMissionsAtCategory(PeriodRecord periodRecord,
		ProgramCategoryGroupIDT pogramCategoryGroupID)
	{
		int numberOfCancelledMissions = 0;

		foreach (ScheduledMissionToLaunch sml in periodRecord.ScheduledCancelledMsns)
		{
			// RoboticAndCrewed counts every cancelled mission, as in the prestige totals.
			if ((pogramCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed) ||
				(sml.ProgramCategoryGroupID == pogramCategoryGroupID))
			{
				numberOfCancelledMissions++;
			}
		}

		return numberOfCancelledMissions;
	}

	//------------------------------------------------------------------------
	// GetNextScheduledMissionID
	//
	// Returns the next scheduled mission ID 
	//------------------------------------------------------------------------
	private int GetNextScheduledMissionID()
	{
		// Post-increment returns the current value and then moves the counter, so IDs are handed
		// out once each in increasing order.
		return _nextScheduledMissionID++;
	}

	//------------------------------------------------------------------------
	// FindMissionComponentBoughtDate
	//
	// msnCmpID: 			Mission Component ID
	// year:				Year found
	// period:				Period found
	// currReliability:		Reliability of the mission component in the period that
	//						it was bought
	//
	// Returns true if the component exists in some period in
	// _periodRecords.MissionComponentsBought
	//------------------------------------------------------------------------
	private bool FindMissionComponentBoughtDate(string msnCmpID,
		out int year, out int period, out float currReliability)
	{
		// When no record holds the component these defaults are overwritten by the loop, so on a
		// false return year and period describe the slot after the last record, not 1955-1.
		year = 1955;
		period = 1;
		currReliability = 0;			// Safeguard
		foreach (PeriodRecord pr in _periodRecords)
		{
			// Only the first period in which the component appears is reported; later purchases
			// are ignored.
			int periodIndex = pr.MissionComponentsBought.FindIndex(o => o.ID.Equals(msnCmpID));
			
			if (periodIndex != -1)
			{
				// Year and period stay at the values reached when the match is found. The first
				// record maps to year 1955, period 1, and the third to 1955, period 3.
				currReliability = pr.MissionComponentsBought[periodIndex].CurrReliability;
				
                return true;
			}

			// This counter advances four periods per year, while the per-year count above reads
			// two records per year; year and period only line up with the record index if records
			// are four per year.
			if (++period > 4)
			{
				year++;
				period = 1;			// New year after 4 periods
			}

		}
		
        return false;
	}

	//------------------------------------------------------------------------
	// GetLastMissionComponentUpdateInAPeriod
	//
	// periodRecord:				Period record to seek in
	// msnCmpID:					Mission component ID
	// msnCmpReliability:			Out parameter: Mission component reliability found in period record.
	// msnCmpReliabilityInPreviousPeriod:	Mission component reliability found in previous period	
	//
	// Returns true if there was a mission component updated in this period.
	// Else, returns false, in which case msnCmpReliability has still been
	// assigned the reliability from the previous period.
	//
	// Primary use of this function is to create historical graphs of
	// mission component reliabilities.
	//------------------------------------------------------------------------
	private bool GetLastMissionComponentUpdateInAPeriod(PeriodRecord periodRecord,
		string msnCmpID,
		out float msnCmpReliability,
		float msnCmpReliabilityInPreviousPeriod)
	{
		int periodRecordIndex = periodRecord.MissionComponentsUpdated.FindIndex(
            o => o.MsnCmpID.Equals(msnCmpID));

		if (periodRecordIndex >= 0)
		{
			msnCmpReliability = periodRecord.MissionComponentsUpdated[periodRecordIndex].CurrReliability;

			return true;
		}

		// The previous period's value is carried forward so a graph stays flat through periods
		// with no update.
		msnCmpReliability = msnCmpReliabilityInPreviousPeriod;

		return false;
	}

	//------------------------------------------------------------------------
	// GetNumberOfMissionComponentsBoughtInAPeriod
	//
	// periodRecord:	Period record to seek in
	// msnCmpID:		Mission component ID
	// 
	// Returns the number of times the mission component is bought in
	// one period
	//------------------------------------------------------------------------
	private int GetNumberOfMissionComponentsBoughtInAPeriod(PeriodRecord periodRecord,
		string MsnCmpID)
	{
		int numberOfMissionComponentsBought = 0;

		foreach (string MsnCmpIDBought in periodRecord.MsnCmpsIDsBoughtForMissions)
		{
			if (MsnCmpIDBought.Equals(MsnCmpID))
			{
				numberOfMissionComponentsBought++;
			}
		}

        return numberOfMissionComponentsBought;
	}

	//------------------------------------------------------------------------
	// InitializeSpaceCenterBuildings
	//
	// Initializes the space center buildings
	//
	// NOTE: Assumes that space agency has been assigned in code.
	//------------------------------------------------------------------------
	private void InitializeSpaceCenterBuildings()
	{
		// An agency other than the three handled leaves this null, and the Length read below
		// throws.
		SpaceComplexDataManager.SpaceCenterBuildingsType[] spaceCenterBuildings = null;

		if (_spaceAgency == SpaceAgencyT.GSA)
		{
			spaceCenterBuildings = SpaceComplexDataManager.SpaceCenterBuildingsGSA;
		}
		else
		if (_spaceAgency == SpaceAgencyT.NASA)
		{
			spaceCenterBuildings = SpaceComplexDataManager.SpaceCenterBuildingsNASA;
		}
		else
		if (_spaceAgency == SpaceAgencyT.Soviet)
		{
			spaceCenterBuildings = SpaceComplexDataManager.SpaceCenterBuildingsSoviet;
		}

		_spaceCenterBuildingStates = 
			new Dictionary<SpaceComplexDataManager.SpaceCenterBuildingsType,
								SpaceCenterBuildingState>();

		for (int i = 0; i < spaceCenterBuildings.Length; i++)
		{
			// Creates an entry on the list using the space center building type as key.  It goes to Not Constructed State
			SpaceCenterBuildingState spaceCenterBuildingState = 
				new SpaceCenterBuildingState(spaceCenterBuildings[i]);

			// Add throws if the agency's building array lists the same type twice.
			_spaceCenterBuildingStates.Add(spaceCenterBuildings[i], spaceCenterBuildingState);
		}

		// Space center buildings initial state
		// NOTE:  Initial setup is based on the agency chosen

		if (_spaceAgency == SpaceAgencyT.GSA)
		{
			InitializeSpaceCenterBuildingsGSA();
		}
		else
		if (_spaceAgency == SpaceAgencyT.NASA)
		{
			InitializeSpaceCenterBuildingsNASA();
		}
		else
		if (_spaceAgency == SpaceAgencyT.Soviet)
		{
			InitializeSpaceCenterBuildingsSoviet();
		}
	}

	private void InitializeSpaceCenterBuildingsGSA()
	{
		SpaceCenterBuildingState scbs;

		// TryGetValue leaves scbs null for a type missing from the agency's array, and the next
		// call then throws. Each agency method only names types present in its own array.
		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Airport,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Foreground,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Headquarters,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Museum,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Observatory,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.PAO,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.SETCenter,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding,
			out scbs);
		scbs.SetStateNotConstructed();
	}

	private void InitializeSpaceCenterBuildingsNASA()
	{
		SpaceCenterBuildingState scbs;

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Farground,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.ForegroundA,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.ForegroundB,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.ForegroundC,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Headquarters,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Museum,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.PAO,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.SETCenter,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding,
			out scbs);
		scbs.SetStateNotConstructed();
	}

	private void InitializeSpaceCenterBuildingsSoviet()
	{
		SpaceCenterBuildingState scbs;

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.ForegroundA,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.ForegroundB,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Headquarters,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl,
			out scbs);
		scbs.SetStateNotConstructed();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.Museum,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.PAO,
			out scbs);
		scbs.SetStateTwo();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.SETCenter,
			out scbs);
		scbs.SetStateOne();

		_spaceCenterBuildingStates.TryGetValue(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding,
			out scbs);
		scbs.SetStateNotConstructed();
	}

	//------------------------------------------------------------------------
	// UpdateSpaceCenterBuildings 
	// 
	// NOTE: space center buildings are set to the Space Construction/Upgrade 
	// state by an external event.  This function updates the building  
	// from the construction state to the normal state, or 
	// from the upgrade state to the normal state with a new state index number
	//------------------------------------------------------------------------
	private void UpdateSpaceCenterBuildings()
	{
		// Space center buildings could be null the first time into the game if no
		// saving was performed yet.

		if (_spaceCenterBuildingStates == null)
		{
			// This lazily builds the buildings for a player that has not yet been saved, so the
			// agency must already be set.
			InitializeSpaceCenterBuildings();
		}

		for (int i = 0; i < _spaceCenterBuildingStates.Values.Count; i++)
		{
			// ElementAt walks the values each time, so this loop is quadratic in the number of
			// buildings; the state objects are changed in place, which does not alter the
			// dictionary itself.
			SpaceCenterBuildingState spCnBldSt = _spaceCenterBuildingStates.Values.ElementAt(i);

			if (spCnBldSt.SpaceCenterBuildingsState == 
				SpaceCenterBuildingState.SpaceCenterBuildingStateT.InConstructionOrUpgrading)
			{
				spCnBldSt.SeasonsRemainingBeforeMovingToNextState--;

				if (spCnBldSt.SeasonsRemainingBeforeMovingToNextState <= 0)
				{
					// Structure construction or upgrade is finished
					spCnBldSt.SpaceCenterBuildingsState = 
						SpaceCenterBuildingState.SpaceCenterBuildingStateT.NormalState;
					
					// Index 0 means the building was never built, so finishing it counts as
					// construction. Any later index counts as an upgrade.
					if (spCnBldSt.CurrentStateIndexNumber == 0)
					{
						GetLastPeriodRecord().SpaceCenterBuildingsConstructionEnded.Add(
							spCnBldSt.SpaceCenterBuildingType);
					}
					else
					{
						GetLastPeriodRecord().SpaceCenterBuildingsUpgradeEnded.Add(
							spCnBldSt.SpaceCenterBuildingType);
					}

					// The index rises only when work completes, so a building at index 0 under
					// construction becomes index 1 when it finishes.
					spCnBldSt.CurrentStateIndexNumber++;
				}
			}
		}
	}
	
	public SpaceCenterBuildingState GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		SpaceCenterBuildingState spaceCenterBuildingState;
		
		_spaceCenterBuildingStates.TryGetValue(spaceCenterBuildingType, out spaceCenterBuildingState);
		
		return spaceCenterBuildingState;
	}

	public string GetSpaceCenterBuildingStateAsString(SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		return GetSpaceCenterBuildingState(spaceCenterBuildingType).SpaceCenterBuildingStateAsString();
	}

	public void SetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType, 
		SpaceCenterBuildingState.SpaceCenterBuildingStateT spaceCenterBuildingState,
		SpaceComplexDataManager spaceComplexDataManager)
	{
		SpaceCenterBuildingState scBdSt;
		
		// An unknown building type leaves scBdSt null and the assignment below throws.
		_spaceCenterBuildingStates.TryGetValue(spaceCenterBuildingType, out scBdSt);
		
		scBdSt.SpaceCenterBuildingsState = spaceCenterBuildingState;
		
		if (spaceCenterBuildingState == SpaceCenterBuildingState.SpaceCenterBuildingStateT.InConstructionOrUpgrading)
		{
			// Calculates new remaining seasons based on the current building state
			scBdSt.SeasonsRemainingBeforeMovingToNextState = 
				spaceComplexDataManager.GetNumSeasonsForConstructionAndUpgrading(spaceCenterBuildingType,
					scBdSt.CurrentStateIndexNumber);
			
			if (scBdSt.CurrentStateIndexNumber == 0)
			{
				GetLastPeriodRecord().SpaceCenterBuildingsConstructionStarted.Add(spaceCenterBuildingType);
			}
			else
			{
				GetLastPeriodRecord().SpaceCenterBuildingsUpgradeStarted.Add(spaceCenterBuildingType);
			}
		}
	}

	// Record to store fixed costs for all periods
	public void GetSpaceComplexBuildingsFixedCostsRecords(
	  List<int> spaceComplexBuildingsFixedCostsRecords)
	{
		foreach (PeriodRecord pr in _periodRecords)
		{
		  spaceComplexBuildingsFixedCostsRecords.Add(
			  pr.SpaceComplexBuildingsFixedCosts);
		}
		
		// Fixed costs are charged at the end of period.  The corresponding period record
		// is stored before, so it makes sense to remove the value at the end of the list.
		spaceComplexBuildingsFixedCostsRecords.
		  RemoveAt(spaceComplexBuildingsFixedCostsRecords.Count - 1);
	}

	// View information
	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> GetSpaceCenterBuildingsConstructionStartedLastSeason()
	{
		return GetLastPeriodRecord().SpaceCenterBuildingsConstructionStarted;
	}

	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> GetSpaceCenterBuildingsConstructionEndedLastSeason()
	{
		return GetLastPeriodRecord().SpaceCenterBuildingsConstructionEnded;
	}

	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> GetSpaceCenterBuildingsUpgradeStartedLastSeason()
	{
		return GetLastPeriodRecord().SpaceCenterBuildingsUpgradeStarted;
	}

	public List<SpaceComplexDataManager.SpaceCenterBuildingsType> GetSpaceCenterBuildingsUpgradeEndedLastSeason()
	{
		return GetLastPeriodRecord().SpaceCenterBuildingsUpgradeEnded;
	}

	//------------------------------------------------------------------------
	// InitializePersonnel
	//
	// NOTE:  Space Agency should be set first
	//------------------------------------------------------------------------
	private void InitializePersonnel()
	{
		// The group array must already be sized to hold every employee type used as an index here.
		_personnelGroups[(int) PersonnelManager.EmployeeTypeT.ASTRONAUTS] = 
			new PersonnelGroup("Astronauts");
		
		_personnelGroups[(int) PersonnelManager.EmployeeTypeT.MISSIONCONTROL] = 
			new PersonnelGroup("Mission Control");
		
		_personnelGroups[(int) PersonnelManager.EmployeeTypeT.SET] = 
			new PersonnelGroup("SET");
	}
	
	public List<Employee> GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees;
	}
	
	private int GetNextEmployeeID(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].NextEmployeeID;
	}
	
	public void EmployeeBatchHasBeenHired(PersonnelManager.EmployeeTypeT employeeType, int currYear)
	{
		_yearWhenLastBatchOfEmployeesWereHired[(int) employeeType] = currYear;
	}
	
	public bool CanHireEmployeeType(PersonnelManager.EmployeeTypeT employeeType, int currYear)
	{
		// Hiring is allowed only in a year strictly after the last batch, so at most one batch per
		// type per year.
		return ((currYear > _yearWhenLastBatchOfEmployeesWereHired[(int) employeeType]));
	}

	public void AddNewEmployee(PersonnelManager.EmployeeTypeT employeeType,
		int globalID, string name, int age,
		float salary, int morale, int learningPotential, int periodJoined, 
		int yearJoined, float[] skillsCompetencies, Employee.SexT sex,
		bool hasOwnPortrait, int genericPortraitID)
	{
		List<Employee> employees         = GetAllActiveEmployeesFromGroup(employeeType);
		int            nextEmployeeID	 = GetNextEmployeeID(employeeType);

		Employee employee = EmployeeFactory.CreateEmployee(employeeType, globalID, nextEmployeeID, name, age, 
			salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, 
            hasOwnPortrait, genericPortraitID);
		
		// The employee is added before being sent to training, so the record below reflects
		// availability after training has started.
		employees.Add(employee);
		
		// Employees need to go to training before being assigned
		employee.SendToBasicTraining();
		
		GetLastPeriodRecord().HiredEmployees.Add(new PeriodRecord.HiredEmployee()
			{GlobalID = globalID, EmployeeType = employeeType, Available = employee.IsAvailable()});
	}

	public bool WillSendingEmployeeToAdvTrainingOrDismissingItProduceADeficit(MissionsConfigurationsManager missionsConfigurationsManager,
		MissionAssignmentsManager missionAssignmentsManager,
		MissionsSimulationsManager missionsSimulationsManager,
		GoalsManager goalsManager,
		PersonnelManager.EmployeeTypeT employeeType)
	{
		int numEmployeesRequiredForScheduledMissions = GetNumEmployeesRequiredForScheduledMissions(missionsConfigurationsManager, missionAssignmentsManager, employeeType);
		int numEmployeesRequiredForMissionsInProgress = GetNumEmployeesRequiredForMissionsInProgress(missionsConfigurationsManager,
			missionAssignmentsManager, missionsSimulationsManager,
			goalsManager, employeeType, false);
		int numEmployeesInTraining = GetPersonnelInTrainingCount(employeeType);
		int numEmployeesOnPayroll = GetPersonnelCount(employeeType);

		// The +1 stands for the employee about to leave the pool. For example, with 2 needed for
		// scheduled missions, 1 in progress, 1 in training and 4 on payroll, 2+1+1+1 = 5 > 4
		// signals a deficit.
		return ((numEmployeesRequiredForScheduledMissions +
			numEmployeesRequiredForMissionsInProgress +
			numEmployeesInTraining + 1) >
			numEmployeesOnPayroll);
	}

	private void RemoveEmployeeFromItsList(Employee employee, PersonnelManager.EmployeeTypeT employeeType)
	{
		List<Employee> employeesLst = GetAllActiveEmployeesFromGroup(employeeType);
	
		// Matching is by GlobalID, not the per-group ID, and an employee not in the list is
		// ignored.
		int index = employeesLst.FindIndex(o => o.GlobalID == employee.GlobalID);
	
		if (index >= 0)
		{
			employeesLst.RemoveAt(index);
		}
	}
	
	// Return the IDs of all active employees of type employeeType
	public List<int> GetAllActiveEmployeesIDsFromGroup(PersonnelManager.EmployeeTypeT employeeType)
	{
		List<int> returnList = new List<int>();

		List<Employee> employees         = GetAllActiveEmployeesFromGroup(employeeType);

		employees.ForEach(o => 
		{
			returnList.Add(o.ID);
		});
		
		return returnList;
	}
	
	// Return the global IDs of all active employees of type employeeType
	public List<int> GetAllActiveEmployeesGlobalIDsFromGroup(PersonnelManager.EmployeeTypeT employeeType)
	{
		List<int> returnList = new List<int>();

		List<Employee> employees         = GetAllActiveEmployeesFromGroup(employeeType);

		employees.ForEach(o => 
		{
			returnList.Add(o.GlobalID);
		});
		
		return returnList;
	}

	public int GetPersonnelCount(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees.Count;
	}
	
	public int GetPersonnelMaxCapacity(PersonnelManager.EmployeeTypeT employeeType, SpaceComplexDataManager spaceComplexDataManager)
	{
		SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType = PersonnelManager.EmployeeTypeToSpaceCenterBuildingType(employeeType);
		
		// Capacity depends on the current level of the building tied to this employee type, so it
		// grows as upgrades complete.
		return spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType,
			this.GetSpaceCenterBuildingState(spaceCenterBuildingType).CurrentStateIndexNumber);
	}
	
	// Note:  Faciltiy name and employee type need to be consistent for giving another 
	// calling mechanism.
	public int GetPersonnelMaxCapacity(SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType, 
		SpaceComplexDataManager spaceComplexDataManager)
	{
		return spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType,
			this.GetSpaceCenterBuildingState(spaceCenterBuildingType).CurrentStateIndexNumber);
	}
	
	public int GetPersonnelInTrainingCount(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsInTraining()).Count;
	}
	
	// It is expected that the caller will use GetEmployeeWithID() to investigate the
	// training course.  This call is being created so that UI has information to work with
	public List<int> GetPersonnelInBasicTraining(PersonnelManager.EmployeeTypeT employeeType)
	{
		List<int> returnList = new List<int>();
		
		_personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsInBasicTraining()).ForEach(
			o => {returnList.Add(o.ID);
			} );
		
		return returnList;
	}
	
	public List<int> GetPersonnelInBasicTraining(int employeeTypeAsInt)
	{
		return GetPersonnelInBasicTraining((PersonnelManager.EmployeeTypeT) employeeTypeAsInt);
	}

	public int GetPersonnelInBasicTrainingCount(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsInBasicTraining()).Count;
	}
	
	public int GetPersonnelInBasicTrainingCount(int employeeTypeAsInt)
	{
		return GetPersonnelInBasicTrainingCount((PersonnelManager.EmployeeTypeT) employeeTypeAsInt);
	}

	public int GetPersonnelAvailableCount(PersonnelManager.EmployeeTypeT employeeType)
	{
		return GetPersonnelAvailable(employeeType).Count;
	}
	
	public int GetPersonnelUnavailableCount(PersonnelManager.EmployeeTypeT employeeType)
	{
		return GetPersonnelUnavailable(employeeType).Count;
	}

	public int GetPersonnelAvailableOrAssignedCount(PersonnelManager.EmployeeTypeT employeeType)
	{
	  	return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsAvailable() || o.IsAssigned()).Count;
	}

	public int GetPersonnelAssignedCount(PersonnelManager.EmployeeTypeT employeeType)
	{
	  	return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsAssigned()).Count;
	}
	
	public int GetPersonnelApproachingRetirementAgeCount(PersonnelManager personnelManager,
		PersonnelManager.EmployeeTypeT employeeType)
	{
		int retirementAge = personnelManager.RetirementAge(employeeType);
		
		// This counts employees within three years of retirement age, including anyone already
		// past it, since the difference is then negative.
		return _personnelGroups[(int) employeeType].Employees.FindAll(o => (retirementAge - o.Age) <= 3).Count;
	}
	
	public float GetPersonnelGroupAverageMorale(PersonnelManager.EmployeeTypeT employeeType)
	{
		int   employeesCount = _personnelGroups[(int) employeeType].Employees.Count;
		float averageMorale  = 0;
		
		if (employeesCount > 0)
		{
			// With no employees the average stays 0 rather than dividing by zero.
			_personnelGroups[(int) employeeType].Employees.ForEach(o => averageMorale += o.Morale);
			
			averageMorale /= employeesCount;
		}
		
		return averageMorale;
	}

	// Returns true if all employees of the given type are in training or not in existence (there are none)
	// Returns false otherwise
	public bool IsAllPersonnelInTraining(PersonnelManager.EmployeeTypeT employeeType)
	{
		// An empty group returns true.
		return (_personnelGroups[(int) employeeType].Employees.FindAll(o => !o.IsInTraining()).Count == 0);
	}

	// Returns all the personnel available out of all the personnel of the employeeType provided
	public List<Employee> GetPersonnelAvailable(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsAvailable());
	}
	
	// Returns all the personnel unavailable out of all the personnel of the employeeType provided
	public List<Employee> GetPersonnelUnavailable(PersonnelManager.EmployeeTypeT employeeType)
	{
		return _personnelGroups[(int) employeeType].Employees.FindAll(o => o.IsUnavailable());
	}
	
	// Returns a specific employee of a certain employee type
	public Employee GetActiveEmployee(int employeeTypeAsInt, int employeeID)
	{
		return GetActiveEmployee((PersonnelManager.EmployeeTypeT) employeeTypeAsInt, employeeID);
	}
	
	public Employee GetActiveEmployee(PersonnelManager.EmployeeTypeT employeeType, int employeeID)
	{
		return GetAllActiveEmployeesFromGroup(employeeType).Find(o => o.ID == employeeID);
	}
	
	// Returns a specific employee for a certain employee type
	public Employee GetActiveEmployeeUsingGlobalID(PersonnelManager.EmployeeTypeT employeeType, int employeeGlobalID)
	{
		return GetAllActiveEmployeesFromGroup(employeeType).Find(o => o.GlobalID == employeeGlobalID);
	}

	//------------------------------------------------------------------------
	// GetBestAvailableEmployeeForSkill
	//
	// employeeType:  		Type of employee to seek
	// skillIndex:    		Index of the skill that we want to check
	// Returns: 			Pointer to the employee that matches the skill index criteria	
	//------------------------------------------------------------------------
	public Employee GetBestAvailableEmployeeForSkill(PersonnelManager.EmployeeTypeT employeeType, 
		int skillIndex)
	{
		List<Employee> employees = GetPersonnelAvailable(employeeType);

		// The sort is ascending by competency, so the best employee is last. Ties keep list order,
		// so among equals the one added latest wins.
		var bsrt = from r in employees
		orderby r.GetSkillCompetency(skillIndex)
		select r;
		
		if (bsrt.Count() > 0)
		{
			return bsrt.Last();
		}
		else
		{
			// Null is returned when no employee of this type is available.
			return null;
		}
	}
}
