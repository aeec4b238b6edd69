/*
 * Shows a paged list of one employee type's personnel with department totals beneath it.
 * Initialize checks the employee type and shows the astronaut rest-season filter only for
 * astronauts. It then sets page 1 and refreshes. Both refresh paths end in RefreshScreenCommon.
 * That method stores the filtered and ordered global IDs, builds grid entries for the selected
 * page from them, updates the page labels and fills the stats labels. The two paths differ only in
 * whether the scroll bar returns to the top or keeps its position. OnReactivatePostCameraMove
 * picks between them. SetValues supplies the employee type and page, but Initialize later forces
 * the page back to 1.
 */
using System.Collections.Generic;
using UnityEngine;

/* ManagePersonnelMainOverlay */
public class ManagePersonnelMainOverlay : GenericPersonnelOverlay
{
	public GameObject		HQPgmCtgThumbnailEntryPrefab;

	public GameObject		PersonnelGrid;

	public UIScrollView		VerticalPanel;

	public UIScrollBar		VerticalPanelScrollBar;

	public GameObject		ManagePersonnelEmployeeEntryPrefab;

	public GameObject		AstronautsInRestSeasonFilterGO;

	public UILabel      	PersonnelCountValueLabel;
	public UILabel      	PersonnelCountInTrainingAssignedValueLabel;
	public UILabel      	PersonnelCountApproachingRetirementAgeValueLabel;
	public UILabel      	PersonnelAverageMoraleValueLabel;
	public UILabel      	TotalSalaryValueLabel;


	/// <summary>
	/// The flag chooses whether the list keeps its scroll position on return (true) or starts from
	/// the top (false).
	/// </summary>
	public override void 	OnReactivatePostCameraMove	(bool refreshScreenDoNotResetScrollbars)
	{
		base.OnReactivatePostCameraMove(refreshScreenDoNotResetScrollbars);

		if	(refreshScreenDoNotResetScrollbars)
		{
			RefreshScreenDoNotResetScrollbars();
		} 
		else 
		{
			RefreshScreen();
		}

	}


	protected override void	RefreshScreen()
	{
		base.RefreshScreen();
		
        RefreshScreenCommon(true);		
	}
	
	protected override void	RefreshScreenDoNotResetScrollbars()
	{
		base.RefreshScreenDoNotResetScrollbars();
		
        RefreshScreenCommon(false);		
	}

    /// <summary>
    /// resetScrollbar true sets the scroll bar to 0; false puts back the value it had before the
    /// grid was rebuilt.
    /// </summary>
    private void            RefreshScreenCommon     (bool resetScrollbar)
    {
        // The IDs must be stored first because PopulatePersonnel reads the page slice back through
        // GetEntriesIDsInt.
        SetAllEntriesIDs(RetrieveFilteredAndOrderedEmployeesGlobalIDs(GamePlayerScriptRef.Player));
		
	 
		PopulatePersonnel(SelectedPageNumber, resetScrollbar);
		// The base refresh labelled the pages before the list was rebuilt.
		RefreshSelectedPageNumber();
		
		// The stats cover the whole employee group, not only the entries on the current page.
		PopulateDepartmentManagementStats();
    }

    /// <summary>
    /// Index 0 selects the top scene's base screen.
    /// </summary>
    protected override void		RefreshInGameBaseScreenNameAndVisibility()
	{
		base.RefreshInGameBaseScreenNameAndVisibility();
		
		
		InGameBaseScreen			screen = SceneOrchestratorScriptRef.
										 GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		
		
		screen.SetScreenName(GameWorldScriptRef.GetCommonGameWorldOrUIString("MANAGE_PERSONNEL"));
		screen.SetLowerRightButtonVisible(true);
	}
	
	/// <summary>
	/// The only requirement is an employee type other than INVALID; Initialize stops with an error
	/// otherwise.
	/// </summary>
	protected override	bool	CheckForPublicFieldsValidity()
	{
		if (EmployeeType != PersonnelManager.EmployeeTypeT.INVALID)
			return true;
				
		return false;
	}
	
	public override void 		Initialize	()
	{
		base.Initialize();
		
		if	(CheckForPublicFieldsValidity() == false)
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		InGameBaseScreen			screen = SceneOrchestratorScriptRef.
											 GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		screen.RepositionBuildingAndScreenNamesTable();
		// Shown only when the type is ASTRONAUTS and hidden for every other type.
		AstronautsInRestSeasonFilterGO.SetActive(_employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS);
		
		// Local initialize
		InitializeInner();
		// Overrides any page set through SetValues, so the list always opens on page 1.
		SelectedPageNumber = 1;
		RefreshScreen();
	}


	public void	SetValues(PersonnelManager.EmployeeTypeT employeeType, int selectedPageNumber)
	{
		_employeeType = employeeType;
		SelectedPageNumber = selectedPageNumber;
	}


	/// <summary>
	/// Repositions the names table every frame. On the first frame only, it also records the time
	/// and resets the scroll panel once.
	/// </summary>
	protected override void		Update	()
	{
		base.Update();

		InGameBaseScreen			screen = SceneOrchestratorScriptRef.
											 GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		screen.RepositionBuildingAndScreenNamesTable();
		
		if	(_firstUpdateHasRan == false)
		{
			_firstUpdateHasRan		= true;
			_firstUpdateRanTime		= Time.time;
			VerticalPanel.ResetPosition();
		}

		DisplayInformationMessages();
	}

	private void			PopulatePersonnel			(int pageNumber, 
														 bool resetScrollbar)
	{
		// Saved before the grid is cleared and the panel reset, so the old position can be
		// restored when resetScrollbar is false.
		float					scrollbarValue = VerticalPanelScrollBar.value;
		
		ClearTableOrGrid		(PersonnelGrid);
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
		
		Player					player = GamePlayerScriptRef.Player;

		//retrieve the employees in the required category (ENG / GSS)
		int						pageNumberIndex = pageNumber - 1;
		// Page numbers are 1-based and pages hold 10 entries, so page 3 becomes index 2 for the
		// subset call.
		List<int>				employeesIDs = this.GetIDsSubsetForPage<int>(GetEntriesIDsInt(),
																			 pageNumberIndex,
																			 10);
		//iterate amoungst all the known employees
		for	(int employeeIndexInList = 0; employeeIndexInList < employeesIDs.Count; employeeIndexInList++)
		{
			
			
			//create the new Avl. Employee Entry for this employee
			GameObject	instantiatedAvailableEmployeePrefab = InstantiateAndPositionGridEntry(ManagePersonnelEmployeeEntryPrefab,
																							  PersonnelGrid);
			// Entry index 7 gives the name "007"; zero padding keeps name order equal to list
			// order up to 999 entries.
			instantiatedAvailableEmployeePrefab.name = string.Format("{0:000}", employeeIndexInList);
			
			
			//populate the Avl. Employee Entry
			EmployeeEntryWide		entry = instantiatedAvailableEmployeePrefab.GetComponent<EmployeeEntryWide>();
			
			// Each global ID from the page slice is resolved to an active employee of this
			// overlay's type.
			Employee				employee = GamePlayerScriptRef.Player.
							   									   GetActiveEmployeeUsingGlobalID(EmployeeType,
						            									   							  employeesIDs[employeeIndexInList]);
			
			entry.SetValues			(AssetsProviderScriptRef,
									 player,
									 GameWorldScriptRef,
									 GameWorldScriptRef.PersonnelManagerRef,
									 this.EmployeeType,
									 employee,
									 this,
									 employee.SpecialtyIndexInAdvancedTrainingOrInUse(),
									 true);
			entry.Initialize();

            //dragscroll for new Avl. Employee Entry dragging in ScrollView
			instantiatedAvailableEmployeePrefab.
				GetComponent<UIDragScrollView>().
				scrollView 			= VerticalPanel;
		}
		//make adjustments in ScrollView
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		// Repositioning happens after all entries exist so the grid and panel fit the full page.
		VerticalPanel.ResetPosition();
		
		if (resetScrollbar)
		{
			VerticalPanelScrollBar.value = 0;
		} 
		else
		{
			VerticalPanelScrollBar.value = scrollbarValue;
		}
		
	}

    private void            PopulateDepartmentManagementStats       ()
    {
		Player							player = GamePlayerScriptRef.Player;
        PersonnelCountValueLabel.text = player.GetPersonnelCount(EmployeeType).ToString();
		// Shown as "in training/assigned", for example 3 in training and 5 assigned gives "3/5".
		PersonnelCountInTrainingAssignedValueLabel.text = player.GetPersonnelInTrainingCount(EmployeeType).ToString() + 
					                                      "/" +
					                                      player.GetPersonnelAssignedCount(EmployeeType).ToString();
        PersonnelCountApproachingRetirementAgeValueLabel.text = player.GetPersonnelApproachingRetirementAgeCount(
				                                                GameWorldScriptRef.PersonnelManagerRef,
																EmployeeType).ToString();
        PersonnelAverageMoraleValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(player.
																			   GetPersonnelGroupAverageMorale(EmployeeType));
        TotalSalaryValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.
																									GetPersonnelGroupCombinedSalary(EmployeeType));
    }

    /// <summary>
    /// Left empty, so clicking an entry in this overlay triggers no action here.
    /// </summary>
    public override void  PersonnelEntryClicked(	PersonnelManager.EmployeeTypeT employeeType,		
													int id,
													EmployeeEntry	selectedAvailableEmployeeEntry)
    {
    }
	
	/// <summary>
	/// Returns false to the base class, which uses this choice when listing employees.
	/// </summary>
	protected override bool		ListActiveAndInactiveEmployeesOrActiveOnly()
	{
		return false;
	}

	private void	DisplayInformationMessages()
	{
	}
}
