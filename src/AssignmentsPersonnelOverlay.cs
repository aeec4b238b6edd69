/*
 * A paged list of one employee group's active employees, with one AssignmentsEmployeeEntry per ID
 * on the selected page, ten per page. SetValues must be called before Initialize, since Initialize
 * and the base filter setup read the employee type. Initialize loads every active ID of the group
 * and draws the page. An entry click then either frees the employee and redraws in place (inside
 * the space center), or closes this overlay and gives the ID to the slot overlay (outside).
 */
using UnityEngine;
using System.Collections.Generic;
using DataModel;

public class AssignmentsPersonnelOverlay : GenericPersonnelOverlay
{
    public enum OverlayTypeT
    {
        AssignmentsAsShownInsideSpaceCenter, AssignmentsAsShownOutsideSpaceCenter
    }

    public GameObject PersonnelGrid;
    public UIScrollView VerticalPanel;
    public UIScrollBar VerticalPanelScrollBar;
    public GameObject AssignmentsEmployeeEntryPrefab;

    /// <summary>
    /// Set only by the six-argument SetValues; otherwise stays 0.
    /// </summary>
    private int _selectedPersonnelSlotId;
    private AssignmentSlotsOverlay _assignmentsSlotsOverlay;
    private OverlayTypeT _overlayType;

    public int SelectedPersonnelSlotID
    {
        get { return _selectedPersonnelSlotId; }
    }

    public AssignmentSlotsOverlay AssignmentsOverlayScriptRef
    {
        get { return _assignmentsSlotsOverlay; }
    }

    public OverlayTypeT OverlayType
    {
        get { return _overlayType; }
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        PopulatePersonnel(SelectedPageNumber, true);
    }

    protected override void RefreshScreenDoNotResetScrollbars()
    {
        base.RefreshScreenDoNotResetScrollbars();
        PopulatePersonnel(SelectedPageNumber, false);
    }

    protected override bool CheckForPublicFieldsValidity()
    {
        return true;

    }

    /// <summary>
    /// The ID list starts as all active IDs of the group, with no toggle filter or sort, until a
    /// toggle or sort change rebuilds it.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        if (!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
        }
        else
        {
            InitializeInner();
            SetAllEntriesIDs(GamePlayerScriptRef.Player.GetAllActiveEmployeesIDsFromGroup(_employeeType));

            RefreshSelectedPageNumber();
            RefreshScreen();
        }

    }

    /// <summary>
    /// base.Update runs first, so the generic overlay still sees the first-update flag as false on
    /// the first frame before it is set here.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            VerticalPanel.ResetPosition();
        }
    }

    public void SetValues(PersonnelManager.EmployeeTypeT employeeType, string title, OverlayTypeT overlayType, int selectedPageNumber)
    {
        _employeeType = employeeType;
        TitleLabel.text = title;
        _overlayType = overlayType;

        SelectedPageNumber = selectedPageNumber;
    }

    /// <summary>
    /// Overload for the outside-space-center flow, which also needs the slot ID and slot overlay
    /// that PersonnelEntryClicked uses.
    /// </summary>
    public void SetValues(PersonnelManager.EmployeeTypeT employeeType, int slotID, AssignmentSlotsOverlay assignmentSlotsOverlay, string title, OverlayTypeT overlayType, int selectedPageNumber)
    {
        _selectedPersonnelSlotId = slotID;
        _assignmentsSlotsOverlay = assignmentSlotsOverlay;
        SetValues(employeeType, title, overlayType, selectedPageNumber);
    }

    /// <summary>
    /// Rebuilds the grid from scratch on every refresh; the scroll value is captured before
    /// clearing so it can be restored.
    /// </summary>
    private void PopulatePersonnel(int pageNumber, bool resetVerticalPanelScrollBar)
    {
        float prevVerticalPanelScrollBarValue = VerticalPanelScrollBar.value;

        ClearTableOrGrid(PersonnelGrid);
        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();

        Player player = GamePlayerScriptRef.Player;
        int pageNumberInZeroBasedIndexing = pageNumber - 1;

        // Pages are 1-based for callers and 0-based for the helper: page 3 asks
        // GetIDsSubsetForPage for index 2 with page size 10.
        List<int> allEmployeesIDsForPage = GetIDsSubsetForPage(GetEntriesIDsInt(), pageNumberInZeroBasedIndexing, 10);
        foreach(int employeeID in allEmployeesIDsForPage)
        {
            GameObject prefab = InstantiateAndPositionGridEntry(AssignmentsEmployeeEntryPrefab, PersonnelGrid);
            AssignmentsEmployeeEntry scriptRef = prefab.GetComponent<AssignmentsEmployeeEntry>();
            Employee employee = GamePlayerScriptRef.Player.GetActiveEmployee(_employeeType, employeeID);

            // The entry is initialized before its data is set, matching the order used for every
            // row.
            scriptRef.Initialize();
            
            scriptRef.SetEmployeeEntryData(AssetsProviderScriptRef, player, GameWorldScriptRef, GameWorldScriptRef.PersonnelManagerRef, _employeeType, employee, this, _overlayType);
            prefab.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
        }

        PersonnelGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();

        // Refresh restores the saved scroll value; a full refresh returns to the top at 0.
        VerticalPanelScrollBar.value = resetVerticalPanelScrollBar ? 0 : prevVerticalPanelScrollBarValue;
    }

    public override void PersonnelEntryClicked(PersonnelManager.EmployeeTypeT employeeType, int id, EmployeeEntry selectedAvailableEmployeeEntry)
    {
        Debug.Log("AssignmentsOverlay. Entry ID clicked: " + id);

        if (_overlayType == OverlayTypeT.AssignmentsAsShownInsideSpaceCenter)
        {
            // Only the employee's state changes; the ID list is not rebuilt, so the row stays, and
            // the redraw keeps the scroll position.
            GamePlayerScriptRef.Player.SetEmployeeAvailable(employeeType, id);
            RefreshScreenDoNotResetScrollbars();
        }
        else if (_overlayType == OverlayTypeT.AssignmentsAsShownOutsideSpaceCenter)
        {
            // This overlay is closed before the slot assignment. _assignmentsSlotsOverlay is only
            // set by the six-argument SetValues.
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
            _assignmentsSlotsOverlay.AssignEmployeeToSlot(_selectedPersonnelSlotId, id);
        }
    }

    /// <summary>
    /// False means only active employees are listed, so inactive ones never appear here.
    /// </summary>
    protected override bool ListActiveAndInactiveEmployeesOrActiveOnly()
    {
        return false;
    }
}
