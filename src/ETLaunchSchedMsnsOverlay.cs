/*
 * Overlay that shows one mission at a time during the launch phase, in one of two modes chosen by
 * SetValues before Initialize. One mode launches the next scheduled or postponed mission; the
 * other resumes the next mission in progress. RefreshScreen loads the mission into
 * _currScheduledMission and fills the image, name, success probability and prestige widgets from
 * the mission configuration. Button receivers read CurrScheduledMission and call
 * ForceRefreshScreen after changes. In resume mode, Update rechecks every frame whether the resume
 * button may be enabled.
 */
using System.Collections.Generic;
using Tools.Extensions;
using UnityEngine;

public class ETLaunchSchedMsnsOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// LaunchMission is the field default, so the overlay runs in launch mode if SetValues is never
    /// called.
    /// </summary>
    public enum LaunchSchedMsnsOverlayType
    {
        LaunchMission = 0,
        ResumeOngoingMission
    }



    public UILabel TitleLabel;

    public UITexture MainSchedMsnImage;
    public UILabel MainSchedMsnNameLabel;
    public LightbarsGrid SuccessProbabilityLightbar;
    public UILabel SuccessProbabilityValue;

    public UILabel PrestigeEarnedLabel;
    public UILabel PrestigeEarnedValue;

    public UILabel PrestigeDeductedLabel;
    public UILabel PrestigeDeductedValue;

    public GameObject LaunchMissionButton;
    public GameObject ScrubMissionButton;
    public GameObject AssignFlightControllersButton;
    public GameObject ResumeMissionButtonGO;


    /// <summary>
    /// The mission on display, replaced on each refresh and read by the button receivers. Nothing
    /// in this class sets it before the first RefreshScreen.
    /// </summary>
    private ScheduledMissionBase _currScheduledMission;
    private LaunchSchedMsnsOverlayType _launchSchedMsnsOverlayType;
    /// <summary>
    /// Written from outside by the assign-controllers button receiver.
    /// </summary>
    private VABAssignmentsOverlay _vabAssignmentsOverlay;


    // Public accessors
    public ScheduledMissionBase CurrScheduledMission
    {
        get { return _currScheduledMission; }
    }

    public VABAssignmentsOverlay VABAssignmentsOverlayScriptRef
    {
        get { return _vabAssignmentsOverlay; }
        set { _vabAssignmentsOverlay = value; }
    }

    /// <summary>
    /// Always returns true, so the check in Initialize never stops initialization.
    /// </summary>
    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }

    /// <summary>
    /// Dispatches on the mode given to SetValues after the base refresh.
    /// </summary>
    protected override void RefreshScreen()
    {
        base.RefreshScreen();

        if(_launchSchedMsnsOverlayType == LaunchSchedMsnsOverlayType.LaunchMission)
            RefreshScreenLaunchMission();
        else if(_launchSchedMsnsOverlayType == LaunchSchedMsnsOverlayType.ResumeOngoingMission)
            RefreshScreenResumeOngoingMission();
    }

    private void RefreshScreenLaunchMission()
    {
        TitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("SCHEDULED_MISSION");

        Player player = GamePlayerScriptRef.Player;

        // A regular scheduled mission takes priority over one that was scrubbed and postponed. If
        // neither exists, the overlay closes itself.
        if(player.HasScheduledMissions() || player.HasMissionsScrubbedAndPostponedForXDaysToFetch())
        {   // Main Scheduled Mission
            if(player.HasScheduledMissions())
                _currScheduledMission = player.GetNextScheduledMission();
            else if(player.HasMissionsScrubbedAndPostponedForXDaysToFetch())
                _currScheduledMission = player.GetNextMissionScrubbedAndPostponedForXDays();

            UpdateMainSchedMsnImageLabelAndDescription();
        }
        else
        {
            // Replaces this overlay with an information popup whose OK button ends the turn.
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_MORE_MISSIONS_TO_LAUNCH"),
                                                                                 new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
        }
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        // With nothing left to launch, the turn ends from here.
        SceneOrchestratorScriptRef.EndTurnAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorldScriptRef, PBEMManagerScriptRef, 0);
    }

    private void RefreshScreenResumeOngoingMission()
    {
        Player player = GamePlayerScriptRef.Player;
        // Assumes at least one mission in progress; the proceed buttons check for one before
        // opening this mode.
        _currScheduledMission = player.GetNextMissionInProgress();
        string missionControlLayoutID = string.Empty;
        missionControlLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID);
        string flightCrewLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID);

        // Rebuilds the mission's assignment tables from each assigned employee's own slot record,
        // keyed by slot ID. A second employee with the same slot ID overwrites the first.
        List<Employee> allEmployeesAssignedToMission = player.GetAllEmployeesAssignedToMissionID(_currScheduledMission.ID);
        foreach(Employee emp in allEmployeesAssignedToMission)
        {
            int assignmentSpecialityIndex;
            // An astronaut counts as flight crew unless its assignment overlay type is a
            // mission-control one. The speciality index is then read from the flight-crew layout
            // or from the mission-control layout.
            bool isInFlightCrewSlot = emp.GetType() == typeof(AstronautEmployee) && !VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(emp.AssignmentOverlayTypeAssignedTo);
            GameWorldScriptRef.MissionAssignmentsManagerRef.GetSpecialityIndexForAssignmentSlot(isInFlightCrewSlot ? flightCrewLayoutID : missionControlLayoutID, emp.SlotIDAssignedTo, out assignmentSpecialityIndex);

            MissionPersonnelAssignmentSlot missionAssignmentSlot;
            // The check is on the exact type, so any employee that is not exactly an
            // AstronautEmployee goes to the MissionControlEmployee branch.
            if(emp.GetType() == typeof(AstronautEmployee))
            {
                AstronautEmployee astro = emp as AstronautEmployee;
                missionAssignmentSlot = new MissionPersonnelAssignmentSlot(PersonnelManager.EmployeeTypeT.ASTRONAUTS, astro.ID, assignmentSpecialityIndex);

                // Astronauts in mission-control slots are stored as flight controllers, and all
                // other astronauts as flight crew.
                if(!isInFlightCrewSlot)
                {
                    _currScheduledMission.AssignedFlightControllers[astro.SlotIDAssignedTo] = missionAssignmentSlot;
                }
                else
                {
                    _currScheduledMission.AssignedFlightCrew[astro.SlotIDAssignedTo] = missionAssignmentSlot;
                }
            }
            else
            {
                MissionControlEmployee missionControlEmp = emp as MissionControlEmployee;
                missionAssignmentSlot = new MissionPersonnelAssignmentSlot(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, missionControlEmp.ID, assignmentSpecialityIndex);

                _currScheduledMission.AssignedFlightControllers[missionControlEmp.SlotIDAssignedTo] = missionAssignmentSlot;
            }
        }

        // Example: a mission in its second of three seasons gets a title ending in ": 2/3".
        TitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_IN_PROGRESS_CURR_SEASON") + ": " + (_currScheduledMission as ScheduledMissionInProgress).CurrSeason + "/" + _currScheduledMission.TotalSeasons;


        // Resume mode hides launch and scrub and shows the assign and resume buttons. Resume
        // starts enabled only if every flight controller is assigned.
        LaunchMissionButton.SetActive(false);
        ScrubMissionButton.SetActive(false);
        AssignFlightControllersButton.SetActive(true);
        ResumeMissionButtonGO.SetActive(true);
        ResumeMissionButtonGO.GetComponent<UIButton>().isEnabled = ResumeMissionButtonMustBeEnabled();
        UpdateMainSchedMsnImageLabelAndDescription();
    }

    private bool ResumeMissionButtonMustBeEnabled()
    {
        Player player = GamePlayerScriptRef.Player;
        // Fetches the mission from the player by ID instead of using the cached object, so the
        // check reads the player's stored mission.
        ScheduledMissionBase schedMsn = player.GetScheduledOrInProgressMission(_currScheduledMission.ID);

        return schedMsn.AreAllFlightControllersAssigned(player, GameWorldScriptRef);
    }

    /// <summary>
    /// Must be called before Initialize, because Initialize runs the first refresh in this mode.
    /// </summary>
    public void SetValues(LaunchSchedMsnsOverlayType launchSchedMsnsOverlayType)
    {
        _launchSchedMsnsOverlayType = launchSchedMsnsOverlayType;
    }

    public override void Initialize()
    {
        base.Initialize();
        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        AmbientMusicManagerScriptRef.StopAllAudio();

        RefreshScreen();
    }

    protected override void Update()
    {
        base.Update();
        // Each frame resets the base screen's header to the end-of-season and launch texts.
        GameObject baseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0);
        baseScreen.GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("END_SEASON"), GameWorldScriptRef.GetCommonGameWorldOrUIString("LAUNCH_SCHEDULED_MISSIONS"), false, false, true);


        if(_launchSchedMsnsOverlayType == LaunchSchedMsnsOverlayType.ResumeOngoingMission)
        {
            // Polled every frame, so the button becomes enabled once the last flight controller is
            // assigned.
            ResumeMissionButtonGO.GetComponent<UIButton>().isEnabled = ResumeMissionButtonMustBeEnabled();
        }
    }

    private void UpdateMainSchedMsnImageLabelAndDescription()
    {
        // The texture arrives through a callback, so the image may change after the labels below
        // are set.
        AssetsProviderScriptRef.GetMissionConfigurationTexture(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID, (value) =>
        {
            MainSchedMsnImage.mainTexture = (Texture)value;
        });

        MissionsConfigurationsManager mcm = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        MainSchedMsnNameLabel.text = mcm.GetMissionConfigurationName(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID);

        // The probability is truncated to an int before both the lightbar and the one-decimal
        // text; for example, 87.9 becomes 87.
        int probabilityOfSuccess = (int)mcm.ComputeMissionProbabilityOfSuccess(GameWorldScriptRef.GamePlayerScriptRef.Player, _currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID, _currScheduledMission.AssignedRocketsIDs);
        SuccessProbabilityLightbar.UpdateLightBars(probabilityOfSuccess);
        SuccessProbabilityValue.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(probabilityOfSuccess);

        Player player = GamePlayerScriptRef.Player;
        // Prestige earned depends on goals and on how often the player has run this configuration.
        // The deducted value depends only on the configuration.
        PrestigeEarnedValue.text = mcm.GetPrestigeGrantedIncludingGoals(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID, player.GetMissionRunCount(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID), GameWorldScriptRef.GoalsManagerRef, player).ToString();
        PrestigeDeductedValue.text = mcm.GetPrestigeDeducted(_currScheduledMission.PgmCtgID, _currScheduledMission.PgmID, _currScheduledMission.MsnCnfgID).ToString();
    }
}
