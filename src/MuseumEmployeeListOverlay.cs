/*
 * Lists the player's employees of one type, ten per page, each as an EmployeeEntryMuseum row in a
 * scrolling grid. SetValues sets the type, the page and the fallen-astronauts button before
 * Initialize, which stops with an error while the type is INVALID. Every refresh fetches the
 * filtered and ordered global IDs again, passes them to SetAllEntriesIDs and rebuilds the current
 * page. The two refresh variants differ only in whether the scrollbar returns to the top or keeps
 * its earlier position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PersonnelMuseumMethods;

public class MuseumEmployeeListOverlay : GenericPersonnelOverlay
{
    public GameObject HQPgmCtgThumbnailEntryPrefab;
    public GameObject PersonnelGrid;
    public UIScrollView VerticalPanel;
    public UIScrollBar VerticalPanelScrollBar;
    public GameObject FallenAstronautsButtonGO;
    public GameObject EmployeeEntryMuseumPrefab;

    public override void OnReactivatePostCameraMove(bool refreshScreenDoNotResetScrollbars)
    {
        base.OnReactivatePostCameraMove(refreshScreenDoNotResetScrollbars);

        if(refreshScreenDoNotResetScrollbars)
            RefreshScreenDoNotResetScrollbars();
        else
            RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        RefreshScreenCommon(true);
    }

    protected override void RefreshScreenDoNotResetScrollbars()
    {
        base.RefreshScreenDoNotResetScrollbars();
        // Passing false keeps the scrollbar where the player left it once the page is rebuilt.
        RefreshScreenCommon(false);
    }

    private void RefreshScreenCommon(bool resetScrollbar)
    {
        // IDs are fetched again on every refresh, so the page reflects the player's current
        // personnel.
        SetAllEntriesIDs(RetrieveFilteredAndOrderedEmployeesGlobalIDs(GamePlayerScriptRef.Player));
        PopulatePersonnel(SelectedPageNumber, resetScrollbar);
    }

    protected override void RefreshInGameBaseScreenNameAndVisibility()
    {
        base.RefreshInGameBaseScreenNameAndVisibility();
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.SetScreenName(GameWorldScriptRef.GetCommonGameWorldOrUIString("VIEW_PERSONNEL"));
        inGameBaseScreen.SetLowerRightButtonVisible(true);
    }

    protected override bool CheckForPublicFieldsValidity()
    {
        if((int) EmployeeType != (int) PersonnelManager.EmployeeTypeT.INVALID)
            return true;
        else
            return false;
    }

    public override void Initialize()
    {
        base.Initialize();
        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
        InitializeInner();
        // Initialize always starts on page 1, replacing any page number given to SetValues.
        SelectedPageNumber = 1;
        RefreshScreen();
    }

    public void SetValues(PersonnelManager.EmployeeTypeT employeeType, int selectedPageNumber, Player player)
    {
        _employeeType = employeeType;
        SelectedPageNumber = selectedPageNumber;
        // Shown only for astronauts, and only when the player has at least one fallen astronaut.
        FallenAstronautsButtonGO.SetActive(employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS && player.GetFallenAstronautsCount() > 0);
    }

    protected override void Update()
    {
        base.Update();
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
        // The panel is reset once, on the first frame.
        if(!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            VerticalPanel.ResetPosition();
        }
    }

    void PopulatePersonnel(int pageNumber, bool resetScrollbar)
    {
        // Read before the grid is cleared and the panel reset, so it can be restored at the end.
        float previousScrollbarValue = VerticalPanelScrollBar.value;
        ClearTableOrGrid(PersonnelGrid);
        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
        Player player = GamePlayerScriptRef.Player;
        // The page is passed as a zero-based index, together with a page size of 10.
        int indexOfFirstEntryToDisplay = pageNumber - 1;
        List<int> globalIDsSubset = GetIDsSubsetForPage<int>(GetEntriesIDsInt(), indexOfFirstEntryToDisplay, 10);
        for(int i = 0; i < globalIDsSubset.Count; i++)
        {
            GameObject go = InstantiateAndPositionGridEntry(EmployeeEntryMuseumPrefab, PersonnelGrid);
            go.name = String.Format("{0:000}", i);
            EmployeeEntryMuseum employeeEntryMuseum = go.GetComponent<EmployeeEntryMuseum>();
            Employee.ActiveOrInactiveStatusT activeOrInactiveStatus; //this is ignored
            Employee employee = GamePlayerScriptRef.Player.GetActiveOrInactiveEmployeeBasedOnGlobalID(EmployeeType, globalIDsSubset[i], out activeOrInactiveStatus);
            // The last index is the row's position in the full ID list: page 3, row 4 gives 2 * 10
            // + 4 = 24. The row also receives this overlay, the full list and a visible details
            // button, and exposes them through its properties.
            employeeEntryMuseum.SetValues(AssetsProviderScriptRef, player, GameWorldScriptRef, GameWorldScriptRef.PersonnelManagerRef, EmployeeType, employee, this, employee.SpecialtyIndexInAdvancedTrainingOrInUse(), GetEntriesIDsInt(), indexOfFirstEntryToDisplay * 10 + i, true);
            employeeEntryMuseum.Initialize();
            go.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
        }
        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();

        if(resetScrollbar)
            VerticalPanelScrollBar.value = 0;
        else
            VerticalPanelScrollBar.value = previousScrollbarValue;             
    }

    /// <summary>
    /// Clicking a row does nothing on this screen.
    /// </summary>
    public override void PersonnelEntryClicked(PersonnelManager.EmployeeTypeT employeeType, int globalID, EmployeeEntry selectedAvailableEmployeeEntry)
    {
    }

    #region Property wrappers
    protected override bool ListActiveAndInactiveEmployeesOrActiveOnly()
    {
        return true;
    }
    #endregion
}
