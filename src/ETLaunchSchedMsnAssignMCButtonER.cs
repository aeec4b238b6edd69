/*
 * Handles a click that opens the mission-control assignment overlay for the scheduled mission
 * shown by the linked launch overlay. The new overlay is stored back on that launch overlay.
 */
using UnityEngine;

public class ETLaunchSchedMsnAssignMCButtonER : WidgetEventReceiver
{
    public ETLaunchSchedMsnsOverlay ETLaunchSchedMsnsOverlayRef;


    private void OnClick()
    {
        ScheduledMissionBase currScheduledMission = ETLaunchSchedMsnsOverlayRef.CurrScheduledMission;

        // The overlay layout path comes from the mission-control layout ID of the mission's
        // configuration, which is found by category, program and configuration IDs.
        string missionControlOverlayLayout = SceneOrchestratorScriptRef.GetVABAssignmentsOverlayMissionControlPath(GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(currScheduledMission.PgmCtgID, currScheduledMission.PgmID, currScheduledMission.MsnCnfgID), false);

        // The returned overlay is kept on the launch overlay so that it can be reached later. The
        // assignments target the mission's current season.
        ETLaunchSchedMsnsOverlayRef.VABAssignmentsOverlayScriptRef = SceneOrchestratorScriptRef.AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForSubsequentSeason,
                                                                                                                                       missionControlOverlayLayout, currScheduledMission.ID, currScheduledMission.PgmCtgID, currScheduledMission.PgmID, currScheduledMission.MsnCnfgID,
                                                                                                                                       currScheduledMission.CurrSeason, GameWorldScriptRef.MissionsConfigurationsManagerRef, false);
    }
}
