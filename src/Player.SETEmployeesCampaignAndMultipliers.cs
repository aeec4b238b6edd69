/*
 * Extends Player with SET-employee bookkeeping, campaign objective lists, per-configuration
 * default rockets and two season-limited multipliers. SET employees come from the active SET
 * group. They can be counted by state or assigned to a mission component slot, which also sets
 * their skill in use from that component. At game start a group is drawn at random from a
 * candidate batch, logged as hired in the last period record, and the batch is then acknowledged.
 * Default rockets are cached per mission configuration on first request and pruned of inactive
 * components on every read, and both the setter and the string-list copy go through that read. The
 * seasonal update methods count one season off the unavailable-components set and both multipliers
 * per call.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public partial class Player
{
    /// <summary>
    /// With ALL_STATES the size of the active SET group is returned directly; otherwise the foreach
    /// casts each entry to SETEmployee and counts only those whose State equals the argument.
    /// </summary>
    public int GetSETEmployeesCount( SETEmployee.SETEmployeeStateT employeeState )
    {
        int count = 0;

        List<Employee> SETEmployeesList = GetAllActiveEmployeesFromGroup(
                                                    PersonnelManager.EmployeeTypeT.SET
                                               );

        if ( employeeState == SETEmployee.SETEmployeeStateT.ALL_STATES )
        {
            count = SETEmployeesList.Count;
        }
        else
        {
            foreach ( SETEmployee SETEmp in SETEmployeesList )
            {
                if ( SETEmp.State == employeeState )
                {
                    ++count;
                }
            }
        }

        return count;
    }



    /// <summary>
    /// Validates before touching the employee: the state must be one of the two R&amp;D assignment
    /// states and the slot ID must be zero or more, otherwise an Exception is thrown and nothing
    /// changes.
    /// </summary>
    public void SetSETEmployeeAssigned( int SETEmployeeID,
                                        SETEmployee.SETEmployeeStateT state,
                                        int slotIDAssignedTo,
                                        string missionComponentIDAssignedTo )
    {
        if (    state != SETEmployee.SETEmployeeStateT.ASSIGNED_TO_RD_ONE_TURN
             && state != SETEmployee.SETEmployeeStateT.ASSIGNED_TO_RD_INDEFINITE
           )
        {
            throw new Exception( "State can only be ASSIGNED_TO_RD_ONE_TURN or ASSIGNED_TO_RD_INDEFINITE." );
        }

        if ( slotIDAssignedTo < 0 )
        {
            throw new Exception( "Assigned slot ID cannot be lower than zero!" );
        }

        SETEmployee setEmployee = GetActiveEmployee(
                                        PersonnelManager.EmployeeTypeT.SET,
                                        SETEmployeeID
                                  ) as SETEmployee;

        if ( setEmployee != null )
        {
            setEmployee.State = state;
            setEmployee.SlotIDAssignedTo = slotIDAssignedTo;
            setEmployee.MissionComponentIDAssignedTo = missionComponentIDAssignedTo;
            // The skill in use is taken from the component the employee is now assigned to, so
            // missionComponentIDAssignedTo must name a component GetMissionComponent can find.
            setEmployee.SETSkillInUse = GetMissionComponent( missionComponentIDAssignedTo ).AssociatedSETSkill;
        }
        else
        {
            // Reached when the ID is not among the active SET employees or its entry is not a
            // SETEmployee, because the as cast then yields null.
            throw new Exception( "SET Employee " + SETEmployeeID + " not found!" );
        }
    }



    /// <summary>
    /// Only the component side changes here; the employee's state and slot fields are left to
    /// SetSETEmployeeAssigned.
    /// </summary>
    public void SetSETEmployeeToMsnCmp( string msnCmpID, int slotID, int SETEmployeeID )
    {
        MissionComponent msnCmp = GetMissionComponent( msnCmpID );
        msnCmp.AssignSETEmployeeID( slotID, SETEmployeeID );
    }



    /// <summary>
    /// msnCmpID must not be null, since Equals is called on it; any non-empty ID is looked up and
    /// the employee is removed from that component.
    /// </summary>
    public void RemoveSETEmployeeIDAssignmentFromMsnCmp( string msnCmpID, int SETEmployeeID )
    {
        // If SET employee was not available, no changes.
        if ( !msnCmpID.Equals( string.Empty ) )
        {
            MissionComponent msnCmp = GetMissionComponent( msnCmpID );
            msnCmp.RemoveSETEmployee( SETEmployeeID );
        }
    }



    /// <summary>
    /// Builds the starting SET staff: groupSize distinct candidates are drawn at random from one
    /// batch of batchSize, and each becomes a SETEmployee with a fresh employee ID, is marked
    /// available and is logged as hired.
    /// </summary>
    private void GetInitialGroupOfSETEmployees( PersonnelManager personnelManager,
                                                SPMRandom spmRandom,
                                                int groupSize,
                                                int batchSize )
    {
        List<int> SETCandidatesBatch = personnelManager.GetNextBatchOfCandidates(
                                            PersonnelManager.EmployeeTypeT.SET,
                                            60f,
                                            spmRandom,
                                            batchSize );

        // Despite its name this list holds candidate global IDs taken from the batch, kept
        // distinct by the Contains check.
        List<int> indicesChosenFromBatch = new List<int>();

        // Loops until groupSize distinct IDs are collected, so the batch must hold at least
        // groupSize distinct IDs; a draw that repeats an ID already chosen is simply tried again.
        do
        {
            int randomIndex = spmRandom.RandomNext( 0, batchSize );
            
            if ( !indicesChosenFromBatch.Contains( SETCandidatesBatch[ randomIndex ] ) )
            {
                indicesChosenFromBatch.Add( SETCandidatesBatch[ randomIndex ] );
            }
        } while ( indicesChosenFromBatch.Count < groupSize );

        List<Employee> employees = GetAllActiveEmployeesFromGroup(
                                          PersonnelManager.EmployeeTypeT.SET
                                   );

        foreach ( int globalID in indicesChosenFromBatch )
        {
            int employeeID = GetNextEmployeeID( PersonnelManager.EmployeeTypeT.SET );

            PersonnelCandidate personnelCandidate = personnelManager.GetPersonnelCandidate(
                                                         PersonnelManager.EmployeeTypeT.SET,
                                                         globalID
                                                    );

            // Most fields are copied from the candidate record, with salary cast to float; the
            // global ID used to look up the candidate is also the employee's first argument.
            Employee employee = new SETEmployee( globalID,
                                                 employeeID,
                                                 personnelCandidate.Name,
                                                 personnelCandidate.Age,
                                                 (float)personnelCandidate.Salary,
                                                 personnelCandidate.Morale,
                                                 personnelCandidate.LearningPotential,
                                                 1,
                                                 1955,
                                                 personnelCandidate.GetAllSkillCompetencies(),
                                                 personnelCandidate.Sex,
                                                 personnelCandidate.HasOwnPortrait,
                                                 personnelCandidate.GenericPortraitID );

            // The starting group is hired ready for work, with no basic training, so it is
            // available for assignments from the first season.
            employee.SetAsAvailable();

            employees.Add( employee );

            // Available is read back from the employee after SetAsAvailable, so the record
            // reflects that call.
            GetLastPeriodRecord().HiredEmployees.Add(
                new PeriodRecord.HiredEmployee()
                {
                    GlobalID     = globalID,
                    EmployeeType = PersonnelManager.EmployeeTypeT.SET,
                    Available    = employee.IsAvailable()
                }
            );
        }

        // Once the employees are taken from the candidates list
        // they must be acknowledged, that way we make sure the next candidate
        // generated has only new values in that specific type of employee.
        personnelManager.AcknowledgeCurrentBatchOfCandidates(
            PersonnelManager.EmployeeTypeT.SET,
            batchSize
        );
    }



    /// <summary>
    /// Returns the same list from the last period record as
    /// GetSETEmployeesWhoAreAvailableBackAgain.
    /// </summary>
    public List<SETEmployeeAvailableBackAgain> GetSETEmployeesNamesWhoAreAvailableBackAgain()
    {
        return GetLastPeriodRecord().SETEmployeesAvailableBackAgain;
    }



    public List<SETEmployeeAvailableBackAgain> GetSETEmployeesWhoAreAvailableBackAgain()
    {
        return GetLastPeriodRecord().SETEmployeesAvailableBackAgain;
    }



    /// <summary>
    /// Adds every category ID that can currently be opened and is not yet present, so the list
    /// accumulates without duplicates and loses no entries here.
    /// </summary>
    private void UpdateProgramCategoriesAvailableList( ProgramsManager programsManager )
    {
        List<string> pgmCtgsIDsAvailable = GetAllPgmCtgIDsThatCanBeOpened( programsManager );

        foreach ( string pgmCtgID in pgmCtgsIDsAvailable )
        {
            if ( !_pgmCtgsIDsThatWereAvailableLastTurn.Contains( pgmCtgID ) )
            {
                _pgmCtgsIDsThatWereAvailableLastTurn.Add( pgmCtgID );
            }
        }
    }



    public void AddInstructionMessageAcknowledged( string instructionMessageKey )
    {
        _instructionMessagesAcknowledged.Add( instructionMessageKey );
    }



    /// <summary>
    /// A key counts as acknowledged once it has been passed to AddInstructionMessageAcknowledged.
    /// </summary>
    public bool HasInstructionMessageBeenAcknowledged( string instructionMessageKey )
    {
        return _instructionMessagesAcknowledged.Contains( instructionMessageKey );
    }



    /// <summary>
    /// Records the screen type for the category/program pair, overwriting any earlier value; the
    /// value read by TryGetValue is not used.
    /// </summary>
    public void UpdateLastProgramManagementScreenOpenedPerProgram( string pgmCtgID, string pgmID, Player.ProgramManagementScreenTypeT programManagementScreenType )
    {
        Player.ProgramManagementScreenTypeT programManagementScreenTypeRecorded;
        ProgramID progID = new ProgramID( pgmCtgID, pgmID );

        if ( _lastProgramManagementScreensOpenedPerProgram.TryGetValue( progID, out programManagementScreenTypeRecorded ) )
        {
            // The program is already in the dictionary,
            _lastProgramManagementScreensOpenedPerProgram[ progID ] = programManagementScreenType;
        }
        else
        {
            // The program is not in the dictionary yet, add it.
            _lastProgramManagementScreensOpenedPerProgram.Add( progID, programManagementScreenType );
        }
    }


    /// <summary>
    /// A program that was never recorded gets ProgramManagementScreenTypeInvalid (-1).
    /// </summary>
    public Player.ProgramManagementScreenTypeT GetLastProgramManagementScreenOpenedForProgram( string pgmCtgID, string pgmID )
    {
        Player.ProgramManagementScreenTypeT lastProgramManagementScreenTypeOpenedForProgram;
        ProgramID progID = new ProgramID( pgmCtgID, pgmID );

        if ( _lastProgramManagementScreensOpenedPerProgram.TryGetValue( progID, out lastProgramManagementScreenTypeOpenedForProgram ) )
        {
            return lastProgramManagementScreenTypeOpenedForProgram;
        }

        return Player.ProgramManagementScreenTypeT.ProgramManagementScreenTypeInvalid;
    }



    /// <summary>
    /// Adds each given objective to the long-term objectives; nothing is removed.
    /// </summary>
    public void AddLongTermCampaignObjective( List<CampaignObjective> campaignObjectives )
    {
        foreach ( CampaignObjective campaignObjective in campaignObjectives )
        {
            _longTermCampaignObjectives.Add( campaignObjective );
        }
    }



    public void AddShortTermCampaignObjectives( List<CampaignObjective> campaignObjectives )
    {
        foreach ( CampaignObjective campaignObjective in campaignObjectives )
        {
            _shortTermCampaignObjectives.Add( campaignObjective );
        }
    }



    /// <summary>
    /// Keeps objectives whose deadline is at or after the current year and season, comparing the
    /// year first and the period only within the same year. For currYear 1960 and currSeason 2,
    /// deadlines 1961/0 and 1960/2 are kept and 1960/1 is dropped. FindAll returns a new list and
    /// leaves the stored objectives unchanged.
    /// </summary>
    public List<CampaignObjective> GetExpiringLongTermCampaignObjectivesAndObjectivesThatCanBeCheckedInAdvance( int currYear,
                                                                                                                int currSeason )
    {
        return _longTermCampaignObjectives.FindAll( delegate( CampaignObjective o )
                                                    {
                                                        return     o.DeadlineYear >  currYear
                                                                || (o.DeadlineYear == currYear && o.DeadlinePeriod >= currSeason);
                                                    }
        );
    }



    /// <summary>
    /// Same deadline filter as the long-term version, applied to the short-term objectives.
    /// </summary>
    public List<CampaignObjective> GetExpiringShortTermCampaignObjectivesAndObjectivesThatCanBeCheckedInAdvance( int currYear,
                                                                                                                 int currSeason )
    {
        return _shortTermCampaignObjectives.FindAll( delegate( CampaignObjective o )
                                                     {
                                                        return     o.DeadlineYear >  currYear
                                                                || (o.DeadlineYear == currYear && o.DeadlinePeriod >= currSeason);
                                                     }
        );
    }



    /// <summary>
    /// Returns the cached default-rocket slots for one mission configuration and creates them on
    /// first request; every call also clears slots whose rocket is no longer an active mission
    /// component.
    /// </summary>
    public DefaultRocketsForMsnCnfg GetDefaultRocketsForMsnCnfg( string pgmCtgID, string pgmID, int msnCnfgID,
                                                                 MissionsConfigurationsManager missionsConfigurationsManager )
    {
        MissionConfigurationID missionConfigurationID = new MissionConfigurationID( pgmCtgID, pgmID, msnCnfgID );
        DefaultRocketsForMsnCnfg defaultRockets = null;
        
        if ( !_defaultRocketsForAllMsnCnfgs.TryGetValue( missionConfigurationID, out defaultRockets ) )
        {
            defaultRockets = new DefaultRocketsForMsnCnfg( pgmCtgID, pgmID, msnCnfgID );

            List<LaunchInformation> launches = missionsConfigurationsManager.GetMissionConfigurationLaunchesInformation(
                                                    pgmCtgID, pgmID, msnCnfgID
                                               );

            // One empty slot is made per launch whose HistoricalRocketUsedID is not "N/A". Three
            // launches with one "N/A" give two slots, so slot indexes need not match launch
            // indexes.
            foreach ( LaunchInformation lnch in launches )
            {
                if ( !lnch.HistoricalRocketUsedID.Equals( "N/A" ) )
                {
                    defaultRockets.DefaultRockets.Add( string.Empty );
                }
            }

            // Cached by configuration ID, so later calls skip the launch scan and keep any rockets
            // set in the meantime.
            _defaultRocketsForAllMsnCnfgs.Add( missionConfigurationID, defaultRockets );
        }

        // Get rid of any default rocket that is no longer available in the inventory.
        for ( int defaultRocketIndex = 0;
              defaultRocketIndex < defaultRockets.DefaultRockets.Count;
              defaultRocketIndex++ )
        {
            // Empty slots are skipped; a filled slot is reset to empty when
            // HasMissionComponentAndItsActive is false for its ID.
            if (    !defaultRockets.DefaultRockets[ defaultRocketIndex ].Equals( string.Empty )
                 && !HasMissionComponentAndItsActive( defaultRockets.DefaultRockets[ defaultRocketIndex ] )
               )
            {
                defaultRockets.DefaultRockets[ defaultRocketIndex ] = string.Empty;
            }
        }

        return defaultRockets;
    }



    /// <summary>
    /// Goes through GetDefaultRocketsForMsnCnfg so the entry exists and is pruned first, then
    /// writes into the returned object, which is the one held in the cache. launchIndex is a slot
    /// index and must be below the slot count.
    /// </summary>
    public void SetDefaultRocketForMsnCnfg( string pgmCtgID, string pgmID,
                                            int msnCnfgID,
                                            MissionsConfigurationsManager missionsConfigurationsManager,
                                            int launchIndex,
                                            string rocketMissionComponentID )
    {
        DefaultRocketsForMsnCnfg defaultRockets = GetDefaultRocketsForMsnCnfg( pgmCtgID, pgmID, msnCnfgID,
                                                                               missionsConfigurationsManager );
        defaultRockets.DefaultRockets[ launchIndex ] = rocketMissionComponentID;
    }



    public List<string> GetDefaultRocketsForMsnCnfgAsStringList( string pgmCtgID, string pgmID, int msnCnfgID,
                                                                 MissionsConfigurationsManager missionsConfigurationsManager )
    {
        DefaultRocketsForMsnCnfg defaultRockets = GetDefaultRocketsForMsnCnfg( pgmCtgID, pgmID, msnCnfgID,
                                                                               missionsConfigurationsManager );

        // Returns a copy of the slot list, so changes to it do not reach the cache.
        return new List<string>( defaultRockets.DefaultRockets );
    }



    /// <summary>
    /// Returns true when any given ID is in the unavailable set and lists those IDs. The season
    /// count is a single value for the whole set, copied on a match, and stays 0 when nothing
    /// matches.
    /// </summary>
    public bool AreMissionComponentsUnavailable( List<string> missionComponentsIDs,
                                                 out List<string> unavailableMissionComponentsIDs,
                                                 out int numSeasonsMissionComponentsUnavailable )
    {
        unavailableMissionComponentsIDs = new List<string>();
        numSeasonsMissionComponentsUnavailable = 0;

        foreach ( string MCID in missionComponentsIDs )
        {
            if ( _missionComponentsUnavailable.ContainsMissionComponentID( MCID ) )
            {
                unavailableMissionComponentsIDs.Add( MCID );
                numSeasonsMissionComponentsUnavailable = _missionComponentsUnavailable.NumSeasonsUnavailable;
            }
        }

        return ( unavailableMissionComponentsIDs.Count > 0 );
    }



    private void UpdateUnavailableMissionComponentsSeasonsRemaining()
    {
        _missionComponentsUnavailable.UpdateSeasonsRemaining();
    }



    /// <summary>
    /// Each call counts one season off both multipliers.
    /// </summary>
    private void UpdateAllTemporaryMultiplierFactorSeasonsRemaining()
    {
        _fixedCostsMultiplier.UpdateNumberSeasonsRemaining();
        _RDResultsMultiplier.UpdateNumberSeasonsRemaining();
    }



    /// <summary>
    /// Sets factor and season count together; a later call replaces both.
    /// </summary>
    public void SetFixedCostsMultiplier( float multiplierFactor, int numberOfSeasons )
    {
        _fixedCostsMultiplier.SetMultiplierFactorAndNumberOfSeasons( multiplierFactor, numberOfSeasons );
    }



    public void SetRDResultsMultiplier( float multiplierFactor, int numberOfSeasons )
    {
        _RDResultsMultiplier.SetMultiplierFactorAndNumberOfSeasons( multiplierFactor, numberOfSeasons );
    }



    public float GetRDResultsMultiplierFactor()
    {
        return _RDResultsMultiplier.MultiplierFactor;
    }



    /// <summary>
    /// Invalid is -1 so it differs from both real screens; it is what
    /// GetLastProgramManagementScreenOpenedForProgram returns for unknown programs.
    /// </summary>
    public  enum ProgramManagementScreenTypeT { ProgramManagementScreenTypeInvalid = -1,
                                                MissionComponentsRDScreen = 0,
                                                MissionConfigurationsInfoScreen = 1 };
}
