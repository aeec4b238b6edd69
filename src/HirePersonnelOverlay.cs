/*
 * Runs the hiring screen for one employee type. It requests a batch of candidates, asking for ten
 * and aiming at the group's average morale, and fills one grid with them; clicking an entry moves
 * it between the candidates grid and the recruits grid. Two containers, one per grid, each hold
 * matching lists of IDs and spawned entry objects, and every move, rebuild and hire reads or edits
 * them together. The employee type must be set through SetValues before Initialize, because
 * Initialize fills the candidates grid for that type. Hiring passes through a confirmation popup
 * and then an information popup before HireRecruits adds each recruit to the player and closes the
 * overlay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

//--
public class HirePersonnelOverlay : GenericPersonnelOverlay
{
	//-- Public Inspector properties
	public UILabel AddedFixedCostsValueLabel;
	/// <summary>
	/// Grid and scroll view for candidate entries; when the candidates list holds more than four
	/// IDs after a move, CandidatesGridScrollbar is nudged instead of the grid being rebuilt.
	/// </summary>
	public GameObject CandidatesGrid;
	public UIScrollView CandidatesVerticalPanel;
	public UIScrollBar CandidatesGridScrollbar;
	public GameObject RecruitsGrid;
	public UIScrollView RecruitsVerticalPanel;
	public UIScrollBar RecruitsGridScrollbar;
	/// <summary>
	/// Prefab cloned for every entry in both grids; each fill step fetches its EmployeeEntry and
	/// UIDragScrollView components, so the prefab needs both.
	/// </summary>
	public GameObject HQSETEmployeeEntryPrefab;

	/// <summary>
	/// Stays INVALID until SetValues runs; the batch request and every candidate lookup use it.
	/// </summary>
	private PersonnelManager.EmployeeTypeT _employeeTypeToHire = PersonnelManager.EmployeeTypeT.INVALID;
	private List<int> SETEmployeeIDsList = new List<int>();

	//-- Private data

	private bool _candidatesGridHasBeenUpdated;
	/// <summary>
	/// Each flag marks the grid an entry has just left; PersonnelEntryClicked sets it and
	/// UpdateBothGridsAndFixedCosts reads both flags and then clears them.
	/// </summary>
	private bool _recruitsGridHasBeenUpdated;

	//-- Auxiliary classes
	private class IDsAndEntriesContainer
	{
		/// <summary>
		/// IDs[i] and Entries[i] describe the same candidate, so every add and remove touches both
		/// lists at the same index.
		/// </summary>
		public List<int> IDs = new List<int>();
		public List<GameObject> Entries = new List<GameObject>();
	}

	//-- Private data
	private IDsAndEntriesContainer _candidates = new IDsAndEntriesContainer ();
	private IDsAndEntriesContainer _recruits = new IDsAndEntriesContainer ();

	//----------------------------------------------------------------------
	public PersonnelManager.EmployeeTypeT EmployeeTypeToHire
	{
		get { return _employeeTypeToHire; }
	}

	//----------------------------------------------------------------------
	public void AddSETEmployeeIDsToList(List<int> setEmployeeIDs)
	{
		// Appends without checking for duplicates, so an ID added twice appears twice.
		this.SETEmployeeIDsList.AddRange (setEmployeeIDs);
	}

	//----------------------------------------------------------------------
	protected override void RefreshScreen ()
	{
		base.RefreshScreen ();
		// Each refresh clears the candidate grid and asks the personnel manager for a new batch.
		PopulateCandidatesListFirstTime ();
	}

	//----------------------------------------------------------------------
	protected override void RefreshInGameBaseScreenNameAndVisibility ()
	{
		// Uses the base screen of the top scene, titles it with the recruitment string and hides
		// its lower-right button.
		InGameBaseScreen inGameBaseScreenScriptRef = SceneOrchestratorScriptRef.GetTopSceneBaseScreen (0).GetComponent<InGameBaseScreen> ();
		inGameBaseScreenScriptRef.SetScreenName (this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("PERSONNEL_RECRUITMENT"));
		inGameBaseScreenScriptRef.SetLowerRightButtonVisible (false);
	}

	//----------------------------------------------------------------------
	protected override bool CheckForPublicFieldsValidity ()
	{
		// Returns true, so Initialize always continues past its validity check.
		return true;
	}

	//----------------------------------------------------------------------
	public override void Initialize ()
	{
		base.Initialize ();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError ("Invalid public fields!");
			return;
		}

		// Titles the base screen with the hire-personnel string and repositions its name table
		// before the widgets are filled.
		InGameBaseScreen inGameBaseScreenScriptRef = SceneOrchestratorScriptRef.GetTopSceneBaseScreen (0).GetComponent<InGameBaseScreen> ();
		inGameBaseScreenScriptRef.SetScreenName (this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("HIRE_PERSONNEL"));
		inGameBaseScreenScriptRef.RepositionBuildingAndScreenNamesTable ();

		//-- Update the widgets
		RefreshScreen ();
	}

	//----------------------------------------------------------------------
	protected override void Update ()
	{
		base.Update ();

		// On the first frame, both scroll views are reset and the time is recorded; on every later
		// frame, DisplayInformationMessages runs instead.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;

			this.CandidatesVerticalPanel.ResetPosition ();
			this.RecruitsVerticalPanel.ResetPosition ();
		}
		else
		{
			DisplayInformationMessages ();
		}
	}

	//----------------------------------------------------------------------
	void UpdateBothGridsAndFixedCosts ()
	{
		// Runs after each click on an entry. If more than four IDs remain in a grid that an entry
		// left, the grid is not rebuilt and its scrollbar value is nudged by 0.0001; with four or
		// fewer, the grid is rebuilt from its container.
		if (this._candidatesGridHasBeenUpdated)
		{
			if (this._candidates.IDs.Count > 4)
			{
				this.CandidatesGridScrollbar.scrollValue = this.CandidatesGridScrollbar.scrollValue + 0.0001F;
			}
			else
			{
				RepopulateList (this._candidates, this.CandidatesGrid, this.CandidatesVerticalPanel);
			}
		}

		if (this._recruitsGridHasBeenUpdated)
		{
			if (this._recruits.IDs.Count > 4)
			{
				this.RecruitsGridScrollbar.scrollValue = this.RecruitsGridScrollbar.scrollValue + 0.0001F;
			}
			else
			{
				RepopulateList (this._recruits, this.RecruitsGrid, this.RecruitsVerticalPanel);
			}
		}

		// The fixed-costs label always shows the recruits' salary total, whichever grid changed.
		this.AddedFixedCostsValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace (this.ComputeRecruitsSalariesSum ());

		// Clearing both flags means a grid is touched again only after another entry leaves it.
		_candidatesGridHasBeenUpdated = _recruitsGridHasBeenUpdated = false;
	}

	//----------------------------------------------------------------------
	int ComputeRecruitsSalariesSum ()
	{
		int sum = 0;
		PersonnelManager personnelManagerScriptRef = this.GameWorldScriptRef.PersonnelManagerRef;

		// Each recruit is looked up under the current employee type and its Salary added; with no
		// recruits the sum is 0, and salaries 120, 80 and 100 give 300.
		foreach (int id in this._recruits.IDs)
		{
			PersonnelCandidate candidate = personnelManagerScriptRef.GetPersonnelCandidate (_employeeTypeToHire, id);
			sum += candidate.Salary;
		}

		return sum;
	}

	//----------------------------------------------------------------------
	public void SetValues(PersonnelManager.EmployeeTypeT personnelTypeToHire)
	{
		// Only stores the type; call it before Initialize so that the first candidate batch is for
		// this type.
		this._employeeTypeToHire = personnelTypeToHire;
	}

	//----------------------------------------------------------------------
	void PopulateCandidatesListFirstTime ()
	{
		//-- Clear the candidates list first
		ClearTableOrGrid (this.CandidatesGrid);
		// The grid is emptied and repositioned, and both scroll views are reset, before any new
		// entry is spawned.
		this.CandidatesGrid.GetComponent<UIGrid>().Reposition ();
		this.CandidatesVerticalPanel.ResetPosition ();
		this.RecruitsVerticalPanel.ResetPosition ();

		//-- Fill the list
		PersonnelManager personnelManagerScriptRef = this.GameWorldScriptRef.PersonnelManagerRef;
		Player player = this.GamePlayerScriptRef.Player;
		// The player's average morale for this group is passed as the morale to look for, along
		// with the shared random source and a count of 10.
		float moraleToBeLookedFor = player.GetPersonnelGroupAverageMorale (_employeeTypeToHire);
		List<int> availableCandidates = personnelManagerScriptRef.GetNextBatchOfCandidates (_employeeTypeToHire, moraleToBeLookedFor, this.GameWorldScriptRef.spmRandom, 10);

		// A null batch means no candidates are available; an information popup is shown instead,
		// and its OK handler closes two overlays.
		if (availableCandidates != null)
		{
			Debug.Log ("Filling entries for type " + _employeeTypeToHire);

			foreach (int candidateId in availableCandidates)
			{
				// Each candidate gets a new entry in the candidates grid, filled from the
				// personnel manager's record for its ID.
				GameObject entryGO = InstantiateAndPositionGridEntry(this.HQSETEmployeeEntryPrefab, this.CandidatesGrid);
				EmployeeEntry emEntry = entryGO.GetComponent<EmployeeEntry> ();

				PersonnelCandidate candidate = personnelManagerScriptRef.GetPersonnelCandidate (_employeeTypeToHire, candidateId);

				emEntry.SetValues (this.AssetsProviderScriptRef, 
					               player, 
					               this.GameWorldScriptRef, 
					               this.GameWorldScriptRef.PersonnelManagerRef, 
					               _employeeTypeToHire, 
					               candidate, 
					               this, 
					               -1, 
					               true);

				// Pointing the drag component at the candidates scroll view makes dragging an
				// entry scroll that panel.
				entryGO.GetComponent<UIDragScrollView> ().scrollView = this.CandidatesVerticalPanel;

				// The ID and the entry are appended together so that their indices stay matched.
				this._candidates.IDs.Add (candidateId);
				this._candidates.Entries.Add (entryGO);

				Debug.Log ("Adding candidate ID: " + candidateId);
			}

			//-- Reposition grid
			this.CandidatesGrid.GetComponent<UIGrid> ().Reposition ();
			// Both grids are repositioned once after the loop, not once per entry.
			this.RecruitsGrid.GetComponent<UIGrid> ().Reposition ();
			this.CandidatesVerticalPanel.ResetPosition ();
			this.RecruitsVerticalPanel.ResetPosition ();
		}
		else
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("NO_MORE_RECRUITS"),
				OnNoMoreRecruitsOKButtonClicked, true);
		}
	}

	//----------------------------------------------------------------------
	void OnNoMoreRecruitsOKButtonClicked ()
	{
		// Two removals: first the popup itself, then the overlay that was beneath it.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
	}

	//----------------------------------------------------------------------
	void RepopulateList (IDsAndEntriesContainer containerList, GameObject grid, UIScrollView verticalPanel)
	{
		//-- Clear the list first
		ClearTableOrGrid (grid);
		// Clears and resets the grid, then spawns one entry per stored ID, in order.
		grid.GetComponent<UIGrid>().Reposition ();
		verticalPanel.ResetPosition ();

		//-- Fill the list
		Player player = this.GamePlayerScriptRef.Player;
		PersonnelManager personnelManagerScriptRef = this.GameWorldScriptRef.PersonnelManagerRef;

		for (int i=0; i<containerList.IDs.Count; i++)
		{
			GameObject entryGO = InstantiateAndPositionGridEntry (this.HQSETEmployeeEntryPrefab, grid);
			EmployeeEntry emEntry = entryGO.GetComponent<EmployeeEntry> ();

			PersonnelCandidate candidate = personnelManagerScriptRef.GetPersonnelCandidate (_employeeTypeToHire, containerList.IDs [i]);

			//-- Do not show speciality in this overlay.
			emEntry.SetValues (this.AssetsProviderScriptRef, 
				               player, 
				               this.GameWorldScriptRef, 
				               this.GameWorldScriptRef.PersonnelManagerRef, 
				               _employeeTypeToHire, 
				               candidate, 
				               this, 
				               -1, 
				               true);

			entryGO.GetComponent<UIDragScrollView> ().scrollView = verticalPanel;

			// Overwrites the slot at the same index rather than appending, so Entries must already
			// be as long as IDs; the other edits keep both lists the same length.
			containerList.Entries[i] = entryGO;
		}

		//-- Reposition grid
		grid.GetComponent<UIGrid>().Reposition ();
		verticalPanel.ResetPosition ();
	}

    //----------------------------------------------------------------------
	public override void PersonnelEntryClicked  (PersonnelManager.EmployeeTypeT employeeType,
		                                         int globalID,
		                                         EmployeeEntry selectedAvailableEmployeeEntry)
	{
		Debug.Log ("HirePersonnelOverlay. Entry Global ID clicked: " + globalID);
		// The ID is looked up among candidates first. A candidate moves to recruits only if the
		// capacity check passes; a failing check shows its own popup and leaves both grids
		// unchanged.
		int index = _candidates.IDs.FindIndex (o => o == globalID);
		if (index != -1)
		{
			if (!HasMaxCapacityBeenReached(employeeType))
			{
				RemoveEntryFromOnePanelAndInsertInTheOppositeOne (index, globalID,
					                                              _candidates, _recruits,
					                                              this.CandidatesGrid, this.RecruitsGrid,
					                                              this.RecruitsVerticalPanel);
				this._candidatesGridHasBeenUpdated = true;
			}
		}
		else
		{
			// An ID not found among candidates is treated as a recruit and moved back to the
			// candidates grid; this path does not check capacity.
			index = _recruits.IDs.FindIndex (o => o == globalID);
			RemoveEntryFromOnePanelAndInsertInTheOppositeOne (index, globalID,
				                                              _recruits, _candidates,
				                                              this.RecruitsGrid, this.CandidatesGrid,
				                                              this.CandidatesVerticalPanel);
			this._recruitsGridHasBeenUpdated = true;
		}

		// Rebuilds or nudges whichever grid was flagged above and updates the fixed-costs label.
		UpdateBothGridsAndFixedCosts ();
	}

    //----------------------------------------------------------------------
	protected override bool ListActiveAndInactiveEmployeesOrActiveOnly ()
	{
		return false;
	}

	//----------------------------------------------------------------------
	void RemoveEntryFromOnePanelAndInsertInTheOppositeOne (int index, int globalID,
		                                                   IDsAndEntriesContainer sourceContainer, IDsAndEntriesContainer targetContainer,
		                                                   GameObject sourceGrid, GameObject targetGrid, UIScrollView targetVerticalPanel)
	{
		// Unparenting before DestroyImmediate removes the entry from the source grid's children at
		// once, so the Reposition below lays out only the remaining entries.
		sourceContainer.Entries [index].transform.parent = null; //-- unparent
		GameObject.DestroyImmediate (sourceContainer.Entries [index]);
		// The entry and the ID are removed at the same index to keep the source lists paired.
		sourceContainer.Entries.RemoveAt (index);
		sourceContainer.IDs.RemoveAt (index);

		// The new entry is spawned in the target grid and appended, so a moved candidate always
		// lands at the end of the other list.
		GameObject entryGO = InstantiateAndPositionGridEntry (this.HQSETEmployeeEntryPrefab, targetGrid);
		EmployeeEntry emEntry = entryGO.GetComponent<EmployeeEntry> ();

		PersonnelCandidate candidate = GameWorldScriptRef.PersonnelManagerRef.GetPersonnelCandidate (_employeeTypeToHire, globalID);
		emEntry.SetValues (this.AssetsProviderScriptRef, 
			               this.GamePlayerScriptRef.Player, 
			               this.GameWorldScriptRef, 
			               this.GameWorldScriptRef.PersonnelManagerRef, 
			               _employeeTypeToHire, 
			               candidate, 
			               this, 
			               -1, 
			               true);

		entryGO.GetComponent<UIDragScrollView> ().scrollView = targetVerticalPanel;

		targetContainer.Entries.Add (entryGO);
		targetContainer.IDs.Add (globalID);

		// Both grids are repositioned and both scroll views reset, whichever grid was the target.
		sourceGrid.GetComponent<UIGrid>().Reposition ();
		targetGrid.GetComponent<UIGrid>().Reposition ();
		this.CandidatesVerticalPanel.ResetPosition ();
		this.RecruitsVerticalPanel.ResetPosition ();
	}

	//----------------------------------------------------------------------
	bool HasMaxCapacityBeenReached (PersonnelManager.EmployeeTypeT employeeType)
	{
		bool hasMaxCapacityBeenReached = false;

		Player player = GamePlayerScriptRef.Player;
		int currentPersonnelCount = player.GetPersonnelCount (employeeType);
		int recruitedListCount = _recruits.Entries.Count;
		int maxPersonnelCapacity = GamePlayerScriptRef.Player.GetPersonnelMaxCapacity (employeeType, GameWorldScriptRef.SpaceComplexDataManagerRef);

		// Counts the staff already employed, the recruits already picked and the one being added.
		// With 8 employed, 2 picked and a capacity of 10, the total is 11 > 10, so the popup is
		// shown and true is returned; with a capacity of 11, it returns false.
		if (currentPersonnelCount + recruitedListCount + 1 > maxPersonnelCapacity)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("MAX_CAPACITY_PERSONNEL"),
				OnMaxCapacityHasBeenReachedOKButtonClicked, true);
			hasMaxCapacityBeenReached = true;
		}

		return hasMaxCapacityBeenReached;
	}

	//----------------------------------------------------------------------
	void OnMaxCapacityHasBeenReachedOKButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
	}

	//----------------------------------------------------------------------
	public void ShowHireRecruitsConfirmationDialog ()
	{
		// Salaries are summed the same way as in ComputeRecruitsSalariesSum. With at least one
		// recruit, a Yes/No popup quotes the count and the salary total, so 3 recruits at 100, 200
		// and 300 quote 3 and 600; with none, an OK popup asks for a selection and nothing else
		// happens.
		int numberOfEntriesSelected = this._recruits.IDs.Count;
		int salariesSum = 0;
		foreach (int idAux in this._recruits.IDs)
		{
			salariesSum += GameWorldScriptRef.PersonnelManagerRef.GetPersonnelCandidate (_employeeTypeToHire, idAux).Salary;
		}

		//--
		if (numberOfEntriesSelected > 0)
		{
			string messageToDisplay = GameWorldScriptRef.GetCommonGameWorldOrUIString ("DO_YOU_WANT_TO_HIRE")
				+ " "
				+ numberOfEntriesSelected.ToString ()
				+ " "
				+ GameWorldScriptRef.GetCommonGameWorldOrUIString ("CANDIDATE_S")
				+ ". "
				+ GameWorldScriptRef.GetCommonGameWorldOrUIString ("ADD_FIXED_COST_OF")
				+ " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(salariesSum) +" "
				+ GameWorldScriptRef.GetCommonGameWorldOrUIString ("EVERY_SEASON");
			this.SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
                this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("CONFIRMATION"),
                messageToDisplay,
                this.GameWorldScriptRef,
                OnYesButtonClicked, OnNoButtonClicked, true, false);
		}
		else
		{
			this.SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("SELECT_AT_LEAST_ONE_CANDIDATE"),
				OnOKButtonClicked, true);	
		}
	}

	//----------------------------------------------------------------------
	void OnYesButtonClicked ()
	{
		// Yes replaces the confirmation popup with an information popup; hiring happens only when
		// that popup's OK is pressed.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);

		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen", 
			this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
			this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("AFTER_UNDERGOING_BASIC_TRAINING"),
			OnInfoPopupOKButtonClicked, true);
	}

    //----------------------------------------------------------------------
	void OnInfoPopupOKButtonClicked ()
	{
		this.SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
		// The popup is removed before hiring, so the RemoveTopmostOverlay inside HireRecruits
		// closes the overlay beneath it.
		HireRecruits ();
	}

	//----------------------------------------------------------------------
	void OnNoButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
	}

	//----------------------------------------------------------------------
	void OnOKButtonClicked ()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);	
	}

	//----------------------------------------------------------------------
	void HireRecruits ()
	{
		PersonnelManager personnelManager = this.GameWorldScriptRef.PersonnelManagerRef;

		// Each recruit's candidate record is copied field by field into a new employee of the
		// player, stamped with the current period and year.
		foreach (int id in this._recruits.IDs)
		{
			PersonnelCandidate candidate = personnelManager.GetPersonnelCandidate(_employeeTypeToHire, id);
			GamePlayerScriptRef.Player.AddNewEmployee (_employeeTypeToHire,
				candidate.GlobalID,
				candidate.Name,
				candidate.Age,
                candidate.Salary,
	            candidate.Morale,
				candidate.LearningPotential, 
				this.GameWorldScriptRef.CurrPeriod,
                this.GameWorldScriptRef.CurrYear, 
				candidate.GetAllSkillCompetencies (),
				candidate.Sex,
				candidate.HasOwnPortrait,
				candidate.GenericPortraitID);
				
		}
		
		// After the employees are added, the personnel manager acknowledges the current batch of
		// 10 for this type, and the player records a batch hired in the current year.
		GameWorldScriptRef.PersonnelManagerRef.AcknowledgeCurrentBatchOfCandidates (_employeeTypeToHire, 10);

		this.GameWorldScriptRef.GamePlayerScriptRef.Player.EmployeeBatchHasBeenHired (this._employeeTypeToHire, this.GameWorldScriptRef.CurrYear);

		// Closes the topmost overlay before the group check below may open the personnel list.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);

		//-- Open the personnel list automatically when these recruits are the whole group
		if (GamePlayerScriptRef.Player.GetPersonnelCount (_employeeTypeToHire) == _recruits.IDs.Count)
		{
			// For example, if no one of this type was employed before, hiring 3 gives a count of
			// 3, which matches the recruits count.
			SceneOrchestratorScriptRef.AddManagePersonnelMainOverlayToBaseScreen (this._employeeTypeToHire, GamePlayerScriptRef.Player);
		}
	}

	//-- Auxiliary methods
	//----------------------------------------------------------------------
	void DisplayInformationMessages ()
	{
		if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed ())
		{
			return;
		}
	}
}
