/*
 * Holds the selected scheduled mission, program, configuration, season and overlay kind for the
 * VAB assignment screen, and drives its layout overlay. SetValues stores the selection, and the
 * layout overlay reads it back through the Selected properties. Initialize sets the base screen
 * titles and offers cancellation only for first-season overlays. The best-fit and clear actions
 * walk the layout's PersonnelSlots through its AssignEmployeeToSlot and RemoveEmployeeFromSlot,
 * and each of those calls rebuilds the slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class VABAssignmentsOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Each value pairs a kind of assignment with a season. Invalid matches none of the static
    /// helpers below.
    /// </summary>
    public enum AssignmentsOverlayT
    {
        Invalid = -1,

        MissionControlForFirstSeason,
        FlightCrewForFirstSeason,
        MissionControlForSubsequentSeason,
        FlightCrewForSubsequentSeason
    };

    public GameObject VABPersonnelEmployeeSlotEmptyPrefab;
    public GameObject VABPersonnelEmployeeSlotNonEmptyPrefab;
    public UIButton ConfirmAssignmentButton;
    public UIButton CancelMissionButton;
    public UIButton BackButton;
    
    private int _msnID;
    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;
    private int _season;
    /// <summary>
    /// Stays Invalid until SetValues runs.
    /// </summary>
    private VABAssignmentsOverlay.AssignmentsOverlayT _assignmentsOverlayType = VABAssignmentsOverlay.AssignmentsOverlayT.Invalid;
    private bool _mustPopSceneWhenBackButtonIsPressed;

    /// <summary>
    /// Assigned from outside through the property. The best-fit and clear methods dereference it,
    /// so it must be set before they run.
    /// </summary>
    private VABAssignmentsLayoutOverlay _vabAssignmentsLayoutOverlay;

    public AssignmentsOverlayT AssignmentsOverlayType
    {
        get
        {
            return _assignmentsOverlayType;
        }
    }

    /// <summary>
    /// Same test as IsFirstSeasonAssignment, applied to this overlay's own type.
    /// </summary>
    public bool IsAssignmentsOverlayForFirstSeason()
    {
        return _assignmentsOverlayType == AssignmentsOverlayT.MissionControlForFirstSeason ||
            _assignmentsOverlayType == AssignmentsOverlayT.FlightCrewForFirstSeason;
    }

    public int SelectedSchedMsnID
    {
        get
        {
            return _msnID;
        }
    }

    public string SelectedPgmCtgID
    {
        get
        {
            return _pgmCtgID;
        }
    }

    public string SelectedPgmID
    {
        get
        {
            return _pgmID;
        }
    }

    public int SelectedMsnCnfgID
    {
        get
        {
            return _msnCnfgID;
        }
    }

    public int SelectedSeason
    {
        get
        {
            return _season;
        }
    }

    public bool MustPopSceneWhenBackButtonIsPressed
    {
        get
        {
            return _mustPopSceneWhenBackButtonIsPressed;
        }
    }

    public VABAssignmentsLayoutOverlay VABAssignmentsLayoutOverlayScriptRef
    {
        get
        {
            return _vabAssignmentsLayoutOverlay;
        }

        set
        {
            _vabAssignmentsLayoutOverlay = value;
        }
    }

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

        SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues
            (GameWorldScriptRef.GetCommonGameWorldOrUIString("VEHICLE_ASSEMBLY_BUILDING"), GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS_SELECTION"), true, true, true);

        CancelMissionButton.isEnabled = IsAssignmentsOverlayForFirstSeason();
    }

    /// <summary>
    /// Must run before the layout overlay's SetValues, which copies these values through the
    /// Selected properties.
    /// </summary>
    public void SetValues(AssignmentsOverlayT assignmentsOverlayType, int msnID, string pgmCtgID, string pgmID, int msnCnfgID, int season, bool mustPopSceneWhenBackButtonIsPressed)
    {
        _assignmentsOverlayType = assignmentsOverlayType;
        _msnID = msnID;
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _season = season;
        _mustPopSceneWhenBackButtonIsPressed = mustPopSceneWhenBackButtonIsPressed;
    }

    /// <summary>
    /// Fills empty in-use slots with the best available employee for each slot's skill: director
    /// slots first, then every in-use slot in index order. Filled slots are skipped, so directors
    /// are matched before the rest draw from the same pool. Example: with a director at index 0 and
    /// in-use set {0, 1, 3}, the visits are 0, 0 (now skipped), 1, 3.
    /// </summary>
    public void AssignFlightControllersBestFit()
    {
        HashSet<int> flightControllersSlotsIDsInUse;
        HashSet<int> astronautsSlotsIDsInUse;

        GameWorldScriptRef.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(_pgmCtgID, _pgmID, _msnCnfgID, _season, GameWorldScriptRef.MissionsConfigurationsManagerRef,
            null, GameWorldScriptRef.GoalsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef,
            GamePlayerScriptRef.Player, out flightControllersSlotsIDsInUse, out astronautsSlotsIDsInUse);

        for (int i = 0; i < VABAssignmentsLayoutOverlayScriptRef.FlightDirectorsSlotsIndices.Length; ++i)
        {
            int flightDirectorIndex = VABAssignmentsLayoutOverlayScriptRef.FlightDirectorsSlotsIndices[i];

            if (!flightControllersSlotsIDsInUse.Contains(flightDirectorIndex))
            {
                continue;
            }

            // Each assignment replaces elements of this same array in place, so the next call sees
            // the rebuilt slots.
            AssignFlightControllerBestFitInner(VABAssignmentsLayoutOverlayScriptRef.PersonnelSlots, flightDirectorIndex);
        }

        for (int i = 0; i < VABAssignmentsLayoutOverlayScriptRef.PersonnelSlots.Length; ++i)
        {
            if (!flightControllersSlotsIDsInUse.Contains(i))
            {
                continue;
            }

            AssignFlightControllerBestFitInner(VABAssignmentsLayoutOverlayScriptRef.PersonnelSlots, i);
        }
    }

    /// <summary>
    /// i is both the PersonnelSlots index and the slot ID passed to AssignEmployeeToSlot. Only
    /// slots with a negative EmployeeID, such as the -1 of an empty slot, are filled. If no
    /// employee is available, the slot stays empty.
    /// </summary>
    private void AssignFlightControllerBestFitInner(GameObject[] personnelSlots, int i)
    {
        VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = personnelSlots[i].GetComponent<VABPersonnelEmployeeSlot>();

        //Assign employee
        if (vabPersonnelEmployeeSlotScriptRef.EmployeeID < 0)
        {
            var bestEmployee = GamePlayerScriptRef.Player.GetBestAvailableEmployeeForSkill(vabPersonnelEmployeeSlotScriptRef.EmployeeType, vabPersonnelEmployeeSlotScriptRef.SkillIndex);

            if (bestEmployee != null)
            {
                Debug.Log("Assigning employee to slot " + vabPersonnelEmployeeSlotScriptRef.SlotID + " which is a " + vabPersonnelEmployeeSlotScriptRef.EmployeeType + " and uses skill index " + vabPersonnelEmployeeSlotScriptRef.SkillIndex + ".");

                VABAssignmentsLayoutOverlayScriptRef.AssignEmployeeToSlot(i, bestEmployee.ID);
            }
        }
    }

    /// <summary>
    /// Each removal rebuilds the slots, but the loop fetches PersonnelSlots[i] again on every pass,
    /// so it always reads the live object.
    /// </summary>
    public void ClearAllPositions()
    {
        for (int i = 0; i <  VABAssignmentsLayoutOverlayScriptRef.PersonnelSlots.Length; ++i)
        {
            VABPersonnelEmployeeSlot vabPersonnelEmployeeSlotScriptRef = VABAssignmentsLayoutOverlayScriptRef.PersonnelSlots[i].GetComponent<VABPersonnelEmployeeSlot>();

            if (vabPersonnelEmployeeSlotScriptRef.EmployeeID != -1)
            {
                VABAssignmentsLayoutOverlayScriptRef.RemoveEmployeeFromSlot(vabPersonnelEmployeeSlotScriptRef.SlotID, vabPersonnelEmployeeSlotScriptRef.EmployeeID);
            }
        }
    }

    public static bool IsFirstSeasonAssignment(VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType)
    {
        return assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForFirstSeason ||
            assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason;
    }

    public static bool IsSubsequentSeasonAssignment(VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType)
    {
        return assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForSubsequentSeason ||
            assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForSubsequentSeason;
    }

    public static bool IsMissionControlAssignmentOverlay(VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType)
    {
        return assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason ||
            assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForSubsequentSeason;
    }

    public static bool IsFlightCrewAssignmentOverlay(VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType)
    {
        return assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForFirstSeason ||
            assignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForSubsequentSeason;
    }
}
