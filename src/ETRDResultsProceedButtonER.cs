/*
 * Proceed button after the R&D results. It opens the launch overlay in resume mode if a mission is
 * in progress, else in launch mode if a scheduled or postponed mission exists, else ends the turn.
 */
using UnityEngine;

public class ETRDResultsProceedButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        Player player = GamePlayerScriptRef.Player;
        // The checks run in order, so a mission in progress is offered before any new launch.
        if(player.HasMissionsInProgressToFetch())
        {
            SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.ResumeOngoingMission, 1);
        }
        else if(player.HasScheduledMissions() || player.HasMissionsScrubbedAndPostponedForXDaysToFetch())
        {
            SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.LaunchMission, 1);
        }
        else
        {
            SceneOrchestratorScriptRef.EndTurnAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorldScriptRef, PBEMManagerScriptRef, 1);
        }
    }
}
