/*
 * Handles the proceed button of the mission components view. It computes the mission's total cost
 * with reductions, then either shows a not-enough-funds popup or opens the mission control
 * assignments overlay for the first season. Every identifier comes from the components overlay's
 * stored selection. This file only compares funds against the cost and does not deduct anything.
 */
using UnityEngine;

public class VABMsnCmpsProceedButtonER : WidgetEventReceiver
{
	public VABMsnCmpsOverlay VABMsnCmpsOverlayScript;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		var mcManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		var player = GamePlayerScriptRef.Player;
		var msn = player.GetScheduledOrInProgressMission(VABMsnCmpsOverlayScript.SelectedSchedMsnID);
		
		var cost = mcManager.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(VABMsnCmpsOverlayScript.SelectedPgmCtgID,
		                                                                                    VABMsnCmpsOverlayScript.SelectedPgmID,
		                                                                                    VABMsnCmpsOverlayScript.SelectedMsnCnfgID,
		                                                                                    msn.AssignedRocketsIDs,
		                                                                                    player);
		
		// Only strictly fewer funds block the step. For example, funds of 100 against a cost of
		// 100 still proceed.
		if (player.Funds < cost)
		{
			DisplayNotEnoughFundsDialog(cost);
		}
		else
		{
			Proceed();
		}
	}
	
	private void DisplayNotEnoughFundsDialog(float cost)
	{
		// The message ends with the cost, formatted as money with one decimal place, followed by a
		// full stop.
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_FUNDS_TO_ASSEMBLE_MISSION") + " " +
		                                                                     StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(cost) + ".",
		                                                                     OnNotEnoughFundsPopupOKButtonClicked,
		                                                                     false);
	}
	
	void OnNotEnoughFundsPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	private void Proceed()
	{
		// The components overlay is removed before the assignments overlay is added, so the new
		// overlay takes its place.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// The configuration's mission control layout ID is turned into the path of the assignments
		// layout to load.
		var missionControlLayoutPath = SceneOrchestratorScriptRef.GetVABAssignmentsOverlayMissionControlPath(GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(VABMsnCmpsOverlayScript.SelectedPgmCtgID,
		                                                                                                                                                                                                                           VABMsnCmpsOverlayScript.SelectedPgmID,
		                                                                                                                                                                                                                           VABMsnCmpsOverlayScript.SelectedMsnCnfgID),
																																						 false);
		
		// The back flag is forwarded so back behaves the same way from the assignments overlay.
		SceneOrchestratorScriptRef.AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason,
		                                                                missionControlLayoutPath,
		                                                                VABMsnCmpsOverlayScript.SelectedSchedMsnID,
		                                                                VABMsnCmpsOverlayScript.SelectedPgmCtgID,
		                                                                VABMsnCmpsOverlayScript.SelectedPgmID,
		                                                                VABMsnCmpsOverlayScript.SelectedMsnCnfgID,
		                                                                VABMsnCmpsOverlayScript.SelectedSeason,
		                                                                GameWorldScriptRef.MissionsConfigurationsManagerRef,
		                                                                VABMsnCmpsOverlayScript.MustPopSceneWhenBackButtonIsPressed);
	}
}
