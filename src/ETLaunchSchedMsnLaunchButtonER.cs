/*
 * A launch button that asks the player, through a two-option popup, whether to monitor the mission
 * from mission control or skip to its outcome. It then starts the mission simulation for the
 * scheduled mission shown by the linked overlay. Both popup callbacks call one shared launch
 * routine and pass only that choice.
 */
using UnityEngine;

public class ETLaunchSchedMsnLaunchButtonER : WidgetEventReceiver
{
    public ETLaunchSchedMsnsOverlay ETLaunchSchedMsnsOverlayRef;


    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MONITOR_FROM_MC_OR_SKIP_TO_OUTCOME"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MONITOR_FROM_MC"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SKIP_TO_OUTCOME"),
                                                                                new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopUpFollowFromMCOptionSelected), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopUpSkipToOutcomeOptionSelected), true);
    }

    private void OnMessagePopUpFollowFromMCOptionSelected()
    {
        LaunchMissionCommon(true);
    }

    private void OnMessagePopUpSkipToOutcomeOptionSelected()
    {
        LaunchMissionCommon(false);
    }

    /// <summary>
    /// The flag records the popup choice: true to monitor from mission control, false to skip to
    /// the outcome.
    /// </summary>
    private void LaunchMissionCommon(bool runMissionFromInsideMissionControl)
    {
        Player player = GamePlayerScriptRef.Player;
        // Assumes the overlay's current mission is a ScheduledMissionToLaunch. The as-cast yields
        // null for any other type.
        ScheduledMissionToLaunch schedMsn = ETLaunchSchedMsnsOverlayRef.CurrScheduledMission as ScheduledMissionToLaunch;
        int totalSeasons = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationDurationInSeasons(schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID);


        // Only missions lasting more than one season are registered with the player as in
        // progress, along with their layout IDs and assigned rockets. A one-season mission goes
        // straight to simulation.
        if (totalSeasons > 1)
        {
            string missionControlLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID);
            string flightCrewLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID);

            player.AddMissionInProgress(schedMsn.ID, schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID,
                                        totalSeasons, missionControlLayoutID, flightCrewLayoutID,
                                        GameWorldScriptRef.MissionAssignmentsManagerRef, schedMsn.AssignedRocketsIDs);
        }

        // A fresh launch always starts the simulation at season 1. It also passes the mission's
        // postponement value and the game world's shared random generator.
        SceneOrchestratorScriptRef.ChangeSceneMissionSim(schedMsn, schedMsn.ID, schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID, 1, schedMsn.AssignedRocketsIDs, schedMsn.MissionAlreadyPostponedForXDays,
                                                         schedMsn.ProgramCategoryGroupID, 0, GameWorldScriptRef.spmRandom, runMissionFromInsideMissionControl);
    }
}
