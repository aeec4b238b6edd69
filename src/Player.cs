/*
 * Holds one player's game state (agency, opened programs, missions, personnel, campaign objectives
 * and event chances) and turns it into XML. SaveData builds a single "Player" element from the
 * XmlDocument it is given and fills it in a fixed order. Plain values are stored as element text
 * through ToString. Each collection becomes a container element with one child per item, and
 * nested objects write their own subtree through their own SaveData(doc). The returned element is
 * not yet attached to the document, so the caller has to append it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
public partial class Player {
  // constants
  private const int NUM_PERSONNEL_GROUPS = 3;
  // variables
  private GoalsManager _goalsManagerRef;
  /// <summary>
  /// This reference, like _goalsManagerRef, is never written by SaveData, so it is not part of the
  /// saved XML.
  /// </summary>
  private MissionComponentsManager _missionComponentsManagerRef;
  /// <summary>
  /// Saved as the enum member's name through ToString, so a save made before an agency is chosen
  /// holds "SpaceAgencyUndefined".
  /// </summary>
  private SpaceAgencyT _spaceAgency = SpaceAgencyT.SpaceAgencyUndefined;
  /// <summary>
  /// Written in list order as "OpenedPgmCtgID" children, so the order of the list is kept in the
  /// save.
  /// </summary>
  private List<string> _openedPgmCtgIDs = new List<string>();
  /// <summary>
  /// Starts at -1 rather than 0 and is saved as-is, so a save taken before this counter is first
  /// assigned writes "-1".
  /// </summary>
  private int _numOpenedRocketPrograms = -1;
  private int _numOpenedRocketProgramsCurrentSeason;
  /// <summary>
  /// A HashSet rules out duplicate IDs, but its enumeration order is not guaranteed, so the order
  /// of the saved children can differ between saves of equal sets.
  /// </summary>
  private HashSet<string> _pgmCtgsIDsThatWereAvailableLastTurn = new HashSet<string>();
  private List<ProgramID> _openedPgmIDs = new List<ProgramID>();
  private GameModeT.GameMode _gameMode;
  private int _nextScheduledMissionID;
  private int _prestigePoints;
  /// <summary>
  /// Saved with float.ToString(), which formats with the current culture; 1234.5 becomes "1234,5"
  /// under a culture that uses a decimal comma, so loading has to parse with a matching culture.
  /// </summary>
  private float _funds;
  private int _successfulMissions;
  private int _failedMissions;
  private int _cancelledMissions;
  private List<MissionComponent> _missionComponents = new List<MissionComponent>();
  private List<ScheduledMissionBase> _scheduledNonCancelledMissions = new List<ScheduledMissionBase>();
  /// <summary>
  /// Saved under the element name "ScheduledNonCancelledMissionIndex", which differs from this
  /// field's name.
  /// </summary>
  private int _nextSchedNonCancelledMsnsIndex;
  private List<ScheduledMissionBase> _scheduledCancelledMissions = new List<ScheduledMissionBase>();
  private List<string> _goalsAchievedIDs = new List<string>();
  private List<string> _goalsCancelledIDs = new List<string>();
  private List<PeriodRecord> _periodRecords = new List<PeriodRecord>();
  private List<ScheduledMissionBase> _missionsInProgress = new List<ScheduledMissionBase>();
  /// <summary>
  /// This queue is not written by SaveData, unlike _missionsInProgress, which is saved.
  /// </summary>
  private Queue<int> _missionsInProgressToFetchOrder = new Queue<int>();
  private List<ScheduledMissionToLaunch> _missionsScrubbedAndPostponedForXDays = new List<ScheduledMissionToLaunch>();
  /// <summary>
  /// Saved alongside the postponed-missions list under
  /// "NextMissionScrubbedAndPostponedForXDaysToFetchIndex".
  /// </summary>
  private int _nextMissionScrubbedAndPostponedForXDaysToFetchIndex;
  private List<TaskAchieved> _tasksAchieved = new List<TaskAchieved>();
  private List<MissionStepPermanentMissionComponent> _permanentMissionComponents = new List<MissionStepPermanentMissionComponent>();
  // Space complex related variables

  private bool _spaceComplexShowBuildingsButtonActive;
  /// <summary>
  /// Unlike the other collections, this dictionary has no initializer, so it must be assigned
  /// before SaveData runs; SaveData reads its Values.Count and would throw NullReferenceException
  /// on null.
  /// </summary>
  private Dictionary<SpaceComplexDataManager.SpaceCenterBuildingsType, SpaceCenterBuildingState> _spaceCenterBuildingStates;
  // Human resources related variables
  /// <summary>
  /// Indexed by (int)EmployeeTypeT; the season update walks indices 0..2, so there are exactly
  /// three groups.
  /// </summary>
  private PersonnelGroup[] _personnelGroups = new PersonnelGroup[NUM_PERSONNEL_GROUPS];
  private List<DismissedEmployee> _dismissedEmployees = new List<DismissedEmployee>();
  private List<FailedBasicTrainingEmployee> _failedBasicTrainingEmployees = new List<FailedBasicTrainingEmployee>();
  private List<FallenAstronaut> _fallenAstronauts = new List<FallenAstronaut>();
  private List<ResigningEmployee> _resigningEmployees = new List<ResigningEmployee>();
  private List<RetiringEmployee> _retiringEmployees = new List<RetiringEmployee>();
  /// <summary>
  /// Saved as "InstructionMessageAcknowledged" children, in the set's enumeration order, which is
  /// not guaranteed.
  /// </summary>
  private HashSet<string> _instructionMessagesAcknowledged = new HashSet<string>();
  /// <summary>
  /// Each entry is saved as one element whose attributes hold the key's PgmCtgID and PgmID and the
  /// screen type's enum name.
  /// </summary>
  private Dictionary<ProgramID, ProgramManagementScreenTypeT> _lastProgramManagementScreensOpenedPerProgram = new Dictionary<ProgramID, ProgramManagementScreenTypeT>();
  private int _numberOfSeasonsElapsed;
  private int _prestigePointsInLastBudgetReview;
  /// <summary>
  /// Indexed by EmployeeTypeT cast to int, with one year per personnel group.
  /// </summary>
  private int[] _yearWhenLastBatchOfEmployeesWereHired = new int[NUM_PERSONNEL_GROUPS];
  /// <summary>
  /// This flag and the next one are not written by SaveData.
  /// </summary>
  private bool _hasFailedLongTermCampaignObjective;
  private bool _hasAccomplishedLongTermCampaignObjectiveInLastTurn;
  private List<CampaignObjective> _longTermCampaignObjectives = new List<CampaignObjective>();
  private List<CampaignObjective> _shortTermCampaignObjectives = new List<CampaignObjective>();
  private float _chancesForTriggeringGoodRandomEvents;
  private float _chancesForTriggeringBadRandomEvents;
  private float _chancesForTriggeringDecisionEvents;
  /// <summary>
  /// SaveData writes only the values; the MissionConfigurationID keys are not written as separate
  /// elements.
  /// </summary>
  private Dictionary<MissionConfigurationID, DefaultRocketsForMsnCnfg> _defaultRocketsForAllMsnCnfgs = new Dictionary<MissionConfigurationID, DefaultRocketsForMsnCnfg>();
  private int _maxNumLaunchesAllowedThisSeason;
  private MissionComponentsUnavailable _missionComponentsUnavailable = new MissionComponentsUnavailable();
  /// <summary>
  /// Passes a name string to the constructor; this multiplier and _RDResultsMultiplier are each
  /// saved through their own SaveData.
  /// </summary>
  private TemporaryMultiplierFactor _fixedCostsMultiplier = new TemporaryMultiplierFactor("FixedCostsMultiplier");
  private TemporaryMultiplierFactor _RDResultsMultiplier = new TemporaryMultiplierFactor("RDResultsMultiplier");
  private MuseumRecords _museumRecords = new MuseumRecords();
  /// <summary>
  /// Each CreateElement call uses the doc argument, so every node belongs to the same document;
  /// XmlNode.AppendChild throws ArgumentException when a node comes from a different document. The
  /// order of the AppendChild calls sets the order of the children under "Player".
  /// </summary>
  public XmlElement SaveData(XmlDocument doc) {
    XmlElement ret = doc.CreateElement("Player");
    // space agency
    XmlElement spaceAgencyEl = doc.CreateElement("SpaceAgency");
    // Enum ToString gives the member name, not its number.
    spaceAgencyEl.InnerText = _spaceAgency.ToString();
    ret.AppendChild(spaceAgencyEl);
    XmlElement openedPgmCtgsIDs = doc.CreateElement("OpenedPgmCtgsIDs");
    // Produces one child per opened category ID; an empty list still writes an empty
    // "OpenedPgmCtgsIDs" element.
    foreach (string id in _openedPgmCtgIDs) {
      XmlElement openedPgmCtgID = doc.CreateElement("OpenedPgmCtgID");
      openedPgmCtgID.InnerText = id.ToString();
      openedPgmCtgsIDs.AppendChild(openedPgmCtgID);
    }
    ret.AppendChild(openedPgmCtgsIDs);
    XmlElement numberOfOpenedRocketPrograms = doc.CreateElement("NumberOfOpenedRocketPrograms");
    // The initial -1 is written unchanged when no value has been assigned yet.
    numberOfOpenedRocketPrograms.InnerText = _numOpenedRocketPrograms.ToString();
    ret.AppendChild(numberOfOpenedRocketPrograms);
    XmlElement numberOfOpenedRocketProgsCurSeason = doc.CreateElement("NumberOfOpenedRocketProgramsCurrentSeason");
    numberOfOpenedRocketProgsCurSeason.InnerText = _numOpenedRocketProgramsCurrentSeason.ToString();
    ret.AppendChild(numberOfOpenedRocketProgsCurSeason);
    XmlElement pgmCtgsIDsThatWereAvailableLastTurn = doc.CreateElement("PgmCtgsIDsThatWereAvailableLastTurn");
    // The set's enumeration order decides the child order, and that order is not guaranteed.
    foreach (string id in _pgmCtgsIDsThatWereAvailableLastTurn) {
      XmlElement pgmCtgID = doc.CreateElement("PgmCtgsIDThatWasAvailableLastTurn");
      pgmCtgID.InnerText = id.ToString();
      pgmCtgsIDsThatWereAvailableLastTurn.AppendChild(pgmCtgID);
    }
    ret.AppendChild(pgmCtgsIDsThatWereAvailableLastTurn);
    // programs
    XmlElement openedPgmIDs = doc.CreateElement("OpenedPgmIDs");
    foreach (ProgramID openedPgmID in _openedPgmIDs) {
      // Each ProgramID builds its own element from the same document.
      openedPgmIDs.AppendChild(openedPgmID.SaveData(doc));
    }
    ret.AppendChild(openedPgmIDs);
    // gameplay properties
    XmlElement gameMode = doc.CreateElement("GameMode");
    // Stored as the GameModeT.GameMode member's name.
    gameMode.InnerText = _gameMode.ToString();
    ret.AppendChild(gameMode);
    XmlElement nextScheduledMissionID = doc.CreateElement("NextScheduledMissionID");
    nextScheduledMissionID.InnerText = _nextScheduledMissionID.ToString();
    ret.AppendChild(nextScheduledMissionID);
    XmlElement prestigePoints = doc.CreateElement("PrestigePoints");
    prestigePoints.InnerText = _prestigePoints.ToString();
    ret.AppendChild(prestigePoints);
    XmlElement funds = doc.CreateElement("Funds");
    // Culture-dependent float formatting; see the field comment.
    funds.InnerText = _funds.ToString();
    ret.AppendChild(funds);
    XmlElement successfulMissions = doc.CreateElement("SuccessfulMissions");
    successfulMissions.InnerText = _successfulMissions.ToString();
    ret.AppendChild(successfulMissions);
    XmlElement failedMissions = doc.CreateElement("FailedMissions");
    failedMissions.InnerText = _failedMissions.ToString();
    ret.AppendChild(failedMissions);
    XmlElement cancelledMissions = doc.CreateElement("CancelledMissions");
    cancelledMissions.InnerText = _cancelledMissions.ToString();
    ret.AppendChild(cancelledMissions);
    XmlElement missionComponents = doc.CreateElement("MissionComponents");
    foreach (MissionComponent missionComponent in _missionComponents) {
      // Each component writes its own element; the container keeps list order.
      missionComponents.AppendChild(missionComponent.SaveData(doc));
    }
    ret.AppendChild(missionComponents);
    XmlElement scheduledNonCancelledMissions = doc.CreateElement("ScheduledNonCancelledMissions");
    foreach (ScheduledMissionBase schedMsn in _scheduledNonCancelledMissions) {
      scheduledNonCancelledMissions.AppendChild(schedMsn.SaveData(doc));
    }
    ret.AppendChild(scheduledNonCancelledMissions);
    // The element name here drops "Next", so a loader must look for
    // "ScheduledNonCancelledMissionIndex".
    XmlElement nextSchedNonCancelledMsnsIndex = doc.CreateElement("ScheduledNonCancelledMissionIndex");
    nextSchedNonCancelledMsnsIndex.InnerText = _nextSchedNonCancelledMsnsIndex.ToString();
    ret.AppendChild(nextSchedNonCancelledMsnsIndex);
    XmlElement scheduledCancelledMissions = doc.CreateElement("ScheduledCancelledMissions");
    foreach (ScheduledMissionBase schedMsn in _scheduledCancelledMissions) {
      // Cancelled missions go in a separate container from the non-cancelled ones, so which list a
      // mission belongs to is kept in the save.
      scheduledCancelledMissions.AppendChild(schedMsn.SaveData(doc));
    }
    ret.AppendChild(scheduledCancelledMissions);
    XmlElement goalsAchievedIDs = doc.CreateElement("GoalsAchievedIDs");
    foreach (string goalAchievedID in _goalsAchievedIDs) {
      XmlElement goalAchievedIDen = doc.CreateElement("GoalAchievedID");
      // A goal ID is a string, so it goes straight in as element text.
      goalAchievedIDen.InnerText = goalAchievedID;
      goalsAchievedIDs.AppendChild(goalAchievedIDen);
    }
    ret.AppendChild(goalsAchievedIDs);
    XmlElement goalsCancelledIDs = doc.CreateElement("GoalsCancelledIDs");
    foreach (string goalCancelledID in _goalsCancelledIDs) {
      XmlElement goalCancelledIDen = doc.CreateElement("GoalCancelledID");
      goalCancelledIDen.InnerText = goalCancelledID;
      goalsCancelledIDs.AppendChild(goalCancelledIDen);
    }
    ret.AppendChild(goalsCancelledIDs);
    XmlElement periodRecords = doc.CreateElement("PeriodRecords");
    foreach (PeriodRecord periodRecord in _periodRecords) {
      // Each PeriodRecord serializes itself in list order.
      periodRecords.AppendChild(periodRecord.SaveData(doc));
    }
    ret.AppendChild(periodRecords);
    XmlElement missionsInProgress = doc.CreateElement("MissionsInProgress");
    foreach(ScheduledMissionBase schedMsn in _missionsInProgress) {
      // Missions in progress are saved, but the queue _missionsInProgressToFetchOrder is not.
      missionsInProgress.AppendChild(schedMsn.SaveData(doc));
    }
    ret.AppendChild(missionsInProgress);
    XmlElement missionsScrubbedAndPostponedForXDays = doc.CreateElement("MissionsScrubbedAndPostponedForXDays");
    foreach (ScheduledMissionToLaunch schedMsnToLaunch in _missionsScrubbedAndPostponedForXDays) {
      // The postponed missions are saved first, and their fetch index is written right after them.
      missionsScrubbedAndPostponedForXDays.AppendChild(schedMsnToLaunch.SaveData(doc));
    }
    ret.AppendChild(missionsScrubbedAndPostponedForXDays);
    XmlElement nextMissionScrubbedAndPostponedForXDaysToFetchIndex = doc.CreateElement("NextMissionScrubbedAndPostponedForXDaysToFetchIndex");
    nextMissionScrubbedAndPostponedForXDaysToFetchIndex.InnerText = _nextMissionScrubbedAndPostponedForXDaysToFetchIndex.ToString();
    ret.AppendChild(nextMissionScrubbedAndPostponedForXDaysToFetchIndex);
    // tasks achieved
    XmlElement tasksAchieved = doc.CreateElement("TasksAchieved");
    foreach (TaskAchieved taskAchieved in _tasksAchieved) {
      // Each TaskAchieved writes its own element.
      tasksAchieved.AppendChild(taskAchieved.SaveData(doc));
    }
    ret.AppendChild(tasksAchieved);
    // permanent mission components
    XmlElement missionStepPermanentMissionComponents = doc.CreateElement("MissionStepPermanentMissionComponents");
    foreach (MissionStepPermanentMissionComponent missionStepPermanentMissionComponent in _permanentMissionComponents) {
      // Each permanent mission component serializes itself.
      missionStepPermanentMissionComponents.AppendChild(missionStepPermanentMissionComponent.SaveData(doc));
    }
    ret.AppendChild(missionStepPermanentMissionComponents);
    XmlElement personnelGroups = doc.CreateElement("PersonnelGroups");
    // Walks exactly NUM_PERSONNEL_GROUPS (3) slots; the array starts filled with nulls, so all
    // three groups must be assigned before saving or the SaveData call throws.
    for (int idx = 0; idx < NUM_PERSONNEL_GROUPS; idx++) {
      personnelGroups.AppendChild(_personnelGroups[idx].SaveData(doc));
    }
    ret.AppendChild(personnelGroups);
    XmlElement dismissedEmployees = doc.CreateElement("DismissedEmployees");
    // Dismissed, failed-training, fallen, resigning and retiring people are each kept in their own
    // container element.
    foreach (DismissedEmployee dismissedEmployee in _dismissedEmployees) {
      dismissedEmployees.AppendChild(dismissedEmployee.SaveData(doc));
    }
    ret.AppendChild(dismissedEmployees);
    XmlElement failedBasicTrainingEmployees = doc.CreateElement("FailedBasicTrainingEmployees");
    foreach (FailedBasicTrainingEmployee failedBasicTrainingEmployee in _failedBasicTrainingEmployees) {
      failedBasicTrainingEmployees.AppendChild(failedBasicTrainingEmployee.SaveData(doc));
    }
    ret.AppendChild(failedBasicTrainingEmployees);
    XmlElement fallenAstronauts = doc.CreateElement("FallenAstronauts");
    foreach (FallenAstronaut fallenAstronaut in _fallenAstronauts) {
      fallenAstronauts.AppendChild(fallenAstronaut.SaveData(doc));
    }
    ret.AppendChild(fallenAstronauts);
    XmlElement resigningEmployees = doc.CreateElement("ResigningEmployees");
    foreach (ResigningEmployee resigningEmployee in _resigningEmployees) {
      resigningEmployees.AppendChild(resigningEmployee.SaveData(doc));
    }
    ret.AppendChild(resigningEmployees);
    XmlElement retiringEmployees = doc.CreateElement("RetiringEmployees");
    foreach (RetiringEmployee retiringEmployee in _retiringEmployees) {
      retiringEmployees.AppendChild(retiringEmployee.SaveData(doc));
    }
    ret.AppendChild(retiringEmployees);
    XmlElement spaceComplexShowBuildingsButtonActive = doc.CreateElement("SpaceComplexShowBuildingsButtonActive");
    // bool.ToString() writes "True" or "False".
    spaceComplexShowBuildingsButtonActive.InnerText = _spaceComplexShowBuildingsButtonActive.ToString();
    ret.AppendChild(spaceComplexShowBuildingsButtonActive);
    XmlElement spaceCenterBuildingsStates = doc.CreateElement("SpaceCenterBuildingsStates");
    // ElementAt walks Values from the start on each call, so n buildings take about n²/2
    // enumeration steps; the building-type keys are not written separately.
    for (int idx = 0; idx < _spaceCenterBuildingStates.Values.Count; idx++) {
      spaceCenterBuildingsStates.AppendChild(_spaceCenterBuildingStates.Values.ElementAt(idx).SaveData(doc));
    }
    ret.AppendChild(spaceCenterBuildingsStates);
    XmlElement instructionMessagesAcknowledged = doc.CreateElement("InstructionMessagesAcknowledged");
    // Set order decides the child order here too.
    foreach (string instructionMsgAcknowledged in _instructionMessagesAcknowledged) {
      XmlElement instructionMsgAcknowledgedEl = doc.CreateElement("InstructionMessageAcknowledged");
      instructionMsgAcknowledgedEl.InnerText = instructionMsgAcknowledged;
      instructionMessagesAcknowledged.AppendChild(instructionMsgAcknowledgedEl);
    }
    ret.AppendChild(instructionMessagesAcknowledged);
    XmlElement lastProgramManagementScreensOpenedPerProgram = doc.CreateElement("LastProgramManagementScreensOpenedPerProgram");
    // The key is split into its two ID strings and written as attributes instead of calling
    // ProgramID.SaveData.
    foreach (KeyValuePair<ProgramID, ProgramManagementScreenTypeT> pairProgrammManagementScreenType in _lastProgramManagementScreensOpenedPerProgram) {
      XmlElement screenTypeForPgmEl = doc.CreateElement("LastProgramManagementScreensOpened");
      screenTypeForPgmEl.SetAttribute("PgmCtgID", pairProgrammManagementScreenType.Key.PgmCtgID);
      screenTypeForPgmEl.SetAttribute("PgmID", pairProgrammManagementScreenType.Key.PgmID);
      // The screen type is stored as its enum member name.
      screenTypeForPgmEl.SetAttribute("ProgramManagementScreenType", pairProgrammManagementScreenType.Value.ToString());
      lastProgramManagementScreensOpenedPerProgram.AppendChild(screenTypeForPgmEl);
    }
    ret.AppendChild(lastProgramManagementScreensOpenedPerProgram);
    XmlElement numberOfSeasonsElapsed = doc.CreateElement("NumberOfSeasonsElapsed");
    numberOfSeasonsElapsed.InnerText = _numberOfSeasonsElapsed.ToString();
    ret.AppendChild(numberOfSeasonsElapsed);
    XmlElement prestigePointsInLastBudgetReview = doc.CreateElement("PrestigePointsInLastBudgetReview");
    prestigePointsInLastBudgetReview.InnerText = _prestigePointsInLastBudgetReview.ToString();
    ret.AppendChild(prestigePointsInLastBudgetReview);
    XmlElement yearWhenLastBatchOfEmployeesWereHired = doc.CreateElement("YearWhenLastBatchOfEmployeesWereHired");
    // One attribute per employee type, read by casting the enum to an index; this assumes SET,
    // MISSIONCONTROL and ASTRONAUTS map inside 0..2, the array's length.
    yearWhenLastBatchOfEmployeesWereHired.SetAttribute("SET", _yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.SET].ToString());
    yearWhenLastBatchOfEmployeesWereHired.SetAttribute("MISSIONCONTROL", _yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.MISSIONCONTROL].ToString());
    yearWhenLastBatchOfEmployeesWereHired.SetAttribute("ASTRONAUTS", _yearWhenLastBatchOfEmployeesWereHired[(int)PersonnelManager.EmployeeTypeT.ASTRONAUTS].ToString());
    ret.AppendChild(yearWhenLastBatchOfEmployeesWereHired);
    XmlElement longTermCampaignObjectives = doc.CreateElement("LongTermCampaignObjectives");
    // Long-term and short-term objectives go into separate containers, so which list each
    // objective came from is kept in the save.
    foreach (CampaignObjective longTermCampaignObj in _longTermCampaignObjectives) {
      longTermCampaignObjectives.AppendChild(longTermCampaignObj.SaveData(doc));
    }
    ret.AppendChild(longTermCampaignObjectives);
    XmlElement shortTermCampaignObjectives = doc.CreateElement("ShortTermCampaignObjectives");
    foreach (CampaignObjective shortTermCampaignObj in _shortTermCampaignObjectives) {
      shortTermCampaignObjectives.AppendChild(shortTermCampaignObj.SaveData(doc));
    }
    ret.AppendChild(shortTermCampaignObjectives);
    XmlElement defRocketsForAllMsnCnfgs = doc.CreateElement("DefaultRocketsForAllMsnCnfgs");
    foreach (KeyValuePair<MissionConfigurationID, DefaultRocketsForMsnCnfg> pairIDValue in _defaultRocketsForAllMsnCnfgs) {
      // Only each value's own SaveData output is appended; the dictionary key is not written.
      defRocketsForAllMsnCnfgs.AppendChild(pairIDValue.Value.SaveData(doc));
    }
    ret.AppendChild(defRocketsForAllMsnCnfgs);
    XmlElement chancesForTriggeringGoodRandomEvents = doc.CreateElement("ChancesForTriggeringGoodRandomEvents");
    // The three event-chance floats use culture-dependent ToString, like _funds.
    chancesForTriggeringGoodRandomEvents.InnerText = _chancesForTriggeringGoodRandomEvents.ToString();
    ret.AppendChild(chancesForTriggeringGoodRandomEvents);
    XmlElement chancesForTriggeringBadRandomEvents = doc.CreateElement("ChancesForTriggeringBadRandomEvents");
    chancesForTriggeringBadRandomEvents.InnerText = _chancesForTriggeringBadRandomEvents.ToString();
    ret.AppendChild(chancesForTriggeringBadRandomEvents);
    XmlElement chancesForTriggeringDecisionEvents = doc.CreateElement("ChancesForTriggeringDecisionEvents");
    chancesForTriggeringDecisionEvents.InnerText = _chancesForTriggeringDecisionEvents.ToString();
    ret.AppendChild(chancesForTriggeringDecisionEvents);
    XmlElement maxNumLaunchesAllowedThisSeason = doc.CreateElement("MaxNumLaunchesAllowedThisSeason");
    maxNumLaunchesAllowedThisSeason.InnerText = _maxNumLaunchesAllowedThisSeason.ToString();
    ret.AppendChild(maxNumLaunchesAllowedThisSeason);
    // These four objects write their own elements, whose names they choose, directly under
    // "Player" without a container.
    ret.AppendChild(_missionComponentsUnavailable.SaveData(doc));
    ret.AppendChild(_fixedCostsMultiplier.SaveData(doc));
    ret.AppendChild(_RDResultsMultiplier.SaveData(doc));
    ret.AppendChild(_museumRecords.SaveData(doc));
    // The element is returned without being appended to doc; the caller attaches it.
    return ret;
  }
}
