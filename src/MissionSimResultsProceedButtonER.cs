/*
 * Proceed button after a mission outcome, choosing the next step in the same order as the R&D
 * results proceed button.
 */
using UnityEngine;

public class MissionSimResultsProceedButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        Player player = GamePlayerScriptRef.Player;
        // A mission in progress is offered first, then a scheduled or postponed one. With neither,
        // the turn ends.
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
