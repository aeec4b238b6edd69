/*
 * Keeps a player's opened programs, prestige points, funds, per-season history and scheduled
 * missions, and answers questions about them. Capacity checks read the current state index of the
 * headquarters and vehicle assembly buildings and ask SpaceComplexDataManager for the matching
 * limit, while eligibility checks pass the player's goal IDs to ProgramsManager. The history
 * methods walk _periodRecords in order and most of them drop the entry built from the last record,
 * which is the record that the mutators here add bought components and scheduled missions to.
 * Scheduled missions live in _scheduledNonCancelledMissions and are read with a cursor: call
 * PrepareToFetchScheduledMissions, then loop on HasScheduledMissions and GetNextScheduledMission.
 * Cancelling a mission during that loop moves the cursor back to the removed slot.
 */
using System.Collections.Generic;

public partial class Player
{
	/// <summary>
	/// Counts opened programs for one group. Robotic or Crewed counts entries of _openedPgmIDs
	/// whose category maps to that group, RocketProgram reads the stored counter, RoboticAndCrewed
	/// takes the whole list, and the combined group adds the rocket count. Any other group value
	/// returns 0.
	/// </summary>
	public int GetNumberOfOpenedRoboticAndCrewedPrograms(ProgramCategoryGroupIDT programCategoryGroupIDType, 
														 ProgramsManager programsManager)
	{
		int toReturn = 0;
		if(programCategoryGroupIDType == ProgramCategoryGroupIDT.Robotic || 
		   programCategoryGroupIDType == ProgramCategoryGroupIDT.Crewed)
		{
			foreach(ProgramID programID in _openedPgmIDs)
			{
				if(programsManager.GetProgramCategoryGroupID(programID.PgmCtgID) == programCategoryGroupIDType)
				{
					toReturn++;
				}
			}
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RocketProgram)
		{
			toReturn =_numOpenedRocketPrograms;
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RoboticAndCrewed)
		{
			// Every entry in _openedPgmIDs is counted here, so this total is the list size rather
			// than a sum of the Robotic and Crewed branches.
			toReturn = GetNumberOfOpenedRoboticAndCrewedPrograms();
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RoboticCrewedAndRocketProgram)
		{
			toReturn = GetNumberOfOpenedRoboticAndCrewedPrograms() + GetNumberOfOpenedRocketPrograms();
		}

		return toReturn;
	}
	
	/// <summary>
	/// Overload with no group argument; it returns the size of _openedPgmIDs whatever categories
	/// the entries belong to.
	/// </summary>
	public int GetNumberOfOpenedRoboticAndCrewedPrograms()
	{
		return _openedPgmIDs.Count;
	}
	
	/// <summary>
	/// The comparison is strict, so with a capacity of 3 a player holding 2 programs may open one
	/// more, and a player holding 3 may not.
	/// </summary>
	public bool CanOpenNewProgramWithoutExceedingMaxCapacity(SpaceComplexDataManager spaceComplexDataManager)
	{
		return _openedPgmIDs.Count < GetOpenedProgramsMaxCapacity(spaceComplexDataManager);
	}
	
	/// <summary>
	/// The program limit comes from the headquarters building: its current state index is looked up
	/// in the data manager, so upgrading that building raises the limit.
	/// </summary>
	public int GetOpenedProgramsMaxCapacity(SpaceComplexDataManager spaceComplexDataManager)
	{
		SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingsType =
			SpaceComplexDataManager.SpaceCenterBuildingsType.Headquarters;
		
		return spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(
			spaceCenterBuildingsType,
			GetSpaceCenterBuildingState(spaceCenterBuildingsType).CurrentStateIndexNumber);
	}
	
	/// <summary>
	/// Same strict comparison as for programs, but it counts rocket programs against the vehicle
	/// assembly building's limit.
	/// </summary>
	public bool CanOpenNewRocketProgramWithoutExceedingMaxCapacity(SpaceComplexDataManager spaceComplexDataManager)
	{
		return GetNumberOfOpenedRocketPrograms() < GetOpenedRocketProgramsMaxCapacity(spaceComplexDataManager);
	}
	
	public int GetOpenedRocketProgramsMaxCapacity(SpaceComplexDataManager spaceComplexDataManager)
	{
		SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingsType =
			SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding;
		
		return spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(
			spaceCenterBuildingsType,
			GetSpaceCenterBuildingState(spaceCenterBuildingsType).CurrentStateIndexNumber);
	}
	
	/// <summary>
	/// Compares enum values by their underlying order, so every rocket type at or below the maximum
	/// returned for the current vehicle assembly building state can be opened.
	/// </summary>
	public bool CanOpenRocketProgramFromType(MissionComponent.RocketTypeT rocketType, 
											 SpaceComplexDataManager spaceComplexDataManager)
	{
		return rocketType <= spaceComplexDataManager.GetMaxRocketTypeSupportedByVAB(
			GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding).CurrentStateIndexNumber);
	}
	
	/// <summary>
	/// Category IDs are matched by string equality against _openedPgmCtgIDs.
	/// </summary>
	public bool IsProgramCategoryOpened(string pgmCtgID)
	{
		return _openedPgmCtgIDs.FindIndex(o => o.Equals(pgmCtgID)) != -1;
	}
	
	/// <summary>
	/// A program is identified by its category ID and its program ID together; the same program ID
	/// under another category does not match.
	/// </summary>
	public bool IsProgramOpened(string pgmCtgID, string pgmID)
	{
		return _openedPgmIDs.FindIndex(o => o.PgmCtgID == pgmCtgID && o.PgmID == pgmID) != -1;
	}
	
	public bool IsProgramOpened(ProgramID programID)
	{
		return IsProgramOpened(programID.PgmCtgID, programID.PgmID);
	}
	
	/// <summary>
	/// Returns an empty list when the category itself is not opened, without asking
	/// ProgramsManager. Otherwise the IDs come back in the order of ProgramsManager's dictionary,
	/// keeping only the opened ones.
	/// </summary>
	public List<string> GetAllProgramsIDsOpened(string pgmCtgID, ProgramsManager programsManager)
	{
		List<string> toReturn = new List<string>();
		
		if(IsProgramCategoryOpened(pgmCtgID))
		{
			Dictionary<string, Program> programsInCategory = programsManager.GetPrograms(pgmCtgID);
			foreach(KeyValuePair<string, Program> pair in programsInCategory)
			{
				if(IsProgramOpened(pgmCtgID, pair.Value.PgmID))
				{
					toReturn.Add(pair.Value.PgmID);
				}
			}
		} 
		return toReturn;
	}
	
	public bool HasAtLeastOneProgramCategoryOpened()
	{
		return _openedPgmCtgIDs.Count > 0;
	}
	
	/// <summary>
	/// Appends one record per category opened in each period, so a period with no openings adds
	/// nothing but still advances the clock. The period runs 1 to 4 and then wraps to 1 with the
	/// year raised by one; the fifth period record is therefore year plus one, period 1. The target
	/// list is not cleared first.
	/// </summary>
	public void GetProgramCategoriesRecords(List<ProgramCategoryRecord> programCategoriesRecords)
	{
		int yearOpened = 1955;
		int periodOpened = 1;
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			foreach(string pgmCtgOpened in periodRecord.OpenedPgmsCtgsIDs)
			{
				ProgramCategoryRecord programCategoryRecord = new ProgramCategoryRecord();
				programCategoryRecord.YearOpened = yearOpened;
				programCategoryRecord.PeriodOpened = periodOpened;
				programCategoryRecord.ID = pgmCtgOpened;
				programCategoriesRecords.Add(programCategoryRecord);
			}
		
			periodOpened++;
			if(periodOpened > 4)
			{
				yearOpened++;
				periodOpened = 1;
			}
		}
	}
	
	/// <summary>
	/// Walks the periods on the same four-per-year clock as GetProgramCategoriesRecords, but emits
	/// one record per opened program with both its category and program IDs. The caller's list is
	/// appended to, not cleared.
	/// </summary>
	public void GetProgramsRecords(List<ProgramRecord> programsRecrods)
	{
		int yearOpened = 1955;
		int periodOpened = 1;
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			foreach(ProgramID programID in periodRecord.OpenedPgmIDs)
			{
				ProgramRecord programRecord = new ProgramRecord();
				programRecord.YearOpened = yearOpened;
				programRecord.PeriodOpened = periodOpened;
				programRecord.PgmCtgID = programID.PgmCtgID;
				programRecord.PgmID = programID.PgmID;
				programsRecrods.Add(programRecord);
			}
		
			periodOpened++;
			if(periodOpened > 4)
			{
				yearOpened++;
				periodOpened = 1;
			}
		}
	}
	
	/// <summary>
	/// Eligibility is decided by ProgramsManager from the IDs of goals that were achieved or
	/// cancelled.
	/// </summary>
	public bool ProgramCategoryCanBeOpened(string pgmCtgID, ProgramsManager programsManager)
	{
		return programsManager.CanOpenProgramCategory(pgmCtgID, GetGoalsAchievedOrCancelledIDs());
	}
	
	/// <summary>
	/// Asks ProgramsManager about each category it knows, fetching the achieved-or-cancelled goal
	/// IDs again for every category.
	/// </summary>
	public List<string> GetAllPgmCtgIDsThatCanBeOpened(ProgramsManager programsManager)
	{
		List<string> pgmCtgIDsThatCanBeOpened = new List<string>();
		
		foreach(KeyValuePair<string, ProgramCategory> pair in programsManager.ProgramCategories)
		{
			if(programsManager.CanOpenProgramCategory(pair.Value.ID, GetGoalsAchievedOrCancelledIDs()))
			{
				pgmCtgIDsThatCanBeOpened.Add(pair.Value.ID);
			}
		}
		
		return pgmCtgIDsThatCanBeOpened;
	}
	
	/// <summary>
	/// Set difference between the categories that can be opened now and
	/// _pgmCtgsIDsThatWereAvailableLastTurn. This method only reads that field, so a category stays
	/// reported as new until the field is updated.
	/// </summary>
	public List<string> GetPgmCtgIDsThatBecameAvailableOnThisTurn(ProgramsManager programsManager)
	{
		List<string> pgmCtgIDsThatBecameAvailable = new List<string>();
		
		List<string> pgmsCtgIDsAvailable = GetAllPgmCtgIDsThatCanBeOpened(programsManager);
		foreach(string pgmCtgID in pgmsCtgIDsAvailable)
		{
			if(!_pgmCtgsIDsThatWereAvailableLastTurn.Contains(pgmCtgID))
			{
				pgmCtgIDsThatBecameAvailable.Add(pgmCtgID);
			}
		}
		
		return pgmCtgIDsThatBecameAvailable;
	}
	
	/// <summary>
	/// Sums three counts over every category linked to the given solar system element kind:
	/// programs already opened, programs that can be opened, and all programs in those categories.
	/// The per-category can-open flag is discarded.
	/// </summary>
	public void GetNumberOfProgramsOpenedCanBeOpenedAndTotal(SolarSystemElementsKindT solarSystemElementKind,
															 ProgramsManager programsManager,
															out int numProgramsOpened, out int numProgramsCanBeOpened,
															out int numTotalPrograms)
	{
		numProgramsOpened = numProgramsCanBeOpened = numTotalPrograms = 0;
		List<string> pgmCtgIDsBasedOnSolarSystemElementKind = 
			programsManager.GetPgmCtgsIDsBasedOnSolarSystemElementKind(solarSystemElementKind);
		
		bool dummy;
		foreach(string pgmCtgID in pgmCtgIDsBasedOnSolarSystemElementKind)
		{
			numProgramsOpened += GetAllProgramsIDsOpened(pgmCtgID, programsManager).Count;
			numProgramsCanBeOpened += GetNumberOfProgramsThatCanBeOpened(pgmCtgID, programsManager, out dummy);
			numTotalPrograms += programsManager.GetNumProgramsForProgramCategory(pgmCtgID);
		}
	}

	/// <summary>
	/// Same category walk as the method above, but only the total program count is computed.
	/// </summary>
	public void GetTotalNumberOfPrograms(SolarSystemElementsKindT solarSystemElementKind,
															 ProgramsManager programsManager,
															 out int numTotalPrograms)
	{
		numTotalPrograms = 0;
		List<string> pgmCtgIDsBasedOnSolarSystemElementKind = 
			programsManager.GetPgmCtgsIDsBasedOnSolarSystemElementKind(solarSystemElementKind);
		
		foreach(string pgmCtgID in pgmCtgIDsBasedOnSolarSystemElementKind)
		{
			numTotalPrograms += programsManager.GetNumProgramsForProgramCategory(pgmCtgID);
		}
	}
	
	/// <summary>
	/// Count form of GetProgramsIDsThatCanBeOpened; it forwards the category flag to the caller.
	/// </summary>
	public int GetNumberOfProgramsThatCanBeOpened(string pgmCtgID, ProgramsManager programsManager, 
												  out bool pgmCtgCanBeOpened)
	{
		List<string> pgmsIDs = GetProgramsIDsThatCanBeOpened(pgmCtgID, programsManager, out pgmCtgCanBeOpened);
			
		return pgmsIDs.Count;
	}
	
	/// <summary>
	/// When the category cannot be opened, the flag is false and the list is empty. Otherwise each
	/// program is checked with GoalsAchievedIDs, not with the achieved-or-cancelled set used for
	/// the category check. The dictionary key is added, not the program's PgmID.
	/// </summary>
	public List<string> GetProgramsIDsThatCanBeOpened(string pgmCtgID, ProgramsManager programsManager, 
													out bool pgmCtgCanBeOpened)
	{
		List<string> pgmsIDs = new List<string>();
		
		if(programsManager.CanOpenProgramCategory(pgmCtgID, 
													GetGoalsAchievedOrCancelledIDs()))
		{
			pgmCtgCanBeOpened = true;
			
			Dictionary<string, Program> programsForProgramCategory = programsManager.GetPrograms(pgmCtgID);
			foreach(KeyValuePair<string, Program> pair in programsForProgramCategory)
			{
				// A fresh list is built for each program and dropped afterwards; this method only
				// uses CanOpenProgram's boolean result.
				List<string> dummy = new List<string>();
				if(programsManager.CanOpenProgram(pgmCtgID, pair.Value.PgmID, GoalsAchievedIDs, dummy))
				{
					pgmsIDs.Add(pair.Key);
				}
			}
		}
		else
		{
			pgmCtgCanBeOpened = false;
		}
		
		return pgmsIDs;
	}
	
	public List<ProgramID> GetProgramsOpenedRecordsLastSeason()
	{
		return GetLastPeriodRecord().OpenedPgmIDs;
	}
	
	/// <summary>
	/// Counts from the opened programs stored in the last period record. RoboticAndCrewed takes the
	/// whole list, Robotic or Crewed filters it by category group, and the rocket count comes from
	/// _numOpenedRocketProgramsCurrentSeason. An unlisted group returns 0.
	/// </summary>
	public int GetNumberOfProgramsOpenedLastSeason(ProgramCategoryGroupIDT programCategoryGroupIDType, 
												   ProgramsManager programsManager)
	{
		int toReturn = 0;
		
		List<ProgramID> programsOpenedRecordsLastSeason = GetProgramsOpenedRecordsLastSeason();
		
		if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RoboticAndCrewed)
		{
			toReturn = programsOpenedRecordsLastSeason.Count;
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RocketProgram)
		{
			toReturn = _numOpenedRocketProgramsCurrentSeason;
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.Crewed || 
				programCategoryGroupIDType == ProgramCategoryGroupIDT.Robotic)
		{
			foreach(ProgramID programID in programsOpenedRecordsLastSeason)
			{
				if(programsManager.GetProgramCategoryGroupID(programID.PgmCtgID) == programCategoryGroupIDType)
				{
					toReturn++;
				}
			}
		}
		else if(programCategoryGroupIDType == ProgramCategoryGroupIDT.RoboticCrewedAndRocketProgram)
		{
			toReturn = programsOpenedRecordsLastSeason.Count + _numOpenedRocketProgramsCurrentSeason;
		}
		
		return toReturn;
	}
	
	/// <summary>
	/// No bounds are applied; the total can be raised by any amount and lowered by a negative
	/// argument.
	/// </summary>
	public void AddToPrestigePoints(int prestigePointsToAdd)
	{
		_prestigePoints += prestigePointsToAdd;
	}
	
	/// <summary>
	/// Nothing stops the balance going below zero.
	/// </summary>
	public void SubstractFromPrestigePoints(int prestigePointsToSubstract)
	{
		_prestigePoints -= prestigePointsToSubstract;
	}
	
	/// <summary>
	/// Wraps the end-of-turn values into records with a fractional year that starts at the base
	/// year and grows by 0.25 per entry, so four entries make one year. The output list is cleared
	/// first, and it holds one entry fewer than there are period records.
	/// </summary>
	public void GetPrestigePointsRecordsEndOfTurn(List<FundsOrPrestigePointsRecord> prestigePointsRecords)
	{
		List<int> intPrestigePointsRecods = new List<int>();
		GetPrestigePointsRecordsEndOfTurn(intPrestigePointsRecods);

		prestigePointsRecords.Clear();
		float year = 1955;
		foreach(int record in intPrestigePointsRecods)
		{
			FundsOrPrestigePointsRecord prestigePointsRecord = 
				new FundsOrPrestigePointsRecord(year, record);
			
			prestigePointsRecords.Add(prestigePointsRecord);
			year += 0.25f;
		}
	}
	
	public void GetPrestigePointsRecordsStartOfTurn(List<int> prestigePointsRecords)
	{
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			prestigePointsRecords.Add(periodRecord.PrestigePointsStart);
		}
	}
	
	/// <summary>
	/// Takes PrestigePointsEnd from every period record and then drops the value from the last one.
	/// </summary>
	public void GetPrestigePointsRecordsEndOfTurn(List<int> prestigePointsRecords)
	{
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			prestigePointsRecords.Add(periodRecord.PrestigePointsEnd);
		}
		prestigePointsRecords.RemoveAt(prestigePointsRecords.Count - 1);
	}
	
	/// <summary>
	/// Net change per period, end minus start, which can be negative: a period that starts at 40
	/// and ends at 25 yields -15. The last period's value is dropped.
	/// </summary>
	public void GetPrestigePointsPerSeasonRecords(List<int> prestigePointsRecords)
	{
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			prestigePointsRecords.Add(periodRecord.PrestigePointsEnd - periodRecord.PrestigePointsStart);
		}
		prestigePointsRecords.RemoveAt(prestigePointsRecords.Count - 1);
	}
	
	/// <summary>
	/// Losses are clamped: start 50 and end 40 gives 0, while start 40 and end 55 gives 15.
	/// </summary>
	public int GetPrestigePointsEarnedLastSeason()
	{
		PeriodRecord lastPeriodRecord = GetLastPeriodRecord();
		return lastPeriodRecord.PrestigePointsEnd < lastPeriodRecord.PrestigePointsStart ?
			0 : lastPeriodRecord.PrestigePointsEnd - lastPeriodRecord.PrestigePointsStart;
	}
	
	/// <summary>
	/// Fills two parallel lists, earned and lost, from GetPrestigePointsEarnedAndLostAtCategory for
	/// each period record, then drops the last entry from both so they stay the same length.
	/// </summary>
	public void GetPrestigePointsEarnedAndLostRecords(List<int> prestigePointsEarnedRecords, List<int> prestigePointsLostRecords, ProgramCategoryGroupIDT ProgramCategoryGroupID)
	{
		int prestigePointEarned = 0, prestigePointLost = 0;
		
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			prestigePointEarned = prestigePointLost = 0;
			GetPrestigePointsEarnedAndLostAtCategory(periodRecord, ProgramCategoryGroupID, out prestigePointEarned, out prestigePointLost);
			prestigePointsEarnedRecords.Add(prestigePointEarned);
			prestigePointsLostRecords.Add(prestigePointLost);
		}
		prestigePointsEarnedRecords.RemoveAt(prestigePointsEarnedRecords.Count - 1);
		prestigePointsLostRecords.RemoveAt(prestigePointsLostRecords.Count - 1);
	}
	
	/// <summary>
	/// Funds are a float with no bounds in either direction.
	/// </summary>
	public void AddToFunds(float fundsToAdd)
	{
		_funds += fundsToAdd;
	}
	
	public void SubstractFromFunds(float fundsToSubstract)
	{
		_funds -= fundsToSubstract;
	}
	
	/// <summary>
	/// Float values from the float overload are wrapped with a year that grows by 0.25 per entry
	/// whatever the mode. In the start-and-end mode each period adds two entries, so the year
	/// advances twice per period there.
	/// </summary>
	public void GetFundsRecords(List<FundsOrPrestigePointsRecord> fundsRecords, 
								RecordRetrievalModeT recordRetrievalMode)
	{
		List<float> temp = new List<float>();
		GetFundsRecords(temp, recordRetrievalMode);
		
		fundsRecords.Clear();
		float year = 1955;
		foreach(float record in temp)
		{
			FundsOrPrestigePointsRecord fundsRecord = 
				new FundsOrPrestigePointsRecord(year, record);
			
			fundsRecords.Add(fundsRecord);
			year += 0.25f;
		}
	}
	
	/// <summary>
	/// The cast truncates toward zero, so 12.9 becomes 12 and -3.7 becomes -3.
	/// </summary>
	public void GetFundsRecords(List<int> fundsRecords, 
								RecordRetrievalModeT recordRetrievalMode)
	{
		List<float> temp = new List<float>();
		GetFundsRecords(temp, recordRetrievalMode);
		
		temp.ForEach(o => fundsRecords.Add((int)o));
	}
	
	/// <summary>
	/// Picks start values, end values, or both per period, depending on the mode. The final
	/// RemoveAt drops one value only, so in start-and-end mode three periods give six values and
	/// five are kept, and the last period's start value remains.
	/// </summary>
	public void GetFundsRecords(List<float> fundsRecords, 
								RecordRetrievalModeT recordRetrievalMode)
	{
		if(recordRetrievalMode == RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_START)
		{	
			foreach(PeriodRecord periodRecord in _periodRecords)
			{
				fundsRecords.Add(periodRecord.FundsStart);
			}
		}
		else if(recordRetrievalMode == RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_END)
		{	
			foreach(PeriodRecord periodRecord in _periodRecords)
			{
				fundsRecords.Add(periodRecord.FundsEnd);
			}
		}
		else if(recordRetrievalMode == RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_START_AND_END)
		{	
			foreach(PeriodRecord periodRecord in _periodRecords)
			{
				fundsRecords.Add(periodRecord.FundsStart);
				fundsRecords.Add(periodRecord.FundsEnd);
			}
		}
		
		fundsRecords.RemoveAt(fundsRecords.Count - 1);
	}
	
	/// <summary>
	/// One spent-funds value per period record for the given group, computed by
	/// GetFundsSpentAtCategory; the last period's value is dropped.
	/// </summary>
	public void GetFundsSpentRecords(List<float> fundsRecords, ProgramCategoryGroupIDT programCategoryGroup,
									 ProgramsManager programsManager, MissionsConfigurationsManager missionsConfigurationsManager)
	{
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			fundsRecords.Add(GetFundsSpentAtCategory(periodRecord, programCategoryGroup, programsManager, missionsConfigurationsManager));
		}
		fundsRecords.RemoveAt(fundsRecords.Count - 1);
	}
	
	/// <summary>
	/// Creates the mission with the next ID, components not yet assigned, and season 1 of
	/// totalSeasons. Personnel slot counts come from the two layout IDs. The live list gets the
	/// mission, and the last period record gets a separate ScheduledMissionToLaunch built from it.
	/// </summary>
	public void AddScheduledMission(ProgramCategoryGroupIDT programCategoryGroup,
									string pgmCtgID, string pgmID, int msnCnfgID, int totalSeasons,
									List<string> assignedRocketsID,
									string missionControlLayoutID,
									string flightCrewLayoutID,
									MissionAssignmentsManager missionAssignmentsManager)
	{
		ScheduledMissionToLaunch newScheduledMission = new ScheduledMissionToLaunch();
		newScheduledMission.ID = GetNextScheduledMissionID();
		newScheduledMission.ScheduledMissionState = ScheduledMissionStateT.SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED;
		newScheduledMission.ProgramCategoryGroupID = programCategoryGroup;
		newScheduledMission.PgmCtgID = pgmCtgID;
		newScheduledMission.PgmID = pgmID;
		newScheduledMission.MsnCnfgID = msnCnfgID;
		newScheduledMission.CurrSeason = 1;
		newScheduledMission.TotalSeasons = totalSeasons;
		newScheduledMission.AssignedRocketsIDs.AddRange(assignedRocketsID);
		newScheduledMission.SetNumFlightControllers(missionAssignmentsManager.GetNumSlots(missionControlLayoutID));
		newScheduledMission.SetNumFlightCrew(missionAssignmentsManager.GetNumSlots(flightCrewLayoutID));
		_scheduledNonCancelledMissions.Add(newScheduledMission);
        PeriodRecord periodRecord = GetLastPeriodRecord();
        periodRecord.ScheduledNonCancelledMissions.Add(new ScheduledMissionToLaunch(newScheduledMission));
	}

	/// <summary>
	/// Finds the first live mission matching category, program and configuration; nothing happens
	/// when none matches.
	/// </summary>
	public void DeleteScheduledMission(string pgmCtgID, string pgmID, int msnCnfgID, bool astronautsMustBeSetToRestSeason)
	{
		int index = _scheduledNonCancelledMissions.FindIndex(o => o.PgmCtgID.Equals(pgmCtgID) &&
		                                 						  o.PgmID.Equals(pgmID) && 
		                                                     	  o.MsnCnfgID == msnCnfgID);
		if(index != -1)
		{
			DeleteScheduledMissionCommon(index, astronautsMustBeSetToRestSeason);
		}
	}

	/// <summary>
	/// Lookup by scheduled mission ID; the resulting index is passed to
	/// DeleteScheduledMissionCommon without a check.
	/// </summary>
	public void DeleteScheduledMission(int schedMsnID, bool astronautsMustBeSetToRestSeason)
	{
		int index = _scheduledNonCancelledMissions.FindIndex(o => o.ID == schedMsnID);
		DeleteScheduledMissionCommon(index, astronautsMustBeSetToRestSeason);
	}
	
	/// <summary>
	/// Frees the mission's personnel before removing it from the live list. The null gameWorld is
	/// never used, because the terminate branch frees every controller without asking the
	/// simulation manager. The flag decides whether astronauts go to a rest season or become
	/// available again.
	/// </summary>
	private void DeleteScheduledMissionCommon(int index, bool astronautsMustBeSetToRestSeason)
	{
		UnassignFlightControllersAndFlightCrewAfterMissionCancelledUnscheduledOrEnded(
			_scheduledNonCancelledMissions[index],
			mustTerminateMission: true, currSeason: 0, gameWorld: null, astronautsAreComingOutOfMission: astronautsMustBeSetToRestSeason);
		
		_scheduledNonCancelledMissions.RemoveAt(index);
	}

	/// <summary>
	/// Controllers are released in one of three ways. On termination every filled slot is released.
	/// While currSeason is below TotalSeasons, only slots not reported in use for the next season
	/// are released. Once the mission has reached its last season, controllers are left in place.
	/// Crew slots are always emptied, whichever branch ran.
	/// </summary>
	public void UnassignFlightControllersAndFlightCrewAfterMissionCancelledUnscheduledOrEnded(
		ScheduledMissionBase scheduledMission, bool mustTerminateMission,
		int currSeason, GameWorld gameWorld,
		bool astronautsAreComingOutOfMission)
	{
		if(mustTerminateMission)
		{
			for(int i = 0; i < scheduledMission.AssignedFlightControllers.Count; i++)
			{
				MissionPersonnelAssignmentSlot flightController = scheduledMission.AssignedFlightControllers[i];
				if(flightController != null)
				{
					SetEmployeeAvailable(flightController.EmployeeType, flightController.EmployeeID);
					scheduledMission.AssignedFlightControllers[i] = null;
				}
			}
		}
		else if(currSeason < scheduledMission.TotalSeasons)
		{
			HashSet<int> flightControllersPositionsUsedIDs;
			HashSet<int> flightCrewPositionsUsedIDs;
			// Asks the simulation manager which controller and crew slot positions are needed in
			// season currSeason + 1. A slot index i that appears in the controller set keeps its
			// person.
			gameWorld.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(scheduledMission.PgmCtgID,
				scheduledMission.PgmID,
				scheduledMission.MsnCnfgID,
				currSeason + 1,
				gameWorld, this,
				out flightControllersPositionsUsedIDs, out flightCrewPositionsUsedIDs);

			for(int i = 0; i < scheduledMission.AssignedFlightControllers.Count; i++)
			{
				MissionPersonnelAssignmentSlot flightController = scheduledMission.AssignedFlightControllers[i];
				if(flightController != null && !flightControllersPositionsUsedIDs.Contains(i))
				{
					SetEmployeeAvailable(flightController.EmployeeType, flightController.EmployeeID);
					scheduledMission.AssignedFlightControllers[i] = null;
				}
			}
		}
		
		for(int i = 0; i < scheduledMission.AssignedFlightCrew.Count; i++)
		{
			MissionPersonnelAssignmentSlot flightCrew = scheduledMission.AssignedFlightCrew[i];
			if(flightCrew != null)
			{
				if(astronautsAreComingOutOfMission)
				{
					// Cast to AstronautEmployee; only this branch sends crew to a rest season, and
					// the else branch returns them to the available pool.
					AstronautEmployee astronaut = GetActiveEmployee(flightCrew.EmployeeType, flightCrew.EmployeeID) 
						as AstronautEmployee;
					astronaut.SetToRestSeason();
				}
				else
				{
					SetEmployeeAvailable(flightCrew.EmployeeType, flightCrew.EmployeeID);
				}
				scheduledMission.AssignedFlightCrew[i] = null;
			}
		}
	}

	/// <summary>
	/// Marks the mission assembled and logs the bought component IDs in the last period record.
	/// Each ID adds one to its component's purchase count, so an ID listed twice is counted twice.
	/// </summary>
	public void AssignMissionComponentToScheduledMission(int schedMsnID, List<string> msnCmpsBoughtIDs)
	{
		int index = _scheduledNonCancelledMissions.FindIndex(o => o.ID == schedMsnID);
		(_scheduledNonCancelledMissions[index] as ScheduledMissionToLaunch).ScheduledMissionState = ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED;
		GetLastPeriodRecord().MsnCmpsIDsBoughtForMissions.AddRange(msnCmpsBoughtIDs);
		msnCmpsBoughtIDs.ForEach(o => { _missionComponents[FindsMsnComponentIndex(o)].NumberOfTimesPurchased++; });
	}

	/// <summary>
	/// Undoes a mission in this order: purchase counts, personnel, refund, then the move between
	/// lists. The returned value is the mission's index in _scheduledCancelledMissions.
	/// </summary>
	public int CancelScheduledMissionAndGiveARefund(int schedMsnID, List<string> msnCmpsBoughtToReturnIDs, MissionsConfigurationsManager missionsConfigurationsManager)
	{
		int schedMsnIndex = _scheduledNonCancelledMissions.FindIndex(o => o.ID == schedMsnID);
		ScheduledMissionToLaunch schedMsn = _scheduledNonCancelledMissions[schedMsnIndex] as ScheduledMissionToLaunch;

		if(schedMsn.ScheduledMissionState == ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED)
		{
			// The walk goes over the last period's bought list, not the return list. An ID that
			// occurs twice there and is also in the return list is decremented twice.
			List<string> msnCmpsBoughtToCancel = GetLastPeriodRecord().MsnCmpsIDsBoughtForMissions;
			foreach(string MsnCmpID in msnCmpsBoughtToCancel)
			{
				if(msnCmpsBoughtToReturnIDs.FindIndex(o => o.Equals(MsnCmpID)) != -1)
				{
					_missionComponents[FindsMsnComponentIndex(MsnCmpID)].NumberOfTimesPurchased--;
				}
			}
		}
		
		// Personnel are freed without sending astronauts to rest, because the mission never flew.
		UnassignFlightControllersAndFlightCrewAfterMissionCancelledUnscheduledOrEnded(
			schedMsn, mustTerminateMission: true, currSeason: 0, gameWorld: null, astronautsAreComingOutOfMission: false);

		if(schedMsn.ScheduledMissionState == ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED)
		{
			// The refund is the configuration's full cost after task reductions, and it is only
			// paid when the mission was assembled.
			float missionConfigurationTotalCost = 
				missionsConfigurationsManager.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(schedMsn.PgmCtgID,
					schedMsn.PgmID, schedMsn.MsnCnfgID, schedMsn.AssignedRocketsIDs, this);
			AddToFunds(missionConfigurationTotalCost);
		}
		
		schedMsn.ScheduledMissionState = ScheduledMissionStateT.SCHED_MSN_STATE_CANCELLED;
		
		_scheduledNonCancelledMissions.RemoveAt(schedMsnIndex);
		// The period record's copy of the mission is removed by its ID, since that list may not
		// hold the same missions in the same order as the live list.
		GetLastPeriodRecord().ScheduledNonCancelledMissions.RemoveAll(o => o.ID == schedMsnID);
		// The same object goes into both the live cancelled list and the last period's cancelled
		// list.
		_scheduledCancelledMissions.Add(schedMsn);
		GetLastPeriodRecord().ScheduledCancelledMsns.Add(schedMsn);
		// Moves the fetch cursor back to the removed slot so a loop over GetNextScheduledMission
		// does not skip a mission. With [A, B, C] and the cursor at 2 after B was returned,
		// cancelling B leaves [A, C] with the cursor at 1, so the next fetch returns C.
		_nextSchedNonCancelledMsnsIndex = schedMsnIndex;
		
		return _scheduledCancelledMissions.Count - 1;
	}
	
	/// <summary>
	/// Returns null when no live mission has this ID.
	/// </summary>
	public ScheduledMissionBase GetNonCancelledScheduledMission(int schedMsnID)
	{
		return _scheduledNonCancelledMissions.Find(o => o.ID == schedMsnID);
	}
	
	public void PrepareToFetchScheduledMissions()
	{
		_nextSchedNonCancelledMsnsIndex = 0;
	}
	
	/// <summary>
	/// Skips missions whose components are still unassigned, returns the first other one from the
	/// cursor, and moves the cursor just past it. It expects HasScheduledMissions to have returned
	/// true first.
	/// </summary>
	public ScheduledMissionBase GetNextScheduledMission()
	{
		int i = _nextSchedNonCancelledMsnsIndex;
		for(; 
			i < _scheduledNonCancelledMissions.Count; 
			i++)
		{
			ScheduledMissionToLaunch schedMsn = _scheduledNonCancelledMissions[i] as ScheduledMissionToLaunch;
			if(schedMsn.ScheduledMissionState != ScheduledMissionStateT.SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED)
			{
				break;
			}
		}
		
		ScheduledMissionBase toReturn = _scheduledNonCancelledMissions[i];
		_nextSchedNonCancelledMsnsIndex = i + 1;
		
		return toReturn;
	}
	
	/// <summary>
	/// Looks ahead from the cursor without moving it. It is true only if some remaining mission is
	/// no longer in the unassigned-components state.
	/// </summary>
	public bool HasScheduledMissions()
	{
		if(_nextSchedNonCancelledMsnsIndex == _scheduledNonCancelledMissions.Count)
		{
			return false;
		}
		
		for(int i = _nextSchedNonCancelledMsnsIndex; 
			i < _scheduledNonCancelledMissions.Count; 
			i++)
		{
			ScheduledMissionToLaunch schedMsn = _scheduledNonCancelledMissions[i] as ScheduledMissionToLaunch;
			if(schedMsn.ScheduledMissionState != ScheduledMissionStateT.SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public int GetNumScheduledMissions()
	{
		return _scheduledNonCancelledMissions.Count;
	}
	
	/// <summary>
	/// On a miss, msnID is set to -1 and false is returned; on a hit, it holds the first matching
	/// mission's ID.
	/// </summary>
	public bool HasAlreadyScheduledMission(string pgmCtgID, string pgmID, int msnCnfgID, out int msnID)
	{
		int index = _scheduledNonCancelledMissions.FindIndex(o => o.PgmCtgID == pgmCtgID && 
		                                                          o.PgmID == pgmID && 
		                                                          o.MsnCnfgID == msnCnfgID);
		msnID = index >= 0 ? _scheduledNonCancelledMissions[index].ID : -1;
		return index >= 0;
	}
	
	/// <summary>
	/// False both when no such mission is scheduled and when it is scheduled but not yet assembled.
	/// </summary>
	public bool IsMissionScheduledAndAssembled(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		int index = _scheduledNonCancelledMissions.FindIndex(o => o.PgmCtgID == pgmCtgID && 
		                                                          o.PgmID == pgmID && 
		                                                          o.MsnCnfgID == msnCnfgID);
		if(index >= 0)
		{
			return (_scheduledNonCancelledMissions[index] as ScheduledMissionToLaunch)
				.ScheduledMissionState == 
					ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED;
		}
		return false;
	}
	
	public bool HasScheduledAndUnassembledMissions()
	{
		// True when at least one live mission still has its components unassigned.
		return _scheduledNonCancelledMissions.FindAll(o =>
			(o as ScheduledMissionToLaunch).ScheduledMissionState == 
				ScheduledMissionStateT.SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED).Count > 0;
	}
	
	public bool AreMissionComponentsFromScheduledMissionsAssigned()
	{
		bool toReturn = false;
		
		// With no scheduled missions there is nothing left to assign, so the answer is true.
		if(_scheduledNonCancelledMissions.Count == 0)
		{
			return true;
		}
		
		// We just need to see if we find some match. Match means that there is still missions with unassigned
		// mission components
		int index = _scheduledNonCancelledMissions.FindIndex(o =>
			(o as ScheduledMissionToLaunch).ScheduledMissionState == 
				ScheduledMissionStateT.SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED);
		
		toReturn = index == -1;
		
		return toReturn;
	}
	
	/// <summary>
	/// Appends the cancelled-mission count for the group from each period record, then drops the
	/// last period's value.
	/// </summary>
	public void GetNumberOfCancelledMissionsRecords(List<int> CancelledMissionsRecords, ProgramCategoryGroupIDT ProgramCategoryGroupID)
	{
		foreach(PeriodRecord periodRecord in _periodRecords)
		{
			{
				CancelledMissionsRecords.Add(GetNumberOfCancelledMissionsAtCategory(periodRecord, ProgramCategoryGroupID));
			}
		}
		CancelledMissionsRecords.RemoveAt(CancelledMissionsRecords.Count - 1);
	}
	
	/// <summary>
	/// RoboticAndCrewed acts as a wildcard and returns every owned component. Any other group keeps
	/// only components tagged with that group. The output list is cleared first.
	/// </summary>
	public void GetMisionComponents(List<MissionComponent> missionComponents, ProgramCategoryGroupIDT programCategoryGroupID)
	{
		missionComponents.Clear();
		foreach(MissionComponent missionComponent in _missionComponents)
		{
			if(programCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed ||
			   missionComponent.ProgramCategoryGroupID == programCategoryGroupID)
			{
				missionComponents.Add(missionComponent);
			}
		}
	}

	/// <summary>
	/// Reliability is set from the manager's initial value including transfer for this player
	/// before the component is stored. It is added to both the owned list and the last period's
	/// bought list.
	/// </summary>
	public void AddMsnComponentBought(MissionComponent missionComponent, MissionComponentsManager missionComponentsManager)
	{
		missionComponent.CurrReliability = 
			missionComponentsManager.GetMissionComponentInitialReliabilityInclRelTransfer(
				missionComponent.ID, this);
		missionComponent.IsActive = true;
		_missionComponents.Add(missionComponent);
		GetLastPeriodRecord().MissionComponentsBought.Add(missionComponent);
	}
	
	public bool HasMissionComponent(string missionComponentID)
	{
		return _missionComponents.FindIndex(o => o.ID.Equals(missionComponentID)) != -1;
	}
	
	/// <summary>
	/// True if any owned component ID begins with the prefix.
	/// </summary>
	public bool HasMissionComponentThatStartsWithPrefix(string missionComponentIDPrefix)
	{
		return _missionComponents.FindIndex(o => o.ID.StartsWith(missionComponentIDPrefix)) != -1;
	}
	
	/// <summary>
	/// False both when the component is missing and when it is owned but inactive.
	/// </summary>
	public bool HasMissionComponentAndItsActive(string missionComponentID)
	{
		MissionComponent mc = _missionComponents.Find(o => o.ID.Equals(missionComponentID));
		if(mc != null)
		{
			return mc.IsActive;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns 0 for a missing component, which cannot be told apart from an owned component whose
	/// reliability is 0.
	/// </summary>
	public float GetMissionComponentCurrReliability(string missionComponentID)
	{
		int index = _missionComponents.FindIndex(o => o.ID.Equals(missionComponentID));
		if(index >= 0)
		{
			return _missionComponents[index].CurrReliability;
		}
		
		return 0f;
	}
	
	/// <summary>
	/// Returns the first component with a matching ID, or null when none matches.
	/// </summary>
	public MissionComponent GetMissionComponent(string missionComponentID)
	{
		int index = _missionComponents.FindIndex(o => o.ID.Equals(missionComponentID));
		return index >= 0 ? _missionComponents[index] : null;
	}
	
	/// <summary>
	/// IDs come back in the order the components were added.
	/// </summary>
	public List<string> GetAllMissionComponentsIDs()
	{
		List<string> returnValue = new List<string>();
		_missionComponents.ForEach(o => returnValue.Add(o.ID));
		return returnValue;
	}

	/// <summary>
	/// Counts the IDs returned by GetMissionComponentsIDs for the given skill.
	/// </summary>
	public int GetNumberOfMissionComponents(SETEmployee.SETEmployeeSkillT setEmployeeSkill)
	{
		return GetMissionComponentsIDs(setEmployeeSkill).Count;
	}
}
