/*
 * Builds the scrolling list of rocket and mission-component rows in one of two modes, which
 * SetValues must choose before Initialize. In OpenRocketProgram mode it lists rockets the player
 * does not own, or owns but has inactive, sorted by max payload. For mission configuration that
 * list is also filtered by launch type and minimum payload. In ManageMissionComponents mode it
 * lists the player's rockets, payloads or all components. Each row is instantiated from the
 * prefab, put into an HQMngeMsnCmpEntry mode, initialized and linked to the scroll view. An empty
 * list instead shows a popup whose OK closes both the popup and the overlay beneath it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQOpnRckPgmMngeMsnCmpsListOverlay : HQRocketListOverlayBase
{
    public GameObject CategoryListGrid;

    public UIScrollView VerticalPanel;
    public UIScrollBar VerticalPanelScrollBar;

    public GameObject MngeMsnCmpEntryPrefab;

    public enum ListType
    {
        OpenRocketProgram = 0,
        ManageMissionComponents
    }

    /// <summary>
    /// Invalid is zero, so a list set up with only the one-argument SetValues keeps it.
    /// PopulateList then finds nothing to show in ManageMissionComponents mode and displays the
    /// empty-list popup.
    /// </summary>
    public enum ManageMissionComponentsListType
    {
        Invalid = 0,
        RocketsOnly,
        PayloadsOnly,
        AllMissionComponents
    }

    private ListType _listType;

    /// <summary>
    /// INVALID means no launch filter. Only the four-argument SetValues sets a real launch type,
    /// which also makes rows use OpenAndSelectProgram.
    /// </summary>
    private LaunchInformation.LaunchTypeT _launchType = LaunchInformation.LaunchTypeT.INVALID;
    private float _minRequiredPayload;

    /// <summary>
    /// Stored only by the four-argument SetValues and exposed through the property; PopulateList
    /// does not read it.
    /// </summary>
    private HQMsnCnfgsOverlay _hqMsnCnfgsOverlay = null;

    private ManageMissionComponentsListType _manageMissionComponentsListType;

    public HQMsnCnfgsOverlay HQMsnCnfgsOverlay
    {
        get
        {
            return _hqMsnCnfgsOverlay;
        }
    }

    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }

    /// <summary>
    /// One of these overloads must be called before Initialize, because Initialize builds the list
    /// immediately.
    /// </summary>
    public void SetValues(ListType listType)
    {
        _listType = listType;
    }

    public void SetValues(ListType listType, ManageMissionComponentsListType manageMissionComponentsListType)
    {
        SetValues(listType);

        _manageMissionComponentsListType = manageMissionComponentsListType;
    }

    public void SetValues(ListType listType, LaunchInformation.LaunchTypeT launchType, float minRequiredPayload, HQMsnCnfgsOverlay hqMsnCnfgsOverlay)
    {
        SetValues(listType);

        _launchType = launchType;
        _minRequiredPayload = minRequiredPayload;

        _hqMsnCnfgsOverlay = hqMsnCnfgsOverlay;
    }

    public override void Initialize()
    {
        base.Initialize();

        // Without the grid no rows can be built, so it logs an error and returns before building
        // anything.
        if (CategoryListGrid == null)
        {
            Debug.LogError("At least one of the script references is null!");
            return;
        }

        if (!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        RefreshScreen();
    }

    protected override void Update()
    {
        base.Update();

        // On the first frame only, records the time and resets the scroll panel to its start.
        // Later frames call DisplayInformationMessages.
        if (!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;

            VerticalPanel.ResetPosition();
        }
        else
        {
            DisplayInformationMessages();
        }
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();

        PopulateList();
    }

    private void PopulateList()
    {
        Player player = GamePlayerScriptRef.Player;
        MissionComponentsManager missionComponentsManager = GameWorldScriptRef.MissionComponentsManagerRef;

        List<string> missionComponentsIDsToDisplay = null;

        // Picks the IDs to show for the list mode. A manage type that matches no branch leaves the
        // list null, which leads to the empty-list popup.
        if (_listType == ListType.OpenRocketProgram)
        {
            if (_launchType == LaunchInformation.LaunchTypeT.INVALID)
            {
                // not filtering
                missionComponentsIDsToDisplay = missionComponentsManager.GetAllRocketsNotOwnedByPlayerOrOwnedAndInactive(player);
                // Without a launch filter, rockets are sorted by suborbital payload. With a
                // filter, they are limited by the minimum payload and sorted by payload for that
                // launch type.
                missionComponentsIDsToDisplay = missionComponentsManager.GetRocketsIDsSortedByMaxPayload(missionComponentsIDsToDisplay, LaunchInformation.LaunchTypeT.SUBORBITAL);
            }
            else
            {
                // filtering
                missionComponentsIDsToDisplay = missionComponentsManager.GetAllRocketsNotOwnedByPlayerOrOwnedAndInactive(player, _launchType, _minRequiredPayload);
                missionComponentsIDsToDisplay = missionComponentsManager.GetRocketsIDsSortedByMaxPayload(missionComponentsIDsToDisplay, _launchType);
            }
        }
        else if (_listType == ListType.ManageMissionComponents)
        {
            if (_manageMissionComponentsListType == ManageMissionComponentsListType.RocketsOnly)
            {
                missionComponentsIDsToDisplay = player.GetAllRocketsMissionComponentsIDs(true);
            }
            else if (_manageMissionComponentsListType == ManageMissionComponentsListType.PayloadsOnly)
            {
                missionComponentsIDsToDisplay = player.GetAllPayloadsMissionComponentsIDs(true);
            }
            else if (_manageMissionComponentsListType == ManageMissionComponentsListType.AllMissionComponents)
            {
                missionComponentsIDsToDisplay = player.GetAllMissionComponentsIDs();
            }
        }

        // A null or empty list skips building and only shows the popup, so the grid keeps whatever
        // rows it already had.
        if (missionComponentsIDsToDisplay != null && missionComponentsIDsToDisplay.Count > 0)
        {
            // Old rows and the scroll position are cleared, and the grid layout is reset, before
            // new rows are added.
            ClearTableOrGrid(CategoryListGrid);

            VerticalPanelScrollBar.scrollValue = 0;

            CategoryListGrid.GetComponent<UIGrid>().Reposition();
            VerticalPanel.ResetPosition();

            // The tracked entries are cleared together with the grid, so the collection holds only
            // this pass's rows.
            _instantiatedMngeMsnCmpEntryListElements.Clear();

            for (int i = 0; i < missionComponentsIDsToDisplay.Count; i++)
            {
                GameObject entryObject = InstantiateAndPositionGridEntry(MngeMsnCmpEntryPrefab, CategoryListGrid);
                // Names are zero-padded so that name order matches list order. For example, 7
                // becomes "0007" and 12 becomes "0012", which sort correctly where "7" and "12"
                // would not.
                entryObject.name = string.Format("{0:0000}", i);

                HQMngeMsnCmpEntry entry = entryObject.GetComponent<HQMngeMsnCmpEntry>();
                _instantiatedMngeMsnCmpEntryListElements.Add(entry);

                MissionComponent missionComponent = null;
                HQMngeMsnCmpEntry.MngeMsnCmpEntryType entryType = HQMngeMsnCmpEntry.MngeMsnCmpEntryType.Invalid;

                bool makeCloseProgramButtonActive = false;

                if (_listType == ListType.OpenRocketProgram)
                {
                    // Open-mode rows look up the component from the manager, while manage-mode
                    // rows below use the player's own copy.
                    missionComponent = missionComponentsManager.GetMissionComponent(missionComponentsIDsToDisplay[i]);

                    entryType = HQMngeMsnCmpEntry.MngeMsnCmpEntryType.OpenRocketProgram;

                    HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT openRocketProgramButtonActionType = HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT.Invalid;
                    // With no launch filter the button only opens the program; a filtered list
                    // makes it open and select.
                    if (_launchType == LaunchInformation.LaunchTypeT.INVALID)
                    {
                        openRocketProgramButtonActionType = HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT.OpenProgram;
                    }
                    else
                    {
                        openRocketProgramButtonActionType = HQMngeMsnCmpEntry.OpenRocketProgramButtonActionT.OpenAndSelectProgram;
                    }

                    entry.SetValuesAsOpenRocketProgramEntryType(missionComponent, this, AssetsProviderScriptRef, GameWorldScriptRef.MissionComponentsManagerRef, entryType, player, GameWorldScriptRef, GameWorldScriptRef.SpaceComplexDataManagerRef, openRocketProgramButtonActionType);
                }
                else if (_listType == ListType.ManageMissionComponents)
                {
                    missionComponent = player.GetMissionComponent(missionComponentsIDsToDisplay[i]);

                    entryType = HQMngeMsnCmpEntry.MngeMsnCmpEntryType.ManageMissionComponent;

                    // Only the rockets-only manage list gives its rows a close-program button.
                    makeCloseProgramButtonActive = (_manageMissionComponentsListType == ManageMissionComponentsListType.RocketsOnly);

                    entry.SetValuesAsManageMissionComponentEntryType(GameWorldScriptRef, missionComponent, this, AssetsProviderScriptRef, GameWorldScriptRef.MissionComponentsManagerRef, entryType, makeCloseProgramButtonActive);
                }

                // Initialize runs after the mode setter, so the row's ID and mode are set before
                // its assignment grid is built.
                entry.Initialize();

                // Lets a drag on a row scroll the list.
                entryObject.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
            }

            // Lays out the grid again and resets the scroll position once all rows exist.
            CategoryListGrid.GetComponent<UIGrid>().Reposition();
            VerticalPanel.ResetPosition();
        }
        else
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_MORE_OPTIONS_TO_DISPLAY"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnNoMoreOptionsToDisplayOKButtonClicked), true);
        }
    }

    /// <summary>
    /// Removes the popup first and then the next topmost overlay, so an empty list closes together
    /// with its message.
    /// </summary>
    private void OnNoMoreOptionsToDisplayOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
        {
            return;
        }
    }
}
