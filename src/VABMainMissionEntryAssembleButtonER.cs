/*
 * Opens the assignments overlay for a VAB mission entry as a first-season mission control
 * assignment. It uses the overlay path for the configuration's mission control layout and passes
 * the mission's current season.
 */
using UnityEngine;

public class VABMainMissionEntryAssembleButtonER : WidgetEventReceiver
{
    public VABMainMissionEntry VABMainMissionEntry;

    void OnClick()
    {
        Debug.Log("Assemble mission");

        ScheduledMissionBase scheduledMission = VABMainMissionEntry.ScheduledMission;

        string layoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(scheduledMission.PgmCtgID, scheduledMission.PgmID, scheduledMission.MsnCnfgID);
        string missionControlPath = SceneOrchestratorScriptRef.GetVABAssignmentsOverlayMissionControlPath(layoutID, false);
        // This button always starts with mission control, never with flight crew.
        SceneOrchestratorScriptRef.AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason, missionControlPath, scheduledMission.ID, scheduledMission.PgmCtgID, scheduledMission.PgmID, scheduledMission.MsnCnfgID, scheduledMission.CurrSeason, GameWorldScriptRef.MissionsConfigurationsManagerRef, false);
    }
}
