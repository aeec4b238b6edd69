/*
 * Handles the back button on the VAB assignments screen. It always removes the two topmost
 * overlays first. For the first-season mission control screen, it then pops the scene when the
 * overlay asks for it. For the first-season flight crew screen, it reopens the mission control
 * screen with the same selections, so back steps from flight crew to mission control.
 */
using UnityEngine;

public class VABAssignmentsBackButtonER : WidgetEventReceiver 
{

	public VABAssignmentsOverlay VABAssignmentsOverlay;
	
	void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		if (VABAssignmentsOverlay.AssignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason)
		{
			if (VABAssignmentsOverlay.MustPopSceneWhenBackButtonIsPressed)
			{
				SceneOrchestratorScriptRef.PopScene(true, true);	
			}
		}
		
		if (VABAssignmentsOverlay.AssignmentsOverlayType == VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForFirstSeason)
		{
			string missionControlViewPath = 
				SceneOrchestratorScriptRef.GetVABAssignmentsOverlayMissionControlPath(
					GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(VABAssignmentsOverlay.SelectedPgmCtgID, VABAssignmentsOverlay.SelectedPgmID, VABAssignmentsOverlay.SelectedMsnCnfgID), false);
			
			// Season 1 is passed because this branch handles only the first-season flight crew
			// screen; the pop-scene flag is carried over so a later back press behaves the same.
			SceneOrchestratorScriptRef.AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason, missionControlViewPath, 
				VABAssignmentsOverlay.SelectedSchedMsnID, VABAssignmentsOverlay.SelectedPgmCtgID, VABAssignmentsOverlay.SelectedPgmID, VABAssignmentsOverlay.SelectedMsnCnfgID, 1, 
				GameWorldScriptRef.MissionsConfigurationsManagerRef, VABAssignmentsOverlay.MustPopSceneWhenBackButtonIsPressed);
		}
	}
}
