/*
 * Manages the player's staff across the SET, mission control and astronaut groups. It covers
 * employee lookups, mission and slot assignment, training fees and graduation, and the seasonal
 * update that ages employees, moves their morale and ends careers. UpdatePersonnel runs the season
 * in a fixed order: a common pass over all three groups, then skill drift for assigned SET
 * employees, then astronauts leaving their rest season. Employees who leave through dismissal,
 * failed basic training, resignation, retirement or death are removed from their active group and
 * stored in a matching departure list. A separate copy of that entry goes into the last period
 * record, and the "LastSeason" getters read from there.
 */
using System;
using System.Collections.Generic;

public partial class Player
{
    // Personnel

    // members


    // functions

    public string GetEmployeeName(PersonnelManager.EmployeeTypeT employeeType, int employeeID)
    {
        // Looks the employee up among active employees only, so dismissed, resigned, retired or
        // fallen staff give the empty string here.
        Employee employee = GetActiveEmployee(employeeType, employeeID);
        if (employee != null)
        {
            return employee.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns null rather than an empty array when no active employee matches, so callers must
    /// check before indexing.
    /// </summary>
    public float[] GetEmployeeSkillsCompetencies(PersonnelManager.EmployeeTypeT employeeType, int employeeID)
    {
        Employee employee = GetActiveEmployee(employeeType, employeeID);
        if (employee != null)
        {
            return employee.GetAllSkillsCompetencies();
        }
        return null;
    }

    public List<Employee> GetAllEmployeesAssignedToMissionID(int missionID)
    {
        // Only the mission control and astronaut groups are searched. SET employees are tracked by
        // mission component instead, through MissionComponentIDAssignedTo, and never appear in
        // this result.
        List<Employee> returnValue = new List<Employee>();

        // The casts assume every member of each group is of that group's subtype. Mission control
        // matches come first in the result, followed by astronauts.
        returnValue.AddRange(GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.MISSIONCONTROL).
                FindAll(delegate(Employee o) { return ((MissionControlEmployee)o).MissionIDAssignedTo == missionID; }));

        returnValue.AddRange(GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.ASTRONAUTS).
                FindAll(delegate(Employee o) { return ((AstronautEmployee)o).MissionIDAssignedTo == missionID; }));

        return returnValue;
    }

    public void SetEmployeeAssignedToMission(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int missionID, int slotIDAssignedTo,
                                             int specialtyIndexInUse, VABAssignmentsOverlay.AssignmentsOverlayT assignmentOverlayTypeAssignedTo)
    {
        // The SET branch does nothing. The mission control and astronaut branches use the lookup
        // result without a null check, so the employee must be active or a NullReferenceException
        // follows. Only mission control employees receive SpecialtyIndexInUse.
        if (employeeType == PersonnelManager.EmployeeTypeT.SET)
        {
            // should never happen, this would have been handled in SET stuff
        }
        else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
        {
            MissionControlEmployee employee = GetActiveEmployee(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, employeeID) as MissionControlEmployee;            
            employee.State = MissionControlEmployee.MissionControlEmployeeStateT.ASSIGNED_TO_MISSION;
            employee.MissionIDAssignedTo = missionID;
            employee.SpecialtyIndexInUse = specialtyIndexInUse;
            employee.SlotIDAssignedTo = slotIDAssignedTo;
            employee.AssignmentOverlayTypeAssignedTo = assignmentOverlayTypeAssignedTo;
        }
        else if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        {
            AstronautEmployee employee = GetActiveEmployee(PersonnelManager.EmployeeTypeT.ASTRONAUTS, employeeID) as AstronautEmployee;
            employee.State = AstronautEmployee.AstronautEmployeeStateT.ASSIGNED_TO_MISSION;
            employee.MissionIDAssignedTo = missionID;            
            employee.SlotIDAssignedTo = slotIDAssignedTo;
            employee.AssignmentOverlayTypeAssignedTo = assignmentOverlayTypeAssignedTo;
        }        
    }

    public void SetEmployeeAvailable(PersonnelManager.EmployeeTypeT employeeType, int employeeID)
    {
        // Undoes an assignment, with -1 as the "no mission" and "no slot" marker. For SET staff,
        // the mission component and slot are read from the employee to free the slot before those
        // fields are cleared. Swapping these steps would look up an empty component ID.
        if (employeeType == PersonnelManager.EmployeeTypeT.SET)
        {
            SETEmployee employee = GetActiveEmployee(PersonnelManager.EmployeeTypeT.SET, employeeID) as SETEmployee;
            employee.State = SETEmployee.SETEmployeeStateT.AVAILABLE;
            GetMissionComponent(employee.MissionComponentIDAssignedTo).RemoveSETEmployeeFromSlot(employee.SlotIDAssignedTo);
            employee.SlotIDAssignedTo = -1;
            employee.MissionComponentIDAssignedTo = string.Empty;
        }
        else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
        {
            MissionControlEmployee employee = GetActiveEmployee(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, employeeID) as MissionControlEmployee;
            employee.State = MissionControlEmployee.MissionControlEmployeeStateT.AVAILABLE;
            employee.MissionIDAssignedTo = -1;
            employee.SlotIDAssignedTo = -1;
        }
        else if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        {
            AstronautEmployee employee = GetActiveEmployee(PersonnelManager.EmployeeTypeT.ASTRONAUTS, employeeID) as AstronautEmployee;
            // This is the only branch that tolerates a missing employee. The SET and mission
            // control branches assume the lookup succeeds.
            if (employee != null)       // every astronaut just returned from a season in rest has its state changed to available
            {
                employee.State = AstronautEmployee.AstronautEmployeeStateT.AVAILABLE;
                employee.MissionIDAssignedTo = -1;
                employee.SlotIDAssignedTo = -1;
            }
        }
    }

    public void SetEmployeeUnavailable(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int numSeasons)
    {
        // UpdatePersonnelCommon later counts UnavailableSeasonsRemaining down once per season and
        // makes the employee available again when it reaches zero.
        Employee employee = GetActiveEmployee(employeeType, employeeID);
        employee.SetUnavailable(numSeasons);
    }

    public void SendEmployeeToAdvancedTraining(Employee employee, int specialityIndex, PersonnelManager personnelManager)
    {
        // The fee is charged and any SET assignment is cleared before the employee's own method
        // switches it into training.
        SendEmployeeToAdvancedOrPermanentAdvancedTrainingCommon(employee, personnelManager);
        employee.SendToAdvancedTraining(specialityIndex);
    }

    public void SendEmployeeToPermanentAdvancedTraining(Employee employee, int specialityIndex, float targetSkillLevel, PersonnelManager personnelManager)
    {
        // This method is also called by UpdateEmployeeSkillsAfterAdvancedTrainingInner to re-enrol
        // an employee who has not reached the target. Each re-enrolment therefore charges
        // AdvancedTrainingCost again.
        SendEmployeeToAdvancedOrPermanentAdvancedTrainingCommon(employee, personnelManager);
        employee.SendToPermanentAdvancedTraining(specialityIndex, targetSkillLevel);
    }

    /// <summary>
    /// Shared first step of both training entry points. No funds check is made here, so the fee is
    /// subtracted whatever the current balance.
    /// </summary>
    private Employee SendEmployeeToAdvancedOrPermanentAdvancedTrainingCommon(Employee employee, PersonnelManager personnelManager)
    {
        // take the fee for advanced training
        SubstractFromFunds(personnelManager.AdvancedTrainingCost);
        // A SET employee leaving for training gives up its mission component slot. The other
        // groups keep their mission fields untouched here.
        if (employee is SETEmployee)
        {
            RemoveSETEmployeeIDAssignmentFromMsnCmp((employee as SETEmployee).MissionComponentIDAssignedTo, employee.ID);
        }
        return employee;
    }

    private void UpdatePersonnel(GameWorld gameWorld)
    {
        // The order matters. The common pass may graduate, resign or retire employees before the
        // SET skill drift and the rest-season release look at the remaining staff.
        UpdatePersonnelCommon(gameWorld);
        UpdatePersonnelSETSpecific(gameWorld.PersonnelManagerRef, gameWorld.spmRandom);
        UpdatePersonnelAstronautsSpecific(gameWorld.PersonnelManagerRef);
    }

    private void UpdatePersonnelCommon(GameWorld gameWorld)
    {
        PersonnelManager personnelManager = gameWorld.PersonnelManagerRef;
        SPMRandom spmRandom = gameWorld.spmRandom;
        int currYear = gameWorld.CurrYear;
        int currPeriod = gameWorld.CurrPeriod;
        // Relies on the enum values 0 to 2 covering the three groups. The same integer values
        // index _personnelGroups elsewhere in this file.
        for (int i = 0; i < 3; i++)
        {
            PersonnelManager.EmployeeTypeT employeeType = (PersonnelManager.EmployeeTypeT)i;
            // A copy of the group is iterated because ResignEmployee and RetireEmployee remove
            // employees from their group during this loop. Enumerating the group itself while it
            // changes would throw.
            List<Employee> employees = new List<Employee>(GetAllActiveEmployeesFromGroup(employeeType));
            foreach (Employee employee in employees)
            {
                // The season records are updated before this season's age, training and morale
                // changes are applied.
                employee.UpdateSeasonStatusRecords(gameWorld);

                //update age
                employee.Age += 0.25f; // every season is a quarter of a year in the game

                // update status (training, etc..)
                if (employee.IsInBasicTraining() || employee.IsInAdvancedOrPermanentAdvancedTraining())
                {
                    // Graduation inside this call can make the employee available. The morale step
                    // below then sees the new state in the same pass, so a graduate already loses
                    // 1 morale this season and can resign or retire at once.
                    UpdateEmployeeInTraining((PersonnelManager.EmployeeTypeT)i, employee, personnelManager, spmRandom);
                }

                // update morale, unavailable seasons, retirement
                if (employee.IsAvailable())
                {
                    // An available employee loses 1 morale per season. For example, morale 21 with
                    // a minimum threshold of 20 drops to 20 and the employee resigns. Resignation
                    // is tested before retirement, so an employee who qualifies for both is
                    // recorded as resigned.
                    employee.Morale -= 1;
                    if (employee.Morale <= personnelManager.DisgruntledMoraleMinThreshold)
                    {
                        ResignEmployee(employee, employeeType, currYear, currPeriod);
                    }
                    else if (employee.Age >= personnelManager.RetirementAge(employeeType))
                    {
                        RetireEmployee(employee, employeeType, currYear, currPeriod);
                    }
                }
                else if (employee.IsUnavailable())
                {
                    // Pre-decrement means a count of 2 becomes 1 this season and 0 the next. The
                    // employee is therefore available after the second season. Morale does not
                    // change while unavailable.
                    if (--employee.UnavailableSeasonsRemaining <= 0)
                    {
                        employee.SetAsAvailable();
                    }
                }
                else // in training, assigned to mission, or on rest season
                {
                    // morale boost
                    employee.Morale += 2;
                    // Employees in training, on a mission or resting gain 2 morale, capped at 100.
                    // For example, 99 becomes 101 and is then clamped to 100.
                    if (employee.Morale > 100)
                    {
                        employee.Morale = 100;
                    }
                }

                // This runs for every employee in the copy, including those just resigned or
                // retired, whose object still exists after removal from the group.
                employee.UpdateMinAndMaxRecords();
            }
        }
    }

    /// <summary>
    /// Each assigned SET employee's skill in SETSkillInUse drifts by a random amount from
    /// SETSkillImprovementRange. One draw is taken per assigned employee, in list order, which
    /// advances the shared SPMRandom sequence.
    /// </summary>
    private void UpdatePersonnelSETSpecific(PersonnelManager personnelManager, SPMRandom spmRandom)
    {
        // Improve skill, if there has been a rate
        List<Employee> employees = new List<Employee>(GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.SET));
        foreach (Employee employee in employees)
        {
            // only for the ones assigned to a mission
            if (employee.IsAssigned())
            {
                SETEmployee setEmployee = employee as SETEmployee;
                // do a random shift
                float skillValueForSpecialty = setEmployee.GetSkillCompetency((int)setEmployee.SETSkillInUse);
                float shift = spmRandom.RandomNext(personnelManager.SETSkillImprovementRange.Value1, personnelManager.SETSkillImprovementRange.Value2);
                skillValueForSpecialty += shift;
                // Only the upper bound is clamped. A negative draw lowers the skill with no floor
                // applied.
                if (skillValueForSpecialty > personnelManager.MaxSkillCompetencyValue)
                {
                    skillValueForSpecialty = personnelManager.MaxSkillCompetencyValue;
                }
                setEmployee.SetSkillCompetency((int)setEmployee.SETSkillInUse, skillValueForSpecialty);
            }
        }
    }

    /// <summary>
    /// Runs after the common pass, so astronauts released here do not get the morale boost or loss
    /// for that season as available staff. The cast assumes every astronaut group member is an
    /// AstronautEmployee.
    /// </summary>
    private void UpdatePersonnelAstronautsSpecific(PersonnelManager personnelManager)
    {
        List<Employee> employees = new List<Employee>(GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.ASTRONAUTS));
        foreach (Employee employee in employees)
        {
            // only for the ones on rest season
            AstronautEmployee astronautEmployee = employee as AstronautEmployee;
            if (astronautEmployee.State == AstronautEmployee.AstronautEmployeeStateT.IN_REST_SEASON)
            {
                // The global IDs are logged in the last period record for
                // GetAstronautsComingOutFromRestSeasonGlobalIDs. The state is then set to
                // AVAILABLE directly, without clearing the mission or slot fields.
                GetLastPeriodRecord().AstronautsComingOutFromRestSeasonGlobalIDs.Add(astronautEmployee.GlobalID);
                // they will all return to available state as part of the next season
                astronautEmployee.State = AstronautEmployee.AstronautEmployeeStateT.AVAILABLE;
            }
        }
    }

    /// <summary>
    /// Called only for employees in basic or advanced training. Graduation happens only when the
    /// pre-decremented count lands exactly on zero. For example, 1 remaining graduates this season.
    /// </summary>
    private void UpdateEmployeeInTraining(PersonnelManager.EmployeeTypeT employeeType, Employee employee, PersonnelManager personnelManager, SPMRandom spmRandom)
    {
        int specialtyIndexInAdvancedTraining;
        float specialtyImprovement;

        if (--employee.SeasonsInTrainingRemaining == 0)
        {
            // when graduating training
            {
                // These defaults are what a basic training graduate's record carries, since only
                // the advanced path fills the out values.
                specialtyIndexInAdvancedTraining = 0;
                specialtyImprovement = 0;

                // Captured before the skill update, because that update either makes the employee
                // available or re-enrols them, which changes the training state.
                bool isAdvancedOrPermanentAdvancedTraining = employee.IsInAdvancedOrPermanentAdvancedTraining();

                if (isAdvancedOrPermanentAdvancedTraining)
                {
                    // improve the skill competency value of the one selected for improvement as part of the training program
                    UpdateEmployeeSkillsAfterAdvancedTrainingAndSetItsNextState(employee, out specialtyIndexInAdvancedTraining, out specialtyImprovement, 
                                                                                personnelManager, spmRandom, false, false);
                }
                else
                {
                    // Basic training graduates go straight to available, with no skill change.
                    employee.SetAsAvailable();
                }

                PeriodRecord.GraduationTypeT periodRecordUpdateType = PeriodRecord.GraduationTypeT.INVALID;
                if (isAdvancedOrPermanentAdvancedTraining)
                {
                    // Checked after the update. An employee still in permanent advanced training
                    // was re-enrolled because the target skill was not yet reached. One who
                    // reached the target was made available, so it counts as plain advanced
                    // training.
                    if (employee.IsInPermanentAdvancedTraining())
                    {
                        periodRecordUpdateType = PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN;
                    }
                    else
                    {
                        periodRecordUpdateType = PeriodRecord.GraduationTypeT.ADVANCED_TRAINING;
                    }
                }
                else
                {
                    periodRecordUpdateType = PeriodRecord.GraduationTypeT.BASIC_TRAINING;
                }

                {
                    // The record stores both IDs, the group and the improvement, so the summary
                    // screens can report the graduate and the skill gain without reading the live
                    // employee.
                    PeriodRecord.GraduatedEmployee gradutedEmployeeHelperObject = new PeriodRecord.GraduatedEmployee()
                                    {
                                        GlobalID = employee.GlobalID,
                                        ID = employee.ID,
                                        EmployeeType = employeeType,
                                        GraduationType = periodRecordUpdateType,
                                        SpecialtyIndexInAdvancedTraining = specialtyIndexInAdvancedTraining,
                                        SpecialtyImprovement = specialtyImprovement
                                    };

                    //add the employee to the appropriate list in the period record
                    GetLastPeriodRecord().GraduatedEmployees.Add(gradutedEmployeeHelperObject);
                }
            }
        }
    }

    public void ComputeProjectedSkillImprovementAfterAdvancedTranining(Employee employee, int specialtyIndexInAdvancedTranining,
                                                                       out float specialtyImprovement, PersonnelManager personnelManager)
    {
        // Passes isProjection true with no random source. The midpoint of the range is used and
        // the employee is left unchanged, which gives the expected gain before training starts.
        UpdateEmployeeSkillsAfterAdvancedTrainingInner(employee, specialtyIndexInAdvancedTranining, out specialtyImprovement,
                                                       personnelManager, null, true, false);
    }

    public void UpdateEmployeeSkillsAfterAdvancedTrainingAndSetItsNextState(Employee employee, out int specialtyIndexInAdvancedTranining,
                                                                 out float specialtyImprovement, PersonnelManager personnelManager, SPMRandom spmRandom,
                                                                 bool isProjection, bool isBeingRemovedFromTraining)
    {
        // The specialty comes from the employee's current training. It is reported back so the
        // graduation record can name it.
        specialtyIndexInAdvancedTranining = employee.SpecialtyIndexInAdvancedTraining;
        UpdateEmployeeSkillsAfterAdvancedTrainingInner(employee, specialtyIndexInAdvancedTranining, out specialtyImprovement,
                                                 personnelManager, spmRandom, isProjection, isBeingRemovedFromTraining);
    }

    private void UpdateEmployeeSkillsAfterAdvancedTrainingInner(Employee employee, int specialtyIndexInAdvancedTranining, out float specialtyImprovement,
                                              PersonnelManager personnelManager, SPMRandom spmRandom, bool isProjection, bool isBeingRemovedFromTraining)
    {
        // The gain is proportional to the gap between the current skill and the maximum, so the
        // same training improves a weak skill more than a strong one.
        float skillValueForSpecialty = employee.GetSkillCompetency(specialtyIndexInAdvancedTranining);

        // do a random shift
        float minAtRandom = personnelManager.AdvancedTrainingImprovementRange.Value1;
        float maxAtRandom = personnelManager.AdvancedTrainingImprovementRange.Value2;

        float improvementRandomFactor;

        // For example, an improvement range of 0.2 to 0.6 projects a factor of 0.4.
        if (isProjection)
        {
            // for projection, do the "deterministic" improvement which is at the middle of the range
            improvementRandomFactor = (minAtRandom + maxAtRandom) / 2.0f;
        }
        else if (isBeingRemovedFromTraining)
        {            
            // A full random factor is drawn first and then scaled by the fraction of training
            // completed. For example, 4 training seasons with 1 remaining gives 0.75 of the drawn
            // factor.
            improvementRandomFactor = spmRandom.RandomNext(minAtRandom, maxAtRandom);

            // need to compute how much of the training the employee went through so far
            float numSeasonsPercentCompleteness = ((float)employee.NumSeasonsForAdvancedTraining() - employee.SeasonsInTrainingRemaining) / (float)employee.NumSeasonsForAdvancedTraining();

            // since the employee only went through part of the training, reduce the improvement accordingly
            improvementRandomFactor *= numSeasonsPercentCompleteness;
        }
        else
        {
            // use spm rand for the actual calculation (for save/load purposes)
            improvementRandomFactor = spmRandom.RandomNext(minAtRandom, maxAtRandom);
        }

        // Worked example: max 100, skill 60, factor 0.5 and learning potential 80 give (100 - 60)
        // * 0.5 * (80 / 100) = 16, for a new skill of 76.
        specialtyImprovement = (personnelManager.MaxSkillCompetencyValue - skillValueForSpecialty) * improvementRandomFactor * (employee.LearningPotential / personnelManager.MaxSkillCompetencyValue);
        // The cap keeps the skill from passing MaxSkillCompetencyValue. The reported improvement
        // shrinks to exactly the remaining gap.
        if (skillValueForSpecialty + specialtyImprovement > personnelManager.MaxSkillCompetencyValue)
        {
            specialtyImprovement = personnelManager.MaxSkillCompetencyValue - skillValueForSpecialty;
        }
        skillValueForSpecialty += specialtyImprovement;

        // Projections stop here. Only a real graduation or removal writes the skill and moves the
        // employee to the next state.
        if (!isProjection)
        {
            employee.SetSkillCompetency(specialtyIndexInAdvancedTranining, skillValueForSpecialty);
            // Permanent advanced training repeats until the target skill is reached, and each
            // repeat charges the fee again. Removal from training always ends in available,
            // whatever the target.
            if (employee.IsInPermanentAdvancedTraining() && skillValueForSpecialty < employee.TargetSkillLevelForPermanentAdvancedTraining && !isBeingRemovedFromTraining)
            {
                SendEmployeeToPermanentAdvancedTraining(employee, employee.SpecialtyIndexInAdvancedTraining, employee.TargetSkillLevelForPermanentAdvancedTraining, personnelManager);
            }
            else
            {
                employee.SetAsAvailable();
            }
        }
    }

    public List<PeriodRecord.HiredEmployee> GetHiredEmployeesLastSeason(PersonnelManager.EmployeeTypeT employeeType)
    {
        // Filters the hires logged in the most recent period record by group.
        PeriodRecord periodRecord = GetLastPeriodRecord();
        return periodRecord.HiredEmployees.FindAll(delegate(PeriodRecord.HiredEmployee o) { return o.EmployeeType == employeeType; });
    }

    // method used for the history summary screen to get hired employees, filtered based on availabilty of the employees
    public List<PeriodRecord.HiredEmployee> GetHiredEmployeesLastSeason(PersonnelManager.EmployeeTypeT employeeType, bool isAvailable)
    {
        // Same filter as the overload above, but also matches the Available flag stored on each
        // hire record.
        PeriodRecord periodRecord = GetLastPeriodRecord();
        return periodRecord.HiredEmployees.FindAll(delegate(PeriodRecord.HiredEmployee o) { return o.EmployeeType == employeeType && o.Available == isAvailable; });
    }

    // gets a list of employees that finished the specified training last season
    public List<PeriodRecord.GraduatedEmployee> GetGraduatedEmployeesLastSeason(PersonnelManager.EmployeeTypeT employeeType, PeriodRecord.GraduationTypeT gradutedEmployeeGraduationType)
    {
        // Both the group and the graduation kind must match. A permanent advanced trainee sent
        // back again is stored as ADVANCED_TRAINING_AND_BACK_AGAIN, not as ADVANCED_TRAINING.
        PeriodRecord periodRecord = GetLastPeriodRecord();
        // find all the employees that finished the specified training
        return periodRecord.GraduatedEmployees.FindAll(delegate(PeriodRecord.GraduatedEmployee o) { return o.EmployeeType == employeeType && o.GraduationType == gradutedEmployeeGraduationType; });
    }

    public void GetPersonnelGroupSalariesRecords(List<int> personnelGroupSalariesRecords, PersonnelManager.EmployeeTypeT employeeType)
    {
        // get personnel group salaries
        List<float> personnelGroupSalariesRecordsRAW = new List<float>();
        // Fills a float list first, then truncates each value toward zero into the caller's list.
        // For example, 1234.9 becomes 1234.
        GetPersonnelGroupSalariesRecords(personnelGroupSalariesRecordsRAW, employeeType);
        personnelGroupSalariesRecordsRAW.ForEach(delegate(float o) { personnelGroupSalariesRecords.Add((int) o); });
    }

    /// <summary>
    /// Appends one end-of-period salary total per period record, in record order, to the caller's
    /// list.
    /// </summary>
    public void GetPersonnelGroupSalariesRecords(List<float> personnelGroupSalariesRecords, PersonnelManager.EmployeeTypeT employeeType)
    {
        // get personnel group salaries
        foreach (PeriodRecord periodRecord in _periodRecords)
        {
            // The group's enum value indexes PersonnelGroupsSalariesEnd, matching the indexing of
            // _personnelGroups.
            personnelGroupSalariesRecords.Add(periodRecord.PersonnelGroupsSalariesEnd[(int)employeeType]);
        }
        // remove the "current season" as represented by the very last personnel record record
        personnelGroupSalariesRecords.RemoveAt(personnelGroupSalariesRecords.Count - 1);        
    }

    /// <summary>
    /// Returns the period record's own list rather than a copy. Changes by the caller alter the
    /// record.
    /// </summary>
    public List<int> GetAstronautsComingOutFromRestSeasonGlobalIDs()
    {
        return GetLastPeriodRecord().AstronautsComingOutFromRestSeasonGlobalIDs;
    }

    public int GetNumAstronautsInRestSeason()
    {
        // Counts only active astronauts whose IsInRestSeason check passes. The fallen and other
        // departed astronauts are not looked at.
        int numAstronautsInRestSeason = 0;
        List<Employee> employees = GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
        employees.ForEach(delegate(Employee o)
        {
            if ((o as AstronautEmployee).IsInRestSeason())
            {
                numAstronautsInRestSeason++;
            }            
        });
        return numAstronautsInRestSeason;
    }

    public List<int> GetGlobalIDsOfAllActiveAndInactiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT employeeType)
    {
        // IDs are appended in this order: active, dismissed, resigned, retired, then fallen for
        // astronauts only. Employees who failed basic training are not included.
        List<int> returnValue = GetAllActiveEmployeesGlobalIDsFromGroup(employeeType);

        List<DismissedEmployee> dismissedEmployees = _dismissedEmployees.FindAll(delegate(DismissedEmployee o) { return o.EmployeeType.Equals(employeeType); });
        dismissedEmployees.ForEach(delegate(DismissedEmployee o) { returnValue.Add(o.GlobalID); });

        List<ResigningEmployee> resigningEmployees = _resigningEmployees.FindAll(delegate(ResigningEmployee o) { return o.EmployeeType.Equals(employeeType); });
        resigningEmployees.ForEach(delegate(ResigningEmployee o) { returnValue.Add(o.GlobalID); });

        List<RetiringEmployee> retiringEmployees = _retiringEmployees.FindAll(delegate(RetiringEmployee o) { return o.EmployeeType.Equals(employeeType); });
        retiringEmployees.ForEach(delegate(RetiringEmployee o) { returnValue.Add(o.GlobalID); });

        if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        {
            // Only the astronaut group can have fallen members, so this list is not filtered by
            // type.
            _fallenAstronauts.ForEach(delegate(FallenAstronaut o) { returnValue.Add(o.GlobalID); });   //fallen astronauts are still considered inactive
        }

        return returnValue;
    }

    // used in history summary, and that's it for now
    // returns all the active employees + employees that have exited the ranks for the specified employee type
    public List<ActiveOrInactiveEmployee> GetAllActiveAndInactiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT employeeType)
    {
        // Builds the same sequence as the ID list above, but with each employee wrapped together
        // with its status. Failed basic training employees are again left out.
        List<ActiveOrInactiveEmployee> returnValue = new List<ActiveOrInactiveEmployee>();

        { // active
            List<Employee> activeEmployees = GetAllActiveEmployeesFromGroup(employeeType);
            foreach (Employee employee in activeEmployees)
            {
                returnValue.Add(new ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Active, employee));
            }
        }

        { // dismissed
            List<DismissedEmployee> dismissedEmployees = _dismissedEmployees.FindAll(delegate(DismissedEmployee o) { return o.EmployeeType.Equals(employeeType); });
            foreach (DismissedEmployee employee in dismissedEmployees)
            {
                returnValue.Add(new ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Dismissed, employee.Employee));
            }
        }

        { // resigned
            List<ResigningEmployee> resigingEmployees = _resigningEmployees.FindAll(delegate(ResigningEmployee o) { return o.EmployeeType.Equals(employeeType); });
            foreach (ResigningEmployee employee in resigingEmployees)
            {
                returnValue.Add(new ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Resigning, employee.Employee));
            }
        }

        { // retired
            List<RetiringEmployee> retiringEmployees = _retiringEmployees.FindAll(delegate(RetiringEmployee o) { return o.EmployeeType.Equals(employeeType); });
            foreach (RetiringEmployee employee in retiringEmployees)
            {
                returnValue.Add(new ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Retiring, employee.Employee));
            }
        }

        if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        { // fallen
            foreach (FallenAstronaut employee in _fallenAstronauts)
            {
                returnValue.Add(new ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Fallen, employee.Employee));
            }
        }

        return returnValue;
    }

    public Employee GetActiveOrInactiveEmployeeBasedOnGlobalID(PersonnelManager.EmployeeTypeT employeeType, int globalID, out Employee.ActiveOrInactiveStatusT activeOrInactiveStatusType)
    {
        Employee employee;
        // The status stays Invalid and the method returns null when no list holds the global ID.
        activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Invalid;
        
        // active
        employee = GetActiveEmployeeUsingGlobalID(employeeType, globalID);
        if (employee != null)
        {
            activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Active;
        }
        else
        {
            {// dismissed
                List<DismissedEmployee> dismissedEmployees = _dismissedEmployees.FindAll(delegate(DismissedEmployee o) { return o.EmployeeType.Equals(employeeType); });
                DismissedEmployee dismissedEmployee = dismissedEmployees.Find(delegate(DismissedEmployee o) { return o.GlobalID == globalID; });
                if (dismissedEmployee != null)
                {
                    employee = dismissedEmployee.Employee;
                    activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Dismissed;
                }
                else
                {
                    {// resigned
                        List<ResigningEmployee> resigningEmployees = _resigningEmployees.FindAll(delegate(ResigningEmployee o) { return o.EmployeeType.Equals(employeeType); });
                        ResigningEmployee resigningEmployee = resigningEmployees.Find(delegate(ResigningEmployee o) { return o.GlobalID == globalID; });
                        if (resigningEmployee != null)
                        {
                            employee = resigningEmployee.Employee;
                            activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Resigned;
                        }
                        else
                        {
                            {// retired
                                List<RetiringEmployee> retiringEmployees = _retiringEmployees.FindAll(delegate(RetiringEmployee o) { return o.EmployeeType.Equals(employeeType); });
                                RetiringEmployee retiringEmployee = retiringEmployees.Find(delegate(RetiringEmployee o) { return o.GlobalID == globalID; });
                                if (retiringEmployee != null)
                                {
                                    employee = retiringEmployee.Employee;
                                    activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Retired;
                                }
                                else if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
                                {// fallen
                                    // Fallen astronauts are searched only when the requested group
                                    // is astronauts.
                                    FallenAstronaut fallenAstronaut = _fallenAstronauts.Find(delegate(FallenAstronaut o) { return o.GlobalID == globalID; });
                                    if (fallenAstronaut != null)
                                    {
                                        employee = fallenAstronaut.Employee;
                                        activeOrInactiveStatusType = Employee.ActiveOrInactiveStatusT.Fallen;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return employee;
    }

    public void DismissEmployee(Employee employee, PersonnelManager.EmployeeTypeT employeeType, int currYear, int currSeason)
    {
        // A SET employee is detached from its mission component before removal, so the slot does
        // not keep pointing at a departed employee.
        DismissedEmployee dismissedEmployee = new DismissedEmployee(employee.GlobalID, currYear, currSeason, employeeType, employee);
        if (employee is SETEmployee)
        {
            SETEmployee setEmployee = employee as SETEmployee;
            RemoveSETEmployeeIDAssignmentFromMsnCmp(setEmployee.MissionComponentIDAssignedTo, employee.ID);
        }

        // The entry goes into the permanent dismissed list, the employee leaves the active group,
        // and a second object built from the entry goes into the last period record.
        _dismissedEmployees.Add(dismissedEmployee);
        RemoveEmployeeFromItsList(employee, employeeType);

        GetLastPeriodRecord().DismissedEmployees.Add(new DismissedEmployee(dismissedEmployee));
    }

    public List<DismissedEmployee> GetDismissedEmployeesLastSeason()
    {
        return GetLastPeriodRecord().DismissedEmployees;
    }

    public void DismissEmployeeForFailingBasicTraining(Employee employee, PersonnelManager.EmployeeTypeT employeeType, int currYear, int currSeason)
    {
        // Unlike dismissal, no mission component is detached here. The employee goes to the failed
        // list, leaves its group, and a copy of the entry is logged for the season.
        FailedBasicTrainingEmployee failedBasicTrainingEmployee = new FailedBasicTrainingEmployee(employee.GlobalID, currYear, currSeason, employeeType, employee);

        _failedBasicTrainingEmployees.Add(failedBasicTrainingEmployee);
        RemoveEmployeeFromItsList(employee, employeeType);

        GetLastPeriodRecord().FailedBasicTrainingEmployees.Add(new FailedBasicTrainingEmployee(failedBasicTrainingEmployee));
    }

    public void AddFallenAstronaut(Employee employee, int currYear, int currSeason, string lastAssignmentID)
    {
        // lastAssignmentID is kept with the record. Removal always targets the astronaut group.
        FallenAstronaut fallenAstronaut = new FallenAstronaut(employee.GlobalID, currYear, currSeason, employee, lastAssignmentID);
        _fallenAstronauts.Add(fallenAstronaut);
        RemoveEmployeeFromItsList(employee, PersonnelManager.EmployeeTypeT.ASTRONAUTS);

        GetLastPeriodRecord().FallenAstronauts.Add(new FallenAstronaut(fallenAstronaut));
    }

    public FallenAstronaut GetFallenAstronaut(int globalID)
    {
        // Returns null when no fallen astronaut has this global ID.
        return _fallenAstronauts.Find(delegate(FallenAstronaut o) { return o.GlobalID == globalID; });
    }

    public List<FallenAstronaut> GetFallenAstronautsLastSeason()
    {
        // Returns the period record's own list, not a copy.
        return GetLastPeriodRecord().FallenAstronauts;
    }

    public int GetFallenAstronautsCount()
    {
        return _fallenAstronauts.Count;
    }

    public List<int> GetAllFallenAstronautsGlobalIDs()
    {
        List<int> returnValue = new List<int>();
        _fallenAstronauts.ForEach(delegate(FallenAstronaut o) { returnValue.Add(o.GlobalID); });
        return returnValue;
    }

    public void ResignEmployee(Employee employee, PersonnelManager.EmployeeTypeT employeeType, int currYear, int currSeason)
    {
        // Called by the season update when morale reaches the minimum threshold, and also
        // available to callers directly. SET employees are detached from their component first.
        ResigningEmployee resigningEmployee = new ResigningEmployee(employee.GlobalID, currYear, currSeason, employeeType, employee);
        if (employee is SETEmployee)
        {
            SETEmployee setEmployee = employee as SETEmployee;
            RemoveSETEmployeeIDAssignmentFromMsnCmp(setEmployee.MissionComponentIDAssignedTo, employee.ID);
        }

        _resigningEmployees.Add(resigningEmployee);
        RemoveEmployeeFromItsList(employee, employeeType);

        GetLastPeriodRecord().ResigningEmployees.Add(new ResigningEmployee(resigningEmployee));
    }

    public List<ResigningEmployee> GetAllResigningEmployeesLastSeason()
    {
        // A copy of the list is returned, so callers can change it without touching the period
        // record.
        return new List<ResigningEmployee>(GetLastPeriodRecord().ResigningEmployees);
    }

    /// <summary>
    /// Reached only from the season update, for available employees at retirement age. No mission
    /// component is detached here.
    /// </summary>
    private void RetireEmployee(Employee employee, PersonnelManager.EmployeeTypeT employeeType, int currYear, int currSeason)
    {
        RetiringEmployee retiringEmployee = new RetiringEmployee(employee.GlobalID, currYear, currSeason, employeeType, employee);

        _retiringEmployees.Add(retiringEmployee);
        RemoveEmployeeFromItsList(employee, employeeType);

        GetLastPeriodRecord().RetiringEmployees.Add(new RetiringEmployee(retiringEmployee));
    }

    public List<RetiringEmployee> GetAllRetiringEmployeesLastSeason()
    {
        return new List<RetiringEmployee>(GetLastPeriodRecord().RetiringEmployees);
    }

    public float GetAllPersonnelGroupsCombinedSalary()
    {
        // Sums the three groups' current salary totals. Departed employees are no longer in any
        // group, so they add nothing.
        float returnValue = 0;
        returnValue += GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
        returnValue += GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
        returnValue += GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.SET);
        return returnValue;
    }

    public float GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT employeeType)
    {
        float combinedSalary = 0;
        // Reads the group's Employees list directly by enum index. An empty group gives 0.
        _personnelGroups[(int)employeeType].Employees.ForEach(delegate(Employee o) { combinedSalary += o.Salary; });
        return combinedSalary;
    }

    public List<int> GetPersonnelGroupMorales(PersonnelManager.EmployeeTypeT employeeType)
    {
        List<int> returnValue = new List<int>();
        // One morale value per employee, in group order.
        _personnelGroups[(int)employeeType].Employees.ForEach(delegate(Employee o) { returnValue.Add(o.Morale); });
        return returnValue;
    }

    public void ApplySalariesAdjustmentToPersonnelGroup(PersonnelManager.EmployeeTypeT employeeType, int salariesAdjustmentPercentage, int moraleAdjustment)
    {
        // Salaries are adjusted by percentage first, then morale by the given amount, across the
        // whole group.
        _personnelGroups[(int)employeeType].UpdateSalariesAcrossAllGroup(salariesAdjustmentPercentage);
        _personnelGroups[(int)employeeType].UpdateMoraleAcrossAllGroup(moraleAdjustment);
    }

    public void ApplyMoraleAdjustmentToPersonnelGroup(PersonnelManager.EmployeeTypeT employeeType, int moraleAdjustmentPercentage)
    {
        // Changes only morale, with no salary change.
        _personnelGroups[(int)employeeType].UpdateMoraleAcrossAllGroup(moraleAdjustmentPercentage);
    }

    public List<DisgruntledEmployee> GetAllDisgruntledEmployees(PersonnelManager personnelManager)
    {
        List<DisgruntledEmployee> returnValue = new List<DisgruntledEmployee>();
        // Groups are collected in order: astronauts, mission control, then SET.
        returnValue.AddRange(GetDisgruntledEmployeesFromPersonnelGroup(PersonnelManager.EmployeeTypeT.ASTRONAUTS, personnelManager));
        returnValue.AddRange(GetDisgruntledEmployeesFromPersonnelGroup(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, personnelManager));
        returnValue.AddRange(GetDisgruntledEmployeesFromPersonnelGroup(PersonnelManager.EmployeeTypeT.SET, personnelManager));
        return returnValue;
    }

    private List<DisgruntledEmployee> GetDisgruntledEmployeesFromPersonnelGroup(PersonnelManager.EmployeeTypeT employeeType, PersonnelManager personnelManager)
    {
        List<DisgruntledEmployee> returnValue = new List<DisgruntledEmployee>();
        _personnelGroups[(int)employeeType].Employees.ForEach(delegate(Employee o) {
                                                                                    // Only available employees count, because only they
                                                                                    // lose morale each season. The range excludes the
                                                                                    // minimum and includes the maximum. With a minimum
                                                                                    // of 20 and a maximum of 40, morale 21 to 40
                                                                                    // qualifies, while 20 or below means the season
                                                                                    // update resigns the employee.
                                                                                    if (o.IsAvailable() && 
                                                                                        o.Morale <= personnelManager.DisgruntledMoraleMaxThreshold &&
                                                                                        o.Morale > personnelManager.DisgruntledMoraleMinThreshold)
                                                                                    {
                                                                                        returnValue.Add(new DisgruntledEmployee(o.GlobalID, employeeType, o.Morale));
                                                                                    }
                                                                                    });
        return returnValue;
    }
}
