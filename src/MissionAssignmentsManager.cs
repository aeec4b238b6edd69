/*
 * Builds a fixed table that maps layout IDs, such as "MC-GEMINI" or "FC-APOLLO", to the ordered
 * slots a mission has to fill, and answers lookups on that table. Each layout is a
 * MissionAssignment that holds an array of MissionAssignmentSlot values, each built from an int, a
 * PersonnelManager employee type and a label, plus the set of array positions stored in
 * FlightDirectorsSlotsIndices. Initialize fills the private dictionary and Reset empties it.
 * Dictionary.Add throws on a key that is already present, so a second Initialize needs a Reset in
 * between. All queries read the same dictionary; most return 0, null or an empty string for an
 * unknown ID, but the speciality-index chain indexes the result directly and throws.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// This manager stores the assignment slot layouts of missions.
/// </summary>
public class MissionAssignmentsManager : CoreManager
{
    /// <summary>
    /// Maps each layout ID to its MissionAssignment. Keys use the default ordinal string comparer,
    /// so they must match exactly, including case: "mc-gemini" does not find "MC-GEMINI". The
    /// dictionary is empty after construction and after Reset, and every lookup misses until
    /// Initialize runs.
    /// </summary>
    private Dictionary<string, MissionAssignment> _missionAssignments = new Dictionary<string, MissionAssignment>();

    /// <summary>
    /// Leaves the table empty. No layout can be found until Initialize has run, so GetNumSlots
    /// returns 0 and GetFlightDirectorsSlotsIndices returns null for every ID before that.
    /// </summary>
    public MissionAssignmentsManager()
    {
    }

    /// <summary>
    /// Fills the table one block per ID: create a MissionAssignment, allocate its slot array at the
    /// exact size, write each position, add to FlightDirectorsSlotsIndices the positions whose slot
    /// was built with 5, then Add the entry under its ID. Slot order is significant because callers
    /// address slots by array position. Inserting a slot shifts every later position, and any
    /// FlightDirectorsSlotsIndices entries after it must shift by the same amount. If an Add
    /// throws, the entries added before it stay in the dictionary.
    /// </summary>
    public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
    {
        // One local is reused for every block. Each block starts with new, so no two IDs share a
        // MissionAssignment, a slot array or an index set, even when their contents are identical.
        MissionAssignment missionAssignment;

        #region Special assignments

        // These three layouts take their labels from gameWorld.GetCommonGameWorldOrUIString while
        // Initialize runs. The returned text is stored in the slot and is never fetched again.
        missionAssignment = new MissionAssignment();
        // The array length must equal the number of positions written below. A smaller size throws
        // IndexOutOfRangeException on the first extra write. A larger size leaves trailing entries
        // that are never set but still count in GetNumSlots.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[3];
        // In the mission-control layouts the first argument ranges from 0 to 5. In every layout in
        // this method, each slot built with 5 is exactly a slot whose position is added to
        // FlightDirectorsSlotsIndices.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("BOOSTER"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("SPACECRAFT_SYSTEMS"));
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_DIRECTOR"));
        // The set stores the array position, not the int argument. Position 2 holds the slot built
        // with 5, so GetFlightDirectorsSlotsIndices("MC-SATELLITE") yields {2}.
        missionAssignment.FlightDirectorsSlotsIndices.Add(2);

        // Add throws ArgumentException if "MC-SATELLITE" is already present. This is the first
        // Add, so a repeated Initialize without Reset fails here before anything else is added.
        _missionAssignments.Add("MC-SATELLITE", missionAssignment);

        // MC-PROBE is the satellite layout with NAVIGATION and EXPERIMENTS inserted. The ints run
        // 0, 2, 1, 3, 5 by position, so slots are not sorted by that value and no code can rely on
        // such an order.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[5];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("BOOSTER"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("SPACECRAFT_SYSTEMS"));
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("NAVIGATION"));
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("EXPERIMENTS"));
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_DIRECTOR"));
        // The slot built with 5 is now at position 4, so the recorded index is 4 here, against 2
        // in MC-SATELLITE.
        missionAssignment.FlightDirectorsSlotsIndices.Add(4);

        _missionAssignments.Add("MC-PROBE", missionAssignment);

        // MC-X-15 has four slots, BOOSTER, TRAJECTORY, SPACE_PLANE_SYSTEMS and FLIGHT_DIRECTOR,
        // with the one built with 5 at position 3.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[4];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("BOOSTER"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("TRAJECTORY"));
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("SPACE_PLANE_SYSTEMS"));
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_DIRECTOR"));
        missionAssignment.FlightDirectorsSlotsIndices.Add(3);

        _missionAssignments.Add("MC-X-15", missionAssignment);

        #endregion

        #region Mercury
        // From here to the end of the Apollo layouts, labels are literal strings passed straight
        // to each slot instead of going through gameWorld. GetSlotName returns exactly these
        // texts, whatever gameWorld holds.
        missionAssignment = new MissionAssignment();
        // Uncrewed Mercury has nine mission-control slots. Its single slot built with 5, FLIGHT,
        // sits at position 6, ahead of SYSTEMS and NETWORK.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[9];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "ENVIRONMENTAL");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SYSTEMS");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        // Position 6 is FLIGHT. SYSTEMS and NETWORK come after it, so adding or removing them
        // would not move this index.
        missionAssignment.FlightDirectorsSlotsIndices.Add(6);

        _missionAssignments.Add("MC-MERCURY_UNCREWED", missionAssignment);

        // Crewed Mercury adds SURGEON at 1 and CAPCOM at 2 to the uncrewed list. This grows the
        // array to 11 and pushes FLIGHT from position 6 to 8, which is why 8 is recorded below.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[11];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        // This is the only ASTRONAUTS slot in the layout. GetNumSlots("MC-MERCURY", ASTRONAUTS)
        // therefore returns 1, and the MISSIONCONTROL count is 10 of the 11 slots.
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "ENVIRONMENTAL");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SYSTEMS");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.FlightDirectorsSlotsIndices.Add(8);

        _missionAssignments.Add("MC-MERCURY", missionAssignment);

        #endregion

        #region Gemini
        // The Gemini layouts are the first with two slots built with 5, AFD and FLIGHT, so two
        // positions go into the set instead of one.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[9];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        // After both Adds the set holds {7, 8}. Adding a position that is already present would
        // leave the set unchanged, because HashSet ignores duplicates.
        missionAssignment.FlightDirectorsSlotsIndices.Add(7);
        missionAssignment.FlightDirectorsSlotsIndices.Add(8);

        _missionAssignments.Add("MC-GEMINI_UNCREWED", missionAssignment);

        // Crewed Gemini adds SURGEON, CAPCOM and FAO to the uncrewed list. All three are inserted
        // before AFD and FLIGHT, moving those from positions 7 and 8 to 10 and 11 in a 12-slot
        // array.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[12];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        // CAPCOM is at position 6 here but at 2 in MC-MERCURY, so code must find a slot by its
        // type or name rather than assume a fixed position across layouts.
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.FlightDirectorsSlotsIndices.Add(10);
        missionAssignment.FlightDirectorsSlotsIndices.Add(11);

        _missionAssignments.Add("MC-GEMINI", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[14];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AGENA I");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AGENA II");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[13] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        // 12 and 13 are the AFD and FLIGHT positions after the two AGENA slots are inserted.
        missionAssignment.FlightDirectorsSlotsIndices.Add(12);
        missionAssignment.FlightDirectorsSlotsIndices.Add(13);

        _missionAssignments.Add("MC-GEMINI-AGENA", missionAssignment);

        // The lunar uncrewed layout is the uncrewed Gemini list with INCO and GNC appended after
        // FLIGHT. Because they are appended, the director positions stay at 7 and 8 in the 11-slot
        // array.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[11];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.FlightDirectorsSlotsIndices.Add(7);
        missionAssignment.FlightDirectorsSlotsIndices.Add(8);

        _missionAssignments.Add("MC-LUNAR_GEMINI_UNCREWED", missionAssignment);

        // Crewed lunar Gemini is MC-GEMINI with INCO and GNC appended at 12 and 13, so its first
        // twelve positions, and its indices 10 and 11, match MC-GEMINI.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[14];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[13] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.FlightDirectorsSlotsIndices.Add(10);
        missionAssignment.FlightDirectorsSlotsIndices.Add(11);

        _missionAssignments.Add("MC-LUNAR_GEMINI", missionAssignment);

        // MC-DA_GEMINI_UNCREWED is built with the same slots in the same order as
        // MC-LUNAR_GEMINI_UNCREWED, but as separate objects. Editing one block does not change the
        // other, so an edit meant for both must be made twice.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[11];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.FlightDirectorsSlotsIndices.Add(7);
        missionAssignment.FlightDirectorsSlotsIndices.Add(8);

        _missionAssignments.Add("MC-DA_GEMINI_UNCREWED", missionAssignment);

        // MC-DA_GEMINI repeats MC-LUNAR_GEMINI slot for slot, again as separate objects with its
        // own index set {10, 11}.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[14];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "PROCEDURES");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFD");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[13] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.FlightDirectorsSlotsIndices.Add(10);
        missionAssignment.FlightDirectorsSlotsIndices.Add(11);

        _missionAssignments.Add("MC-DA_GEMINI", missionAssignment);

        // Uncrewed Apollo has 13 slots. Its two slots built with 5 are AFLIGHT and FLIGHT at
        // positions 10 and 11, and NETWORK follows them at 12.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[13];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "TELMU");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "CONTROL");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        // The label is the literal text "O&P". It is stored as is and returned as is by
        // GetSlotName.
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "O&P");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFLIGHT");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.FlightDirectorsSlotsIndices.Add(10);
        missionAssignment.FlightDirectorsSlotsIndices.Add(11);

        _missionAssignments.Add("MC-APOLLO_UNCREWED", missionAssignment);

        // Crewed Apollo inserts SURGEON at 4 and CAPCOM at 5, which shifts the uncrewed slots from
        // EECOM on by two. It also inserts FAO just before NETWORK, so AFLIGHT and FLIGHT land on
        // 12 and 13 of 16.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[16];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        // For example, GetSpecialityIndexEmployeeTypeAndSlotNameForAssignmentSlot("MC-APOLLO", 5,
        // ...) yields ASTRONAUTS and "CAPCOM" from this entry, and GetNumSlots("MC-APOLLO",
        // ASTRONAUTS) is 1.
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "TELMU");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "CONTROL");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "O&P");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFLIGHT");
        missionAssignment.AssignmentsSlots[13] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[14] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[15] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.FlightDirectorsSlotsIndices.Add(12);
        missionAssignment.FlightDirectorsSlotsIndices.Add(13);

        _missionAssignments.Add("MC-APOLLO", missionAssignment);

        // The uncrewed no-LM layout is MC-APOLLO_UNCREWED without TELMU and CONTROL. That leaves
        // 11 slots, with AFLIGHT and FLIGHT two places earlier, at 8 and 9.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[11];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "O&P");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFLIGHT");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.FlightDirectorsSlotsIndices.Add(8);
        missionAssignment.FlightDirectorsSlotsIndices.Add(9);

        _missionAssignments.Add("MC-APOLLO_NO_LM_UNCREWED", missionAssignment);

        // MC-APOLLO_NO_LM is MC-APOLLO without TELMU and CONTROL. It has 14 slots, CAPCOM still at
        // 5, and the directors at 10 and 11.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[14];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "BOOSTER");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "RETRO");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FIDO");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GUIDO");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "SURGEON");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CAPCOM");
        missionAssignment.AssignmentsSlots[6] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "EECOM");
        missionAssignment.AssignmentsSlots[7] = new MissionAssignmentSlot(1, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "GNC");
        missionAssignment.AssignmentsSlots[8] = new MissionAssignmentSlot(3, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "INCO");
        missionAssignment.AssignmentsSlots[9] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "O&P");
        missionAssignment.AssignmentsSlots[10] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "AFLIGHT");
        missionAssignment.AssignmentsSlots[11] = new MissionAssignmentSlot(5, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FLIGHT");
        missionAssignment.AssignmentsSlots[12] = new MissionAssignmentSlot(4, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "FAO");
        missionAssignment.AssignmentsSlots[13] = new MissionAssignmentSlot(2, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, "NETWORK");
        missionAssignment.FlightDirectorsSlotsIndices.Add(10);
        missionAssignment.FlightDirectorsSlotsIndices.Add(11);

        _missionAssignments.Add("MC-APOLLO_NO_LM", missionAssignment);

        #endregion

        #region Astronauts Cosmonauts Specialists

        // Every layout from here on holds only ASTRONAUTS slots built with 0, and none adds to
        // FlightDirectorsSlotsIndices. GetNumSlots(id, MISSIONCONTROL) is 0 for all of them, and
        // GetNumSlots(id, ASTRONAUTS) equals the array length.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[1];
        // The label is the lookup result at Initialize time. FC-X-15 and MC-X-15 are separate
        // keys, so each query sees only one of the two layouts.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-X-15", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[1];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));

        _missionAssignments.Add("FC-PKA", missionAssignment);

        // The dual layouts hold two slots with the same looked-up label, so labels are kept apart
        // only by the appended suffix.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        // The " A" suffix, with a leading space, is concatenated to the lookup result, so the
        // label is that text followed by " A". Position 0 carries A and position 1 carries B.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT") + " A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT") + " B");

        _missionAssignments.Add("FC-DUAL_PKA", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[1];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT"));

        _missionAssignments.Add("FC-MERCURY", missionAssignment);

        missionAssignment = new MissionAssignment();
        // The dual Mercury layout follows the same A-then-B pattern as FC-DUAL_PKA, applied to the
        // ASTRONAUT lookup.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT") + " A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT") + " B");

        _missionAssignments.Add("FC-DUAL_MERCURY", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[1];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));

        _missionAssignments.Add("FC-VOSTOK", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT") + " A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT") + " B");

        _missionAssignments.Add("FC-DUAL_VOSTOK", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        // Gemini's two slots come from the COMMANDER and PILOT lookups, in that order. The dual
        // layouts below repeat this pair.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-GEMINI", missionAssignment);

        missionAssignment = new MissionAssignment();
        // Positions 0 and 1 carry the A suffix and positions 2 and 3 the B suffix. The order runs
        // commander, pilot, commander, pilot, so the first half of the array is the A pair.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[4];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER") + " A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " A");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER") + " B");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " B");

        _missionAssignments.Add("FC-DUAL_GEMINI", missionAssignment);

        // FC-GEMINI_EOR, FC-VOSKHOD, FC-SOYUZ_7K-L1, FC-SOYUZ_7K-L3_LOK, FC-LK-700, FC-GEMINI_LOR
        // and FC-GEMINI_DA are each built with the same two slots, COSMONAUT then PILOT. Each is a
        // separate object.
        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-GEMINI_EOR", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-VOSKHOD", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[4];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER") + " A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " A");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER") + " B");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " B");

        _missionAssignments.Add("FC-DUAL_VOSKHOD", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-SOYUZ_7K-L1", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-SOYUZ_7K-L3_LOK", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[4];
        // The two commander labels are literal text, while the pilot labels come from the lookup.
        // Only the pilot labels depend on gameWorld, and the positions follow the same A, A, B, B
        // order as FC-DUAL_GEMINI.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "Commander A");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " A");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "Commander B");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT") + " B");

        _missionAssignments.Add("FC-DUAL_SOYUZ_7K-L3_LOK", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-LK-700", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-GEMINI_LOR", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[2];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("PILOT"));

        _missionAssignments.Add("FC-GEMINI_DA", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[3];
        // The Apollo crew labels are literal strings, not lookups.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CDR");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CMP");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "LMP");

        _missionAssignments.Add("FC-APOLLO", missionAssignment);

        missionAssignment = new MissionAssignment();
        // The second trio repeats CDR, CMP and LMP without a suffix, so GetSlotName returns the
        // same text for positions 0 and 3, 1 and 4, and 2 and 5. Only the position tells the two
        // groups apart.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[6];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CDR");
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CMP");
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "LMP");
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CDR");
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "CMP");
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, "LMP");

        _missionAssignments.Add("FC-DUAL_APOLLO", missionAssignment);

        missionAssignment = new MissionAssignment();
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[3];
        // Soyuz 7K-OK has three slots, labelled from the COSMONAUT, FLIGHT_ENG and RESEARCH_ENG
        // lookups.
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COSMONAUT"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_ENG"));
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("RESEARCH_ENG"));

        _missionAssignments.Add("FC-SOYUZ_7K-OK", missionAssignment);

        missionAssignment = new MissionAssignment();
        // The dual layout starts each trio with COMMANDER rather than the COSMONAUT used in
        // FC-SOYUZ_7K-OK. It repeats the labels without a suffix, so positions 0 to 2 and 3 to 5
        // share labels pairwise.
        missionAssignment.AssignmentsSlots = new MissionAssignmentSlot[6];
        missionAssignment.AssignmentsSlots[0] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER"));
        missionAssignment.AssignmentsSlots[1] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_ENG"));
        missionAssignment.AssignmentsSlots[2] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("RESEARCH_ENG"));
        missionAssignment.AssignmentsSlots[3] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("COMMANDER"));
        missionAssignment.AssignmentsSlots[4] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("FLIGHT_ENG"));
        missionAssignment.AssignmentsSlots[5] = new MissionAssignmentSlot(0, PersonnelManager.EmployeeTypeT.ASTRONAUTS, gameWorld.GetCommonGameWorldOrUIString("RESEARCH_ENG"));

        _missionAssignments.Add("FC-DUAL_SOYUZ_7K-OK", missionAssignment);
        #endregion
    }

    /// <summary>
    /// Empties the table, after which every lookup misses as it did before Initialize. A following
    /// Initialize can then add the same keys again without ArgumentException.
    /// </summary>
    public override void Reset()
    {
        _missionAssignments.Clear();
    }

    /// <summary>
    /// Does nothing. Labels built during Initialize keep the text they were built with until Reset
    /// and Initialize run again.
    /// </summary>
    public override void UpdateLanguageChange(System.Object sender)
    {
    }

    /// <summary>
    /// Counts all slots of a layout, of any type. GetNumSlots("MC-MERCURY") is 11 and
    /// GetNumSlots("FC-DUAL_APOLLO") is 6. An unknown ID gives 0 instead of throwing, so 0 cannot
    /// tell an unknown ID apart from an empty layout.
    /// </summary>
    public int GetNumSlots (string assignmentsLayoutID)
    {
        MissionAssignmentSlot[] assignmentSlots = GetAssignmentSlots (assignmentsLayoutID);
        // A null array means the ID is not in the table, because every stored layout is given an
        // array before it is added.
        if (assignmentSlots != null)
        {
            return assignmentSlots.Length;
        }
        else
        {
            return 0;
        }    
    }

    /// <summary>
    /// Counts the slots whose EmployeeType equals employeeType in one linear pass. For "MC-APOLLO",
    /// with 16 slots and one ASTRONAUTS slot at position 5, ASTRONAUTS gives 1 and MISSIONCONTROL
    /// gives 15. An unknown ID gives 0.
    /// </summary>
    public int GetNumSlots (string assignmentsLayoutID, PersonnelManager.EmployeeTypeT employeeType)
    {
        int numSlots = 0;
        MissionAssignmentSlot[] assignmentSlots = GetAssignmentSlots (assignmentsLayoutID);
        if (assignmentSlots != null)
        {
            // Every slot must be visited because slots of one type are not grouped together; the
            // single ASTRONAUTS slot sits in the middle of the mission-control layouts.
            foreach (MissionAssignmentSlot assignmentSlot in assignmentSlots)
            {
                if (assignmentSlot.EmployeeType == employeeType)
                {
                    numSlots++;
                }
            }
        }

        return numSlots;
    }

    /// <summary>
    /// Returns the layout's own HashSet, not a copy, so a caller that adds or removes positions
    /// changes what later calls return for that ID. For "MC-GEMINI-AGENA" the set is {12, 13}. An
    /// unknown ID returns null, which callers must test before iterating.
    /// </summary>
    public HashSet<int> GetFlightDirectorsSlotsIndices(string assignmentsLayoutID)
    {
        MissionAssignment missionAssignment;
        // Uses TryGetValue directly instead of GetAssignmentSlots, because the set belongs to the
        // MissionAssignment and not to its slot array.
        if (_missionAssignments.TryGetValue(assignmentsLayoutID, out missionAssignment))
        {
            return missionAssignment.FlightDirectorsSlotsIndices;
        }
        
        return null;
    }

    /// <summary>
    /// Keeps only the speciality index: it forwards to the employee-type variant and drops the
    /// type. It shares that chain's requirement of a known ID and a slotID inside the array.
    /// </summary>
    public void GetSpecialityIndexForAssignmentSlot(string assignmentsLayoutID, int slotID, out int specialityIndex)
    {
        // Holds the discarded type, because C# requires a variable for every out argument.
        PersonnelManager.EmployeeTypeT employeeType;
        GetSpecialityIndexAndEmployeeTypeForAssignmentSlot (assignmentsLayoutID, slotID, out specialityIndex, out employeeType);
    }

    /// <summary>
    /// Forwards to the three-value method and discards the slot name. All three speciality lookups
    /// therefore share one code path and one set of preconditions.
    /// </summary>
    public void GetSpecialityIndexAndEmployeeTypeForAssignmentSlot(string assignmentsLayoutID, int slotID, out int specialityIndex, out PersonnelManager.EmployeeTypeT employeeType)
    {
        string slotName;
        GetSpecialityIndexEmployeeTypeAndSlotNameForAssignmentSlot (assignmentsLayoutID, slotID, out specialityIndex, out employeeType, out slotName);
    }

    /// <summary>
    /// Reads all three values from one slot, with no checks on the inputs. An unknown layout ID
    /// gives a null array, and indexing it throws NullReferenceException. A slotID below 0, or at
    /// or past the length, throws IndexOutOfRangeException. Callers must therefore pass a valid
    /// pair. For example, "MC-MERCURY" with slot 2 yields ASTRONAUTS and "CAPCOM".
    /// </summary>
    public void GetSpecialityIndexEmployeeTypeAndSlotNameForAssignmentSlot (string assignmentsLayoutID, int slotID, out int specialityIndex, out PersonnelManager.EmployeeTypeT employeeType, out string slotName)
    {
        MissionAssignmentSlot[] assignmentSlots = GetAssignmentSlots(assignmentsLayoutID);

        // All three values come from the same array element, so they always describe one slot.
        specialityIndex = assignmentSlots[slotID].SpecialityIndex;
        employeeType = assignmentSlots[slotID].EmployeeType;
        slotName = assignmentSlots[slotID].Name;
    }

    /// <summary>
    /// Unlike the speciality lookups, this method guards the unknown-ID and past-the-end cases and
    /// returns string.Empty for them. GetSlotName("FC-APOLLO", 2) gives "LMP", while slot 3 gives
    /// an empty string because that layout has three slots.
    /// </summary>
    public string GetSlotName(string assignmentsLayoutID, int slotID)
    {
        MissionAssignmentSlot[] assignmentSlots = GetAssignmentSlots(assignmentsLayoutID);

        // The null test must come first: && short-circuits, so Length is read only when the array
        // exists. A negative slotID passes the test and reaches the indexer, so slotID must be
        // zero or more.
        return assignmentSlots != null && slotID < assignmentSlots.Length ? assignmentSlots[slotID].Name : string.Empty;
    }

    /// <summary>
    /// Shared lookup for the slot-array queries. It returns the stored array itself, not a copy, or
    /// null when the ID is absent, so a write into the returned array changes the layout for all
    /// later queries.
    /// </summary>
    private MissionAssignmentSlot[] GetAssignmentSlots(string assignmentsLayoutID)
    {
        MissionAssignment missionAssignment;
        // Dictionary.TryGetValue throws ArgumentNullException for a null key, so a null
        // assignmentsLayoutID throws here instead of returning null.
        if (_missionAssignments.TryGetValue(assignmentsLayoutID, out missionAssignment))
        {
            return missionAssignment.AssignmentsSlots;
        }

        // Null marks an absent ID. Every public caller except the speciality-index chain tests for
        // it before indexing.
        return null;
    }
}
