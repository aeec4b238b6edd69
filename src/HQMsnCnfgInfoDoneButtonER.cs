using UnityEngine;

public class HQMsnCnfgInfoDoneButtonER : WidgetEventReceiver
{
    // No possibility of being delegated to InterEngagement, as it is only intended to be shown Intra a PlayerProgression
    // Season in a PlayerProgression.
    public MsnCnfgInfoOverlay MsnCnfgInfoOverlayScriptRef;

    private void OnClick()
    {
        // After simulation results, the next screen depends on the player's state: resume a
        // mission in progress, launch a scheduled or postponed one, or end the turn.
        if (MsnCnfgInfoOverlayScriptRef.ScreenUsageType == MsnCnfgInfoOverlay.ScreenUsageT.AsMissionSimResults)
        {
            Player player = GamePlayerScriptRef.Player;

            if (player.HasMissionsInProgressToFetch())
            {
                SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.ResumeOngoingMission,
                    SceneOrchestratorGameLogic.BaseScreenTypeT.Intra);
            }
            else if (player.HasScheduledMissions() || player.HasMissionsScrubbedAndPostponedForXDaysToFetch())
            {
                SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.LaunchMission,
                    SceneOrchestratorGameLogic.BaseScreenTypeT.Intra);            
            }
            else
            {
                SceneOrchestratorScriptRef.EndTurnAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorldScriptRef, PBEMManagerScriptRef,
                    SceneOrchestratorGameLogic.BaseScreenTypeT.Intra);
            }
        }
        else
        {
            // In any other use, it only closes the overlay.
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        }
    }
}
