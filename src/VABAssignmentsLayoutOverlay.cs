/*
 * Rebuilds the personnel slot objects for one mission's mission control or flight crew layout and
 * keeps the scheduled mission's assignment arrays in step with them. SetValues copies the
 * selection from the parent VABAssignmentsOverlay and resolves the layout ID. Initialize then
 * calls RefreshScreen, which rebuilds every slot from the mission's AssignedFlightCrew or
 * AssignedFlightControllers entries. AssignEmployeeToSlot and RemoveEmployeeFromSlot first update
 * the player and those entries and then rebuild, so each change replaces all slot objects. After a
 * rebuild the parent's confirm button is enabled only when every in-use slot holds an assignment.
 */
using System.Collections.Generic;
using UnityEngine;

public class VABAssignmentsLayoutOverlay : UIScreenOrOverlay, AssignmentSlotsOverlay
{
    /// <summary>
    /// Slot objects in layout order. Index i serves as the layout position for slot names and for
    /// in-use checks. The rebuild replaces each element in place, so code holding this array sees
    /// the new objects.
    /// </summary>
    public GameObject[] PersonnelSlots;
    /// <summary>
    /// Extra slots that are only ever shown as not required. Each index needs a matching label in
    /// PersonnelSlotsNotRequiresAtAllNames.
    /// </summary>
    public GameObject[] PersonnelSlotsNotRequiredAtAll;
    public string[] PersonnelSlotsNotRequiresAtAllNames;
    /// <summary>
    /// Indices into PersonnelSlots that VABAssignmentsOverlay.AssignFlightControllersBestFit fills
    /// before the other slots.
    /// </summary>
    public int[] FlightDirectorsSlotsIndices;
    public GameObject PersonnelSlotsContainer;
    /// <summary>
    /// Stays null until SetValues runs. UpdateAssignmentsOverlay does nothing while it is null,
    /// which is the case when only
    /// SetSlotsInfoWhenDisplayedInsideMissionConfigurationInformationOverlay has been used.
    /// </summary>
    private VABAssignmentsOverlay _vabAssignmentsOverlayScriptRef;
    private int _msnID;
    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;
    private int _season;
    private VABAssignmentsOverlay.AssignmentsOverlayT _assignmentsOverlayType;
    /// <summary>
    /// Resolved from the overlay type. It is left unchanged when the type is neither mission
    /// control nor flight crew, as with Invalid.
    /// </summary>
    private string _layoutID;

    /// <summary>
    /// Performs no checks, so Initialize always goes on to RefreshScreen.
    /// </summary>
    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }

    public override void Initialize()
    {
        base.Initialize();

        if (!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        // If SetValues has not been called yet, this rebuild is skipped because the parent
        // reference is still null.
        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();

        UpdateAssignmentsOverlay();
    }

    /// <summary>
    /// Call this before Initialize, or the first rebuild will not happen. The layout ID comes from
    /// the configuration's mission control or flight crew layout, according to the copied overlay
    /// type.
    /// </summary>
    public void SetValues(VABAssignmentsOverlay vabAssignmentsOverlayScriptRef, MissionsConfigurationsManager missionsConfigurationsManager)
    {
        _vabAssignmentsOverlayScriptRef = vabAssignmentsOverlayScriptRef;

        _msnID = _vabAssignmentsOverlayScriptRef.SelectedSchedMsnID;
        _pgmCtgID = vabAssignmentsOverlayScriptRef.SelectedPgmCtgID;
        _pgmID = vabAssignmentsOverlayScriptRef.SelectedPgmID;
        _msnCnfgID = vabAssignmentsOverlayScriptRef.SelectedMsnCnfgID;
        _season = vabAssignmentsOverlayScriptRef.SelectedSeason;
        _assignmentsOverlayType = vabAssignmentsOverlayScriptRef.AssignmentsOverlayType;

        if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
        {
            _layoutID = missionsConfigurationsManager.GetMissionConfigurationMissionControlLayoutID(_pgmCtgID, _pgmID, _msnCnfgID);
        }
        else if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
        {
            _layoutID = missionsConfigurationsManager.GetMissionConfigurationFlightCrewLayoutID(_pgmCtgID, _pgmID, _msnCnfgID);
        }
    }

    /// <summary>
    /// Read-only variant that runs without a parent overlay. It resolves the layout, labels each
    /// slot with its layout name, leaves each slot disabled for clicks, and marks the extra slots
    /// as not required. Because the parent reference stays unset, later refreshes leave these slots
    /// as they are.
    /// </summary>
    public void SetSlotsInfoWhenDisplayedInsideMissionConfigurationInformationOverlay(
    string pgmCtgID, string pgmID, int msnCnfgID, VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType,
    MissionsConfigurationsManager missionsConfigurationsManager, MissionAssignmentsManager missionsAssignmentsManager
    )
    {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _assignmentsOverlayType = assignmentsOverlayType;

        if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
        {
            _layoutID = missionsConfigurationsManager.GetMissionConfigurationMissionControlLayoutID(_pgmCtgID, _pgmID, _msnCnfgID);
        }
        else if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
        {
            _layoutID = missionsConfigurationsManager.GetMissionConfigurationFlightCrewLayoutID(_pgmCtgID, _pgmID, _msnCnfgID);
        }

        for (int i = 0; i < PersonnelSlots.Length; ++i)
        {
            VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = PersonnelSlots[i].GetComponent<VABPersonnelEmployeeSlot>();
            vabPersonnelEmployeeSlotScriptRef.Initialize();
            // The name is looked up by array index, not by the slot's own SlotID.
            string slotName = missionsAssignmentsManager.GetSlotName(_layoutID, i);

            vabPersonnelEmployeeSlotScriptRef.SetInfoWhenDisplayingInsideMissionConfigurationInformationOverlay(slotName);
        }

        for (int i = 0; i < PersonnelSlotsNotRequiredAtAll.Length; ++i)
        {
            VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = PersonnelSlotsNotRequiredAtAll[i].GetComponent<VABPersonnelEmployeeSlot>();
            vabPersonnelEmployeeSlotScriptRef.Initialize();

            vabPersonnelEmployeeSlotScriptRef.SetAsNotUsedAtAll(PersonnelSlotsNotRequiresAtAllNames[i]);
        }
    }

    /// <summary>
    /// Each slot is destroyed and re-created from the empty or filled prefab, keeping the old
    /// slot's name, skill index, employee type, scale and position. Any VABPersonnelEmployeeSlot
    /// reference taken before this call points to a destroyed object afterwards.
    /// </summary>
    private void UpdateAssignmentsOverlay()
    {
        if (_vabAssignmentsOverlayScriptRef == null)
        {
            return;
        }

        Player player = GamePlayerScriptRef.Player;
        ScheduledMissionBase scheduledMission = player.GetScheduledOrInProgressMission(_msnID);

        HashSet<int> flightControllersSlotsIDsInUse;
        HashSet<int> astronautsSlotsIDsInUse;

        // The in-use sets are keyed by slot array index. Only the mission control set is consulted
        // below.
        GameWorldScriptRef.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(_pgmCtgID, _pgmID, _msnCnfgID, _season, GameWorldScriptRef, player, out flightControllersSlotsIDsInUse, out astronautsSlotsIDsInUse);

        bool isMissionControlAssignment = VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType);

        //Recreate the slots
        for (int i = 0; i < PersonnelSlots.Length; ++i)
        {
            VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = PersonnelSlots[i].GetComponent<VABPersonnelEmployeeSlot>();

            // These values are read before DestroyImmediate, because the old object and its
            // component are gone once that call returns.
            string slotName = PersonnelSlots[i].name;
            int slotSkillIndex = vabPersonnelEmployeeSlotScriptRef.SkillIndex;
            PersonnelManager.EmployeeTypeT slotEmployeeType = vabPersonnelEmployeeSlotScriptRef.EmployeeType;
            int slotID = vabPersonnelEmployeeSlotScriptRef.SlotID;

            Vector3 prevScale = new Vector3(PersonnelSlots[i].transform.localScale.x, PersonnelSlots[i].transform.localScale.y, PersonnelSlots[i].transform.localScale.z);
            Vector3 prevPosition = new Vector3(PersonnelSlots[i].transform.localPosition.x, PersonnelSlots[i].transform.localPosition.y, PersonnelSlots[i].transform.localPosition.z);

            //Destroy in hierarchy, not deferred
            GameObject.DestroyImmediate(PersonnelSlots[i]);

            // Stays null for an Invalid overlay type, which makes every slot render as empty.
            MissionPersonnelAssignmentSlot employeeAssignedToSlot = null;

            if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
            {
                employeeAssignedToSlot = scheduledMission.AssignedFlightCrew[slotID];
            }
            else if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
            {
                employeeAssignedToSlot = scheduledMission.AssignedFlightControllers[slotID];
            }

            bool isSlotEmpty = false;

            Employee attachedEmployee = null;

            if (employeeAssignedToSlot == null)
            {
                isSlotEmpty = true;
            }
            else
            {
                // A stored assignment whose employee is no longer active is shown as empty, but
                // its entry in the mission array is left in place.
                attachedEmployee = GamePlayerScriptRef.Player.GetActiveEmployee(slotEmployeeType, employeeAssignedToSlot.EmployeeID);

                if (attachedEmployee == null)
                {
                    isSlotEmpty = true;
                }
            }

            // The new object starts with no parent. The fields restored below make it take the old
            // slot's place, and SetValues depends on the EmployeeType copied here to pick the
            // skill icon.
            GameObject newSlot = Instantiate(isSlotEmpty ? _vabAssignmentsOverlayScriptRef.VABPersonnelEmployeeSlotEmptyPrefab : _vabAssignmentsOverlayScriptRef.VABPersonnelEmployeeSlotNonEmptyPrefab) as GameObject;
            VABPersonnelEmployeeSlot newVABPersonnelEmployeeSlotScriptRef = newSlot.GetComponent<VABPersonnelEmployeeSlot>();
            newVABPersonnelEmployeeSlotScriptRef.Initialize();

            // Writing back into the array keeps PersonnelSlots pointing at live objects for the
            // next refresh and for the loops in VABAssignmentsOverlay.
            PersonnelSlots[i] = newSlot;

            //Re-initialize the currently update slot
            newSlot.name = slotName;
            newVABPersonnelEmployeeSlotScriptRef.SkillIndex = slotSkillIndex;
            newVABPersonnelEmployeeSlotScriptRef.EmployeeType = slotEmployeeType;
            newSlot.transform.parent = PersonnelSlotsContainer.transform;
            newSlot.transform.localScale = new Vector3(prevScale.x, prevScale.y, prevScale.z);
            // Z is forced to 0, while x and y come from the old slot.
            newSlot.transform.localPosition = new Vector3(prevPosition.x, prevPosition.y, 0.0f);

            string slotNameDisplayed = GameWorldScriptRef.MissionAssignmentsManagerRef.GetSlotName(_layoutID, i);

            if (isSlotEmpty)
            {
                bool slotMustBeDisabled = false;

                // An empty mission control slot that is not in use gets a disabled
                // "Not required" entry; empty flight crew slots are never disabled.
                if (isMissionControlAssignment)
                {
                    //Check to see whether the empty slot must be disabled (because it's a mission controller position)
                    if  (!flightControllersSlotsIDsInUse.Contains(i))
                    {
                        slotMustBeDisabled = true;
                    }
                }

                // Empty slots pass employee ID -1, global ID -1 and competency -1. As a result no
                // portrait is loaded, the competency label stays blank, and EmployeeID reads -1 in
                // later checks.
                newVABPersonnelEmployeeSlotScriptRef.SetValues(slotID, slotNameDisplayed, true, -1, -1, (!slotMustBeDisabled ? "?" : "Not required"), slotSkillIndex, -1.0f, this, slotMustBeDisabled, null, PersonnelManager.EmployeeTypeT.INVALID);
            }
            else
            {
                newVABPersonnelEmployeeSlotScriptRef.SetValues(slotID, slotNameDisplayed, false, attachedEmployee.ID, attachedEmployee.GlobalID, attachedEmployee.Name, slotSkillIndex, attachedEmployee.GetSkillCompetency(slotSkillIndex), this, false, attachedEmployee, slotEmployeeType);
            }
        }

        for (int i = 0; i < PersonnelSlotsNotRequiredAtAll.Length; ++i)
        {
            VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = PersonnelSlotsNotRequiredAtAll[i].GetComponent<VABPersonnelEmployeeSlot>();
            vabPersonnelEmployeeSlotScriptRef.Initialize();

            vabPersonnelEmployeeSlotScriptRef.SetAsNotUsedAtAll(PersonnelSlotsNotRequiresAtAllNames[i]);
        }

        _vabAssignmentsOverlayScriptRef.ConfirmAssignmentButton.isEnabled = CheckAllPositionsHaveBeenFilled();
    }

    /// <summary>
    /// slotID doubles as the index into PersonnelSlots. Any employee already in the slot is
    /// released first, then the new one is recorded, then the whole layout is rebuilt. IDs of 0 or
    /// below are logged as errors and change nothing.
    /// </summary>
    public void AssignEmployeeToSlot(int slotID, int employeeID)
    {
        if (employeeID <= 0)
        {
            Debug.LogError("Invalid state. Employee ID is: " + employeeID);
            return;
        }

        VABPersonnelEmployeeSlot assignToVABPersonnelEmployeeSlotScriptRef = PersonnelSlots[slotID].GetComponent<VABPersonnelEmployeeSlot>();
        PersonnelManager.EmployeeTypeT slotEmployeeType = assignToVABPersonnelEmployeeSlotScriptRef.EmployeeType;

        //Set the employee who was attached in the previous slot as available
        int prevEmployeeID = assignToVABPersonnelEmployeeSlotScriptRef.EmployeeID;

        if (prevEmployeeID != -1)
        {
            this.SetEmployeeAvailable(slotEmployeeType, prevEmployeeID, slotID);
        }

        //Set the new employee as being used
        SetEmployeeAssignedToMission(slotEmployeeType, employeeID, assignToVABPersonnelEmployeeSlotScriptRef.SkillIndex, slotID, _assignmentsOverlayType);

        //Update
        UpdateAssignmentsOverlay();
    }

    /// <summary>
    /// Releases the employee, clears the mission's entry for this slot and rebuilds. Callers pass
    /// the slot's own EmployeeID, so an empty slot's -1 is rejected.
    /// </summary>
    public void RemoveEmployeeFromSlot(int slotID, int employeeID)
    {
        if (employeeID <= 0)
        {
            Debug.LogError("Invalid state. Employee ID is: " + employeeID);
            return;
        }

        VABPersonnelEmployeeSlot removeFromVABPersonnelEmployeeSlotScriptRef = PersonnelSlots[slotID].GetComponent<VABPersonnelEmployeeSlot>();
        PersonnelManager.EmployeeTypeT slotEmployeeType = removeFromVABPersonnelEmployeeSlotScriptRef.EmployeeType;

        this.SetEmployeeAvailable(slotEmployeeType, employeeID, slotID);
        UpdateAssignmentsOverlay();
    }

    /// <summary>
    /// Registers the assignment with the player, then stores a new record at slotID in the
    /// mission's flight crew or flight controllers array. The array is chosen by this layout's
    /// stored overlay type.
    /// </summary>
    private void SetEmployeeAssignedToMission(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int skillIndex, int slotID, VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType)
    {
        Debug.Log("Setting " + employeeType.ToString() + " employee " + employeeID + " to a mission.");

        Player player = GamePlayerScriptRef.Player;

        player.SetEmployeeAssignedToMission(employeeType, employeeID, _msnID, slotID, skillIndex, assignmentsOverlayType);

        MissionPersonnelAssignmentSlot missionPersonnelAssignmentSlot = new MissionPersonnelAssignmentSlot(employeeType, employeeID, skillIndex);
        ScheduledMissionBase scheduledMission = player.GetScheduledOrInProgressMission(_msnID);

        if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
        {
            scheduledMission.AssignedFlightCrew[slotID] = missionPersonnelAssignmentSlot;
        }
        else if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
        {
            scheduledMission.AssignedFlightControllers[slotID] = missionPersonnelAssignmentSlot;
        }
    }

    /// <summary>
    /// Frees the employee on the player and sets the mission's entry at slotID to null, so the next
    /// rebuild shows the slot as empty.
    /// </summary>
    private void SetEmployeeAvailable(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int slotID)
    {
        Debug.Log("Setting " + employeeType.ToString() + " employee " + employeeID + " to available.");

        Player player = GamePlayerScriptRef.Player;

        player.SetEmployeeAvailable(employeeType, employeeID);

        ScheduledMissionBase scheduledMission = player.GetScheduledOrInProgressMission(_msnID);

        if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
        {
            scheduledMission.AssignedFlightCrew[slotID] = null;
        }
        else if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
        {
            scheduledMission.AssignedFlightControllers[slotID] = null;
        }
    }

    /// <summary>
    /// Slots outside the current kind's in-use set are skipped, and the method returns false at the
    /// first in-use slot with no stored assignment. Example: with in-use set {0, 2} and slot 1
    /// empty, the result is true. With no slots, the result is true. With an Invalid type, any slot
    /// yields false.
    /// </summary>
    private bool CheckAllPositionsHaveBeenFilled()
    {
        Player player = GamePlayerScriptRef.Player;

        ScheduledMissionBase scheduledMission = player.GetScheduledOrInProgressMission(_msnID);

        // The season comes from the mission itself, not from the value copied in SetValues.
        int season = scheduledMission.CurrSeason;

        HashSet<int> flightControllersSlotsIDsInUse = new HashSet<int>();
        HashSet<int> astronautsSlotsIDsInUse = new HashSet<int>();

        GameWorldScriptRef.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(scheduledMission.PgmCtgID, scheduledMission.PgmID, scheduledMission.MsnCnfgID, season, GameWorldScriptRef.MissionsConfigurationsManagerRef,
            null, GameWorldScriptRef.GoalsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef,
            player, out flightControllersSlotsIDsInUse, out astronautsSlotsIDsInUse);

        for (int i = 0; i < PersonnelSlots.Length; ++i)
        {
            VABPersonnelEmployeeSlot currVABPersonnelEmployeeSlotScriptRef = PersonnelSlots[i].GetComponent<VABPersonnelEmployeeSlot>();

            int slotID = currVABPersonnelEmployeeSlotScriptRef.SlotID;

            MissionPersonnelAssignmentSlot employeeAssignedToSlot = null;

            if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(_assignmentsOverlayType))
            {
                if (!astronautsSlotsIDsInUse.Contains(i))
                {
                    continue;
                }

                employeeAssignedToSlot = scheduledMission.AssignedFlightCrew[slotID];
            }
            else if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(_assignmentsOverlayType))
            {
                if (!flightControllersSlotsIDsInUse.Contains(i))
                {
                    continue;
                }

                employeeAssignedToSlot = scheduledMission.AssignedFlightControllers[slotID];
            }

            // Only a null entry counts as unfilled. Whether the employee is still active is not
            // checked here.
            if (employeeAssignedToSlot == null)
            {
                return false;
            }
        }

        return true;
    }
}
