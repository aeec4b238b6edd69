/*
 * Opens a rocket program after confirmation, then offers follow-up navigation. OnClick looks up
 * the creation cost and shows either a not-enough-funds notice or a yes/no question.
 * OnYesButtonClicked opens the program using the cost stored by OnClick, so OnClick must run
 * first. Depending on the entry's action type, the player is then asked whether to go to rocket
 * management, or to choose between the management screen and assigning the rocket to the mission.
 */
using UnityEngine;

public class HQOpnRckPgmOpnPgmButtonER : WidgetEventReceiver {
    public HQMngeMsnCmpEntry HQMngeMsnCmpEntry;

    private float _rocketCreationCost;

    private void OnClick() {
        // The cost is kept in a field because the Yes handler charges this same value later,
        // without looking it up again.
        _rocketCreationCost = GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentCreationCost(HQMngeMsnCmpEntry.MissionComponentID);
        // The comparison is strictly less-than, so funds exactly equal to the cost are enough. For
        // example, funds of 500 against a cost of 600 show the notice.
        if ( GamePlayerScriptRef.Player.Funds < _rocketCreationCost ) {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "INFORMATION" ), GameWorldScriptRef.GetCommonGameWorldOrUIString( "NOT_ENOUGH_FUNDS_ROCKET_PROGRAM" ), OnOKButtonClicked, true );
        } else {
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "CONFIRMATION" ), GameWorldScriptRef.GetCommonGameWorldOrUIString( "OPEN_ROCKET_PROGRAM_QUESTION" ), GameWorldScriptRef, OnYesButtonClicked, OnNoButtonClicked, true, false );
        }
    }

    private void OnOKButtonClicked() {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

    private void OnYesButtonClicked() {
        Player player = GamePlayerScriptRef.Player;
        player.OpenRocketProgramAndAddMissionComponents( _rocketCreationCost, HQMngeMsnCmpEntry.MissionComponentID, GameWorldScriptRef.MissionComponentsManagerRef, GameWorldScriptRef.ProgramsManagerRef );
        // Only these two action types lead to a follow-up popup.
        if ( HQMngeMsnCmpEntry.OpenRocketProgramButtonActionType == HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT.OpenProgram ) {
            // The topmost overlay is closed before the follow-up question is stacked on the base
            // screen.
            SceneOrchestratorScriptRef.RemoveTopmostOverlay();
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "CONFIRMATION" ), GameWorldScriptRef.GetCommonGameWorldOrUIString( "REDIRECT_ROCKET_MANAGEMENT" ), GameWorldScriptRef, OnGoToRocketManagementYesButtonClicked, OnGoToRocketManagementNoButtonClicked, true, false );
        } else if ( HQMngeMsnCmpEntry.OpenRocketProgramButtonActionType == HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT.OpenAndSelectProgram ) {
            SceneOrchestratorScriptRef.RemoveTopmostOverlay();
            // Reliability is shown as a percentage with one decimal place, between the two
            // translated sentences.
            string message = GameWorldScriptRef.GetCommonGameWorldOrUIString( "ROCKET_PGM_OPENED_CURR_REL" ) + " " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(player.GetMissionComponentCurrReliability(HQMngeMsnCmpEntry.MissionComponentID)) + " . " + GameWorldScriptRef.GetCommonGameWorldOrUIString("DO_YOU_WANT_TO_BE_REDIRECTED_ROCKET_MNGE_SCREEN");
            // The first label leads to OnGoToRocketManagementYesButtonClicked and the second to
            // OnAssignRocketOptionSelected.
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "CONFIRMATION" ), message, GameWorldScriptRef.GetCommonGameWorldOrUIString( "MANAGEMENT_SCREEN" ), GameWorldScriptRef.GetCommonGameWorldOrUIString( "MISSION_SCREEN" ), OnGoToRocketManagementYesButtonClicked, OnAssignRocketOptionSelected, true );
        }
    }

    private void OnNoButtonClicked() {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

    private void OnGoToRocketManagementYesButtonClicked() {
        // The owning mission configuration overlay is found through whichever list overlay is set;
        // it may be null, so the rocket is assigned only when one exists.
        HQMsnCnfgsOverlay hqMsnCnfgsOverlay = null;
        if ( HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay != null ) {
            hqMsnCnfgsOverlay = HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay.HQMsnCnfgsOverlay;
        } else if ( HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay != null ) {
            hqMsnCnfgsOverlay = HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay.HQMsnCnfgsOverlay;
        }
        if ( hqMsnCnfgsOverlay != null ) {
            hqMsnCnfgsOverlay.SetRocket(HQMngeMsnCmpEntry.LaunchIndex, HQMngeMsnCmpEntry.MissionComponentID);
        }
        // Two overlays are removed from the top before the list is reopened showing rockets only.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        SceneOrchestratorScriptRef.AddHQMngeMsnCmpsListOverlayToBaseScreen( HQOpnRckPgmMngeMsnCmpsListOverlay.ManageMissionComponentsListType.RocketsOnly );
    }

    private void OnGoToRocketManagementNoButtonClicked() {
        // A refresh follows so the list reflects the newly opened program. It requires
        // HQOpnRckPgmMngeMsnCmpListOverlay to be set on the entry.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay.ForceRefreshScreen();
    }

    private void OnAssignRocketOptionSelected() {
        HQMsnCnfgsOverlay hqMsnCnfgsOverlay = null;
        if ( HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay != null ) {
            hqMsnCnfgsOverlay = HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay.HQMsnCnfgsOverlay;
        } else if ( HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay != null ) {
            hqMsnCnfgsOverlay = HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay.HQMsnCnfgsOverlay;
        }
        // There is no null check on this path, so one of the two list overlays on the entry must
        // be set and must expose a configuration overlay.
        hqMsnCnfgsOverlay.SetRocket(HQMngeMsnCmpEntry.LaunchIndex, HQMngeMsnCmpEntry.MissionComponentID);
        // Two overlays are removed from the top of the stack after the rocket is assigned.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

}
