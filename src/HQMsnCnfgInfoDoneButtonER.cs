/*
 * Handles the Done button of the mission configuration info overlay. When the overlay shows
 * mission simulation results, the click moves play on instead of just closing the overlay. It
 * resumes an ongoing mission if one needs fetching. Otherwise it launches if missions are
 * scheduled or postponed ones await fetching. Failing both, it ends the turn. In any other usage
 * the click only closes the topmost overlay.
 */
using UnityEngine;

public class HQMsnCnfgInfoDoneButtonER : WidgetEventReceiver
{
    // No possibility of being delegated to InterEngagement, as it is only intended to be shown Intra a PlayerProgression
    // Season in a PlayerProgression.
    public MsnCnfgInfoOverlay MsnCnfgInfoOverlayScriptRef;

    private void OnClick()
    {
        if (MsnCnfgInfoOverlayScriptRef.ScreenUsageType == MsnCnfgInfoOverlay.ScreenUsageT.AsMissionSimResults)
        {
            Player player = GamePlayerScriptRef.Player;

            // The checks run in this order, so an ongoing mission takes precedence over scheduled
            // ones; each path passes 1 as the overlay count.
            if (player.HasMissionsInProgressToFetch())
            {
                SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.ResumeOngoingMission,
                    1);
            }
            else if (player.HasScheduledMissions() || player.HasMissionsScrubbedAndPostponedForXDaysToFetch())
            {
                SceneOrchestratorScriptRef.AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.LaunchMission,
                    1);            
            }
            else
            {
                SceneOrchestratorScriptRef.EndTurnAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorldScriptRef, PBEMManagerScriptRef,
                    1);
            }
        }
        else
        {
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        }
    }
}
