/*
 * Resume button for a mission already in progress. It shows the same monitor-or-skip popup as the
 * launch button, then re-enters the mission simulation at the mission's current season.
 */
using UnityEngine;

public class ETLaunchSchedMsnResumeMissionButtonER : WidgetEventReceiver
{
    public ETLaunchSchedMsnsOverlay ETLaunchSchedMsnsOverlayRef;


    private void OnClick()
    {
        Debug.Log("Resuming mission.");

        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MONITOR_FROM_MC_OR_SKIP_TO_OUTCOME"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MONITOR_FROM_MC"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SKIP_TO_OUTCOME"),
                                                                                new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopUpFollowFromMCOptionSelected), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopUpSkipToOutcomeOptionSelected), true);
    }

    private void OnMessagePopUpFollowFromMCOptionSelected()
    {
        ResumeMissionCommon(true);
    }

    private void OnMessagePopUpSkipToOutcomeOptionSelected()
    {
        ResumeMissionCommon(false);
    }

    private void ResumeMissionCommon(bool runMissionFromInsideMissionControl)
    {
        Player player = GamePlayerScriptRef.Player;
        // Assumes the overlay holds a ScheduledMissionInProgress, as its resume mode loads. Unlike
        // a launch, no in-progress record is added here.
        ScheduledMissionInProgress schedMsn = ETLaunchSchedMsnsOverlayRef.CurrScheduledMission as ScheduledMissionInProgress;

        // Passes the stored CurrSeason instead of 1, so the simulation continues from the season
        // reached. False takes the place of the postponement value that a launch reads from the
        // mission.
        SceneOrchestratorScriptRef.ChangeSceneMissionSim(schedMsn, schedMsn.ID, schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID, schedMsn.CurrSeason, schedMsn.AssignedRocketsIDs, false,
                                                         schedMsn.ProgramCategoryGroupID, 0, GameWorldScriptRef.spmRandom, runMissionFromInsideMissionControl);
    }
}
