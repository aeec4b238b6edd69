/*
 * Shows one page of employees of the chosen type in a grid and passes the clicked employee back to
 * the assignment-slots overlay that opened it. SetValues stores the target slot ID, that overlay,
 * the employee type, the full list of employee IDs and a skill index. Initialize sets the title
 * texts and builds page 1 from whatever SetValues stored. RefreshScreen rebuilds the grid from the
 * same stored values. A click closes this overlay and asks the stored slots overlay to put the
 * clicked employee into the stored slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvailablePersonnelOverlay : GenericPersonnelOverlay {
	public UILabel CancelButtonLabel;

	public GameObject AvailableEmployeeEntryPrefab;
	public GameObject SETPersonnelGrid;
	public UIScrollView VerticalPanel;

	int _selectedPersonnelSlotId;
	public int SelectedPersonnelSlotID { get { return _selectedPersonnelSlotId; } }

	AssignmentSlotsOverlay _assignmentsSlotsOverlay;
	public AssignmentSlotsOverlay AssignmentsOverlayScriptRef {  get {return _assignmentsSlotsOverlay;} }

	int _skillIndex;

	public override void Initialize() {
		base.Initialize();

		TitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString( "AVAILABLE_PERSONNEL" );
		CancelButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString( "CANCEL" );
		
		InitializeInner();
		// Page numbers start at 1; UpdateGrid subtracts one to get the zero-based page index.
		SelectedPageNumber = 1;

		UpdateGrid();
	} // Initialize

	protected override void Update() {
		base.Update();
		// The scroll view is reset only on the first Update, after the grid has had a frame to lay
		// out.
		if( _firstUpdateHasRan == false ) {
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			VerticalPanel.ResetPosition();
		}
	}

	public void SetValues(int slotID, AssignmentSlotsOverlay assignmentSlotsOverlay, PersonnelManager.EmployeeTypeT employeeType, List<int> allEmployeesIDs, int skillIndex) {
		_selectedPersonnelSlotId = slotID;
		_assignmentsSlotsOverlay = assignmentSlotsOverlay;
		_employeeType = employeeType;
		SetAllEntriesIDs( allEmployeesIDs );
		_skillIndex = skillIndex;
	}

	protected override void RefreshScreen() {
		base.RefreshScreen();

		UpdateGrid ();
	}

	private void UpdateGrid() {
		Player t_Player = GamePlayerScriptRef.Player;
		int t_CurrPageIndex = SelectedPageNumber - 1;

		// Each page holds at most 10 entries.
		List<int> t_EmployeesIDsSubset = GetIDsSubsetForPage<int>( GetEntriesIDsInt(),
								                                   	t_CurrPageIndex,
								                                   	10 );
		List<Employee> t_EmployeesSubset = new List <Employee>();

		foreach( int t_EmployeeID in t_EmployeesIDsSubset ) {
			// Every ID on the page is looked up with GetActiveEmployee, using the employee type
			// stored by SetValues.
			t_EmployeesSubset.Add( GamePlayerScriptRef.Player.GetActiveEmployee( _employeeType, 
			                                                             		 t_EmployeeID ) );
		}

		// Old entries are removed and the grid is repositioned before new entries are added, so
		// entries from the previous page do not stay in the grid.
		ClearTableOrGrid( SETPersonnelGrid );
		SETPersonnelGrid.GetComponent<UIGrid>().Reposition();

		foreach( Employee t_Employee in t_EmployeesSubset ) {

			GameObject t_NewGridEntry = InstantiateAndPositionGridEntry( AvailableEmployeeEntryPrefab,
                                                                         SETPersonnelGrid );

			// Each entry receives the skill index stored by SetValues, along with this overlay.
			t_NewGridEntry.GetComponent<EmployeeEntry>().
						SetValues( AssetsProviderScriptRef,
					               t_Player,
								   GameWorldScriptRef,
								   GameWorldScriptRef.PersonnelManagerRef,
								   EmployeeType,
								   t_Employee,
								   this,
								   _skillIndex,
								   false );

		} // foreach
		// Repositioning after all entries exist lays them out. The scroll view is then reset to
		// fit the new content.
		SETPersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();

	} // UpdateGrid

	public override void PersonnelEntryClicked( PersonnelManager.EmployeeTypeT employeeType,
	                                            int id, EmployeeEntry selectedAvailableEmployeeEntry ) {

		Debug.Log( "Entry ID clicked: " + id + ". Selected personnel slot: " + _selectedPersonnelSlotId );

		// action requested:
		SceneOrchestratorScriptRef.RemoveTopmostOverlay( false );
		// The overlay is closed first, and then the clicked employee ID is assigned to the slot ID
		// that SetValues stored.
		_assignmentsSlotsOverlay.AssignEmployeeToSlot( _selectedPersonnelSlotId, id );

	} // PersonnelEntryClicked

	/// <summary>
	/// Answers false to the base class; UpdateGrid itself only fetches employees through
	/// GetActiveEmployee.
	/// </summary>
	protected override bool ListActiveAndInactiveEmployeesOrActiveOnly() {
		return false;
	}
} // AvailablePersonnelOverlay
