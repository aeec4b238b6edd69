/*
 * Shows one employee's details in a single reused entry row above a scrolling grid of that
 * employee's season status records, and lets the player step through a list of global IDs.
 * SetValues supplies the employee type, the ID list and the starting index, and must come before
 * Initialize, which creates the entry row and then calls RefreshScreen. RefreshScreen resolves the
 * ID at the current index to an employee, fills the row and rebuilds the status grid. The previous
 * and next methods only move the index and refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MuseumEmployeeDetailsOverlay : UIScreenOrOverlay
{
    public GameObject EmployeeEntryMuseumPrefab;
    public GameObject EmployeeEntryMuseumNode;
    public GameObject PersonnelGrid;
    public UIScrollView VerticalPanel;
    public UIScrollBar VerticalPanelScrollBar;
    PersonnelManager.EmployeeTypeT _employeeType = PersonnelManager.EmployeeTypeT.INVALID;
    public List<int> _allEmployeesGlobalIDs = null;
    int _selectedEmployeeIndex;
    /// <summary>
    /// Set by each RefreshScreen and then read by PopulateStatusRecords, so the listed records
    /// belong to the employee being shown.
    /// </summary>
    Employee _selectedEmployee = null;
    public GameObject MuseumEmployeeDetailsStatusEntryPrefab;
    EmployeeEntryMuseum _employeeEntryMuseum = null;

    public void DisplayPreviousEmployee()
    {
        // Wraps around: stepping back from index 0 gives -1, which becomes Count - 1, the last ID.
        if(--_selectedEmployeeIndex < 0)
            _selectedEmployeeIndex = _allEmployeesGlobalIDs.Count - 1;
        RefreshScreen();
    }

    public void DisplayNextEmployee()
    {
        // Wraps around: with 5 IDs, stepping forward from index 4 reaches 5, which equals Count
        // and becomes 0.
        if(++_selectedEmployeeIndex == _allEmployeesGlobalIDs.Count)
            _selectedEmployeeIndex = 0;
        RefreshScreen();
    }

    public override void OnReactivatePostCameraMove(bool refreshScreenDoNotResetScrollbars)
    {
        base.OnReactivatePostCameraMove(refreshScreenDoNotResetScrollbars);

        // The flag picks between the inherited refresh that keeps scrollbars and the full
        // RefreshScreen, which rebuilds the grid and scrolls it back to the top.
        if(refreshScreenDoNotResetScrollbars)
            RefreshScreenDoNotResetScrollbars();
        else
            RefreshScreen();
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
        return true;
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
        // The entry row is created once here and reused by every refresh; RefreshScreen below
        // needs it to exist.
        GameObject goEmployeeEntryMuseum = InstantiateAndParentGameObject(EmployeeEntryMuseumPrefab, EmployeeEntryMuseumNode.transform, -1);
        _employeeEntryMuseum = goEmployeeEntryMuseum.GetComponent<EmployeeEntryMuseum>();
        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        Player player = GamePlayerScriptRef.Player;
        Employee.ActiveOrInactiveStatusT activeOrInactiveStatus; //this is ignored
        _selectedEmployee = player.GetActiveOrInactiveEmployeeBasedOnGlobalID(_employeeType, _allEmployeesGlobalIDs[_selectedEmployeeIndex], out activeOrInactiveStatus);
        // No owning list overlay, no ID list, -1 as the highlighted-skill index and a hidden
        // details button are passed, since this row only displays the selected employee.
        _employeeEntryMuseum.SetValues(AssetsProviderScriptRef, player, GameWorldScriptRef, GameWorldScriptRef.PersonnelManagerRef, _employeeType, _selectedEmployee, null, -1, null, _selectedEmployeeIndex, false);
        // Initialize runs after SetValues so the row's icons match the newly selected employee.
        _employeeEntryMuseum.Initialize();
        PopulateStatusRecords();
    }

    public void SetValues(PersonnelManager.EmployeeTypeT employeeType, List<int> allEmployeesGlobalIDs, int selectedEmployeeIndex)
    {
        _employeeType = employeeType;
        _allEmployeesGlobalIDs = allEmployeesGlobalIDs;
        _selectedEmployeeIndex = selectedEmployeeIndex;
    }

    protected override void Update()
    {
        base.Update();
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
        if(!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            VerticalPanel.ResetPosition();
        }
    }

    void PopulateStatusRecords()
    {
        // Old rows are removed and the grid is repositioned before new rows are added, so an
        // earlier employee's records do not remain.
        ClearTableOrGrid(PersonnelGrid);
        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
        Player player = GamePlayerScriptRef.Player;
        List<EmployeeSeasonStatusRecord> employeeSeasonStatusRecords = _selectedEmployee.EmployeeSeasonStatusRecords;
        for( int i = 0; i < employeeSeasonStatusRecords.Count; i++ )
        {
            GameObject go = InstantiateAndPositionGridEntry(MuseumEmployeeDetailsStatusEntryPrefab, PersonnelGrid);
            // Zero-padded names such as 007 and 010 keep the rows in numeric order when compared
            // as text.
            go.name = String.Format("{0:000}", i);
            MuseumEmployeeDetailsStatusEntry museumEmployeeDetailsStatusEntry = go.GetComponent<MuseumEmployeeDetailsStatusEntry>();
            // Even rows (0, 2, 4...) get their background enabled, which makes the rows alternate.
            museumEmployeeDetailsStatusEntry.SetValues(employeeSeasonStatusRecords[i].ToString(_employeeType, GameWorldScriptRef), ((i % 2) == 0));
            museumEmployeeDetailsStatusEntry.Initialize();
            // Linking each row to the panel lets a drag on a row scroll the list.
            go.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
        }

        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
        VerticalPanelScrollBar.value = 0;
    }
}
