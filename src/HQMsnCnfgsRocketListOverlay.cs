/*
 * Fills a scrollable grid with the rockets that can serve one launch of a mission configuration,
 * and lets the player pick one of them for that launch slot. SetValues must be called before
 * Initialize, because Initialize calls RefreshScreen and then PopulateList, which read the launch
 * information and payload that SetValues stores. Each grid entry gets a reference back to this
 * overlay, and entry buttons use the HQMsnCnfgsOverlay property to assign the chosen rocket.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQMsnCnfgsRocketListOverlay : HQRocketListOverlayBase {
    #region public inspector set variables

    public UILabel RequiredPayloadValueLabel;
    public UILabel PayloadMassValueLabel;
    public GameObject CategoryListGrid;
    public UIScrollView VerticalPanel;
    public UIScrollBar VerticalPanelScrollBar;
    public GameObject RocketEntryPrefab;

    #endregion

    #region private variables

    private HQMsnCnfgsOverlay _hqMsnCnfgsOverlay;
    private int _launchIndex;
    private LaunchInformation _launchInformation;
    /// <summary>
    /// This is the payload requirement after subtracting the payload's own boost, and it is used to
    /// filter rockets in PopulateList.
    /// </summary>
    private float _requiredPayload;

    #endregion

    public HQMsnCnfgsOverlay HQMsnCnfgsOverlay {
        get {
            return _hqMsnCnfgsOverlay;
        }
    }

    protected override bool CheckForPublicFieldsValidity() {
        return true;
    }

    public void SetValues( GameWorld gameWorld, HQMsnCnfgsOverlay hqMsnCnfgsOverlay, int launchIndex, LaunchInformation launchInformation, MissionComponentsManager missionComponentsManager ) {
        _hqMsnCnfgsOverlay = hqMsnCnfgsOverlay;
        _launchIndex = launchIndex;
        _launchInformation = launchInformation;
        float extraBoostProvidedByPayload = launchInformation.ComputeExtraBoostProvidedByPayload( missionComponentsManager );
        // For example, a required payload of 1000 and a boost of 200 store 800, which is shown and
        // used as the filter.
        _requiredPayload = launchInformation.ComputeRequiredPayload( missionComponentsManager ) - extraBoostProvidedByPayload;
        // This label receives the translated launch type name, looked up with the enum's name as
        // the key, and not a payload value.
        RequiredPayloadValueLabel.text = gameWorld.GetCommonGameWorldOrUIString( launchInformation.LaunchType.ToString() );
        PayloadMassValueLabel.text = StringsFormatter.GetMassOrPayloadFormattedString( _requiredPayload );
    }

    public override void Initialize() {
        base.Initialize();

        // CheckForPublicFieldsValidity here always returns true, so a null CategoryListGrid is the
        // only case that stops the list from being built.
        if ( CategoryListGrid == null ) {
            Debug.LogError( "At least one of the script references is null!" );
            return;
        }
        if ( !CheckForPublicFieldsValidity() ) {
            Debug.LogError( "Invalid public fields!" );
            return;
        }
        RefreshScreen();
    }

    protected override void Update() {
        base.Update();
        // On the first frame the scroll panel is reset and the time is recorded in base-class
        // fields, after the grid entries have been laid out.
        if ( !_firstUpdateHasRan ) {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            VerticalPanel.ResetPosition();
        } else {
            DisplayInformationMessages();
        }
    }

    protected override void RefreshScreen() {
        base.RefreshScreen();
        PopulateList();
    }

    private void PopulateList() {
        Player player = GamePlayerScriptRef.Player;
        MissionComponentsManager missionComponentsManager = GameWorldScriptRef.MissionComponentsManagerRef;
        // The list is filtered by launch type and the adjusted payload, then reordered by each
        // rocket's maximum payload for that launch type.
        List<string> activeRocketsIDs = missionComponentsManager.GetAllRockets( _launchInformation.LaunchType, _requiredPayload );
        activeRocketsIDs = missionComponentsManager.GetRocketsIDsSortedByMaxPayload( activeRocketsIDs, _launchInformation.LaunchType );
        ClearTableOrGrid( CategoryListGrid );
        VerticalPanelScrollBar.scrollValue = 0;
        CategoryListGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
        // Old entries are destroyed and the tracked list is emptied before rebuilding, so repeated
        // refreshes do not keep stale references.
        _instantiatedMngeMsnCmpEntryListElements.Clear();
        for ( int i = 0; i < activeRocketsIDs.Count; i++ ) {
            GameObject gridEntryGameObject = InstantiateAndPositionGridEntry( RocketEntryPrefab, CategoryListGrid );
            // The name is zero-padded to three digits, so index 7 becomes "007" and names compare
            // in list order up to index 999.
            gridEntryGameObject.name = string.Format( "{0:000}", i );
            HQMngeMsnCmpEntry hqMngeMsnCmpEntry = gridEntryGameObject.GetComponent<HQMngeMsnCmpEntry>();
            _instantiatedMngeMsnCmpEntryListElements.Add( hqMngeMsnCmpEntry );
            // The player's own copy of a rocket is used when they have one, so their state is
            // shown; otherwise the manager's catalogue entry is used.
            MissionComponent missionComponent = player.HasMissionComponent( activeRocketsIDs[i] ) ? player.GetMissionComponent( activeRocketsIDs[i] ) : missionComponentsManager.GetMissionComponent( activeRocketsIDs[i] );
            // Each entry receives the full required payload and the boost as separate values, not
            // the adjusted _requiredPayload, so it can do its own subtraction.
            hqMngeMsnCmpEntry.SetValuesAsRocketBeingSelectedForMissionConfigurationEntryType( missionComponent, null, AssetsProviderScriptRef, missionComponentsManager, HQMngeMsnCmpEntry.MngeMsnCmpEntryType.RocketBeingSelectedForMissionConfiguration, _launchIndex, this,
                                                                                              _launchInformation.LaunchType, _launchInformation.ComputeRequiredPayload( missionComponentsManager ), _launchInformation.ComputeExtraBoostProvidedByPayload( missionComponentsManager ), player, GameWorldScriptRef, GameWorldScriptRef.SpaceComplexDataManagerRef );
            hqMngeMsnCmpEntry.Initialize();
            // This links each entry to the panel so that dragging an entry scrolls the list.
            gridEntryGameObject.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
        }
        // The grid is repositioned and the panel reset again after all entries exist, so the
        // layout includes them.
        CategoryListGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
    }

    private void DisplayInformationMessages() {
        if ( SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed() ) {
            return;
        }
    }

}
