/// <summary>
/// Explains why a rocket program cannot be opened. If the vehicle assembly building is still at
/// state 0, the message asks for it to be built. Otherwise the checks run in order: capacity
/// reached with no VAB upgrade left means close a program; capacity reached but the rocket type is
/// supported means upgrade the VAB; capacity reached and the type is unsupported gets both notes;
/// an unsupported type alone means upgrade. Redirect cases show a yes/no popup, where Yes pops the
/// current scene and No removes the popup. The other cases show an OK popup that removes itself.
/// </summary>
public class HQOpnRckPgmOpnCannotOpnButtonER : WidgetEventReceiver {

    public HQMngeMsnCmpEntry HQMngeMsnCmpEntry;

    private float _rocketCreationCost;

    private void OnClick() {
        Player player = GamePlayerScriptRef.Player;
        string message = string.Empty;
        bool redirectToRocketMnge = false;
        if ( player.GetSpaceCenterBuildingState( SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding ).CurrentStateIndexNumber == 0) {
            message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "VAB_MUST_BE_CONSTRUCTED_FIRST" );
            redirectToRocketMnge = true;
        } else {
            bool maxRocketProgramsReached = !player.CanOpenNewRocketProgramWithoutExceedingMaxCapacity( GameWorldScriptRef.SpaceComplexDataManagerRef );
            bool canOpenRocketIgnoringMaxCapacity = player.CanOpenRocketProgramFromType( HQMngeMsnCmpEntry.RocketType, GameWorldScriptRef.SpaceComplexDataManagerRef );
            bool vabCanBeUpgraded = player.GetSpaceCenterBuildingState( SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding ).CurrentStateIndexNumber < GameWorldScriptRef.SpaceComplexDataManagerRef.GetMaxStateIndexNumber( SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding );
            if ( maxRocketProgramsReached && !vabCanBeUpgraded ) {
                message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "MAX_CAPACITY_ROCKET_PGMS_REACHED" ) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString( "CLOSE_ROCKET_PROGRAM_FIRST" );
            } else if ( maxRocketProgramsReached && canOpenRocketIgnoringMaxCapacity ) {
                message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "MAX_CAPACITY_ROCKET_PGMS_REACHED" ) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString( "UPGRADE_VAB_FIRST_NEW_PGMS" );
                redirectToRocketMnge = true;
            } else if ( maxRocketProgramsReached && !canOpenRocketIgnoringMaxCapacity ) {
                message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "VAB_DOESN_T_SUPPORT_LAUNCHERS" ) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString( "ON_TOP_OF_THAT_MAX_CAPACITY_ROCKET_PGMS_REACHED" ) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString( "UPGRADE_VAB_FIRST" );
                redirectToRocketMnge = true;
            } else if ( !canOpenRocketIgnoringMaxCapacity ) {
                message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "VAB_DOESN_T_SUPPORT_LAUNCHERS" ) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString( "UPGRADE_VAB_FIRST" );
                redirectToRocketMnge = true;
            }
        }
        if ( redirectToRocketMnge ) {
            message = message + "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString( "REDIRECTED_TO_BUILD_UPGRADE_VAB" );
            SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "CONFIRMATION" ), message, GameWorldScriptRef, OnYesButtonClicked, OnNoButtonClicked, true, false );
        } else {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString( "INFORMATION" ), message, OnOKButtonClicked, true );
        }
    }

    private void OnYesButtonClicked() {
        SceneOrchestratorScriptRef.PopScene( true, true );
    }

    private void OnNoButtonClicked() {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

    private void OnOKButtonClicked() {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

}
