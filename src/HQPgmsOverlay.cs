/*
 * Runs the headquarters programs overlay for one program category. The left panel shows the
 * selected program's image, name, description and an action button, and the right panel lists that
 * program's mission configurations with their availability. SetValues supplies the solar system
 * element, category and program before Initialize. Initialize sets the titles, the base screen
 * header and the navigation bar, loads the category's programs, finds the selected one and
 * refreshes. Previous and next buttons cycle through the loaded list, and each change of selection
 * goes through SetNewSelectedPgmID, which rebuilds both panels through RefreshScreen.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

public class HQPgmsOverlay : HQInitiateManageProgramsOverlay
{
	/// <summary>
	/// Tracks which of the three mutually exclusive buttons is shown. BUTTON_ACTIVE_NONE is only
	/// the starting value, so the first RefreshScreen always toggles the buttons.
	/// </summary>
	private enum ButtonActiveKindT
	{
		BUTTON_ACTIVE_NONE 				= -1,
		OPEN_PROGRAM_BUTTON_ACTIVE 		= 0,
		PROGRAM_ALREADY_OPENED_BUTTON 	= 1,
		PROGRAM_UNAVAILABLE_BUTTON		= 2
	}
	
	#region Public fields
	
	public UILabel DescriptionLabel;
	public GameObject MsnCnfgsGrid;
	public UIScrollView VerticalPanel;
	public GameObject HQMsnCnfgEntryPrefab;

	public GameObject NavigationBarPrefab;
	public GameObject NavigationBarNode;
	
	public UITexture MainPgmImage;
	public UILabel MainPgmNameLabel;
	public UILabel ProgramDescription;
	public UIScrollView ProgramDescriptionVerticalPanel;
	
	public GameObject OpenProgramButton;
	public GameObject ProgramAlreadyOpenedButton;
	public GameObject ProgramUnavailableButton;
	
	public HQPgmCtgsPgmInfoButtonER HQPgmInformationButtonERScriptRef;
	
	#endregion

	#region Private/protected fields
	
	/// <summary>
	/// Position of the selected program in _programs, or -1 from FindIndex when its ID is not in
	/// the list.
	/// </summary>
	private int _selectedPgmIndex;
	
	private List<Program> _programs = new List<Program>();
	
	private ButtonActiveKindT _lastButtonActive = ButtonActiveKindT.BUTTON_ACTIVE_NONE;
	private ButtonActiveKindT _currButtonActive = ButtonActiveKindT.BUTTON_ACTIVE_NONE;
	
	#endregion
	
	#region Inteface
	
	/// <summary>
	/// A request for the already selected pair is ignored, so no refresh happens. Otherwise the
	/// method stores the IDs, derives the index again and rebuilds both panels.
	/// </summary>
	public void SetNewSelectedPgmID(string selectedPgmCtgID, string selectedPgmID)
	{
		if(SelectedPgmCtgID.Equals(selectedPgmCtgID) &&
		   SelectedPgmID.Equals(selectedPgmID))
		{
			return;
		}
		
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
		
		UpdateSelectedPgmIDIndex();
		RefreshScreen();
	}
	
	private void UpdateSelectedPgmIDIndex()
	{
		// Matches on the program ID alone, because _programs holds the programs of a single
		// category.
		_selectedPgmIndex = _programs.FindIndex(o => o.PgmID.Equals(_selectedPgmID));
	}
	
	public void SelectNextPgm()
	{
		int lastSelectedPgmIndex = _selectedPgmIndex;
		// Wraps around: with 3 programs, index 2 becomes 0, and an index of -1 also becomes 0.
		// With a single program the ID stays the same, so SetNewSelectedPgmID returns without
		// refreshing.
		_selectedPgmIndex = (_selectedPgmIndex + 1) % _programs.Count;
		
		SetNewSelectedPgmID(SelectedPgmCtgID, _programs[_selectedPgmIndex].PgmID);
	}
	
	public void SelectPreviousPgm()
	{
		int lastSelectedPgmIndex = _selectedPgmIndex;
		// Decrements first and then wraps: with 3 programs, index 0 becomes 2.
		if((_selectedPgmIndex -= 1) < 0)
		{
			_selectedPgmIndex = _programs.Count - 1;
		}
		
		SetNewSelectedPgmID(SelectedPgmCtgID, _programs[_selectedPgmIndex].PgmID);
	}
		
	#endregion
	
	#region implemented abstract members of UIScreenOrOverlay
	
	/// <summary>
	/// Rebuilds the left and right panels for the current selection, then shows the button that
	/// matches the program's state. An opened program shows the already-opened button even if it
	/// could also be opened.
	/// </summary>
	protected override void RefreshScreen ()
	{
		base.RefreshScreen();
		
		ProgramsManager pgmsManager = GameWorldScriptRef.ProgramsManagerRef;
		
		Player playerScript = GamePlayerScriptRef.Player;
		bool pgmAlreadyOpened = playerScript.IsProgramOpened(SelectedPgmCtgID, SelectedPgmID);
		
		List<string> unopenedGoalsIDs = new List<string>();
		// Available only when both the category and the program can be opened with the player's
		// achieved goals.
		bool pgmAvailable = (pgmsManager.CanOpenProgramCategory(SelectedPgmCtgID, playerScript.GoalsAchievedIDs) &&
		                     pgmsManager.CanOpenProgram(SelectedPgmCtgID, SelectedPgmID, playerScript.GoalsAchievedIDs, unopenedGoalsIDs) );
		
		UpdateMainPgmImageLabelAndDescription();
		PopulateMissionConfigurations();
		
		_lastButtonActive = _currButtonActive;
		if(pgmAlreadyOpened)
		{
			_currButtonActive = ButtonActiveKindT.PROGRAM_ALREADY_OPENED_BUTTON;
		}
		else if(pgmAvailable)
		{
			_currButtonActive = ButtonActiveKindT.OPEN_PROGRAM_BUTTON_ACTIVE;
		}
		else
		{
			_currButtonActive = ButtonActiveKindT.PROGRAM_UNAVAILABLE_BUTTON;
		}
		
		// The buttons are changed only when the kind differs from the previous refresh.
		if(_lastButtonActive != _currButtonActive)
		{
			if(_currButtonActive == ButtonActiveKindT.OPEN_PROGRAM_BUTTON_ACTIVE)
			{
				OpenProgramButton.SetActive(true);
				ProgramAlreadyOpenedButton.SetActive(false);
				ProgramUnavailableButton.SetActive(false);
			}
			else if(_currButtonActive == ButtonActiveKindT.PROGRAM_ALREADY_OPENED_BUTTON)
			{
				OpenProgramButton.SetActive(false);
				ProgramAlreadyOpenedButton.SetActive(true);
				ProgramUnavailableButton.SetActive(false);
			}
			else if(_currButtonActive == ButtonActiveKindT.PROGRAM_UNAVAILABLE_BUTTON)
			{
				OpenProgramButton.SetActive(false);
				ProgramAlreadyOpenedButton.SetActive(false);
				ProgramUnavailableButton.SetActive(true);
			}
		}
	}
	
	protected override bool CheckForPublicFieldsValidity ()
	{
		// The solar system element must be defined, and both IDs must be non-empty.
		if(SelectedSolarSystemElementKind == SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED ||
		   SelectedPgmCtgID.Equals(string.Empty) ||
		   SelectedPgmID.Equals(string.Empty))
		{
			return false;
		}
		
		return true;
	}

	#endregion

	#region Interface

	/// <summary>
	/// Must run before Initialize, which validates these fields.
	/// </summary>
	public void SetValues(SolarSystemElementsKindT selectedSolarSystemElementKind, string selectedPgmCtgID, string selectedPgmID)
	{
		_selectedSolarSystemElementKind = selectedSolarSystemElementKind;
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
	}

	#endregion

	#region implemented abstract members of UIScreenOrOverlay

	public override void Initialize ()
	{
		base.Initialize();
		
		if(!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		LeftPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_SELECTION");
		RightPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSNCNFG_SELECTION");
		
		DescriptionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DESCRIPTION");

		
		SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString(GamePlayerScriptRef.Player.SpaceAgency + "_HQ"), GameWorldScriptRef.GetCommonGameWorldOrUIString("PROGRAMS"), true, true, true);
		
		InstantiateAndPositionNavigationBar(NavigationBarPrefab, NavigationBarNode, false, false, true, true, SelectedSolarSystemElementKind, SelectedPgmCtgID, string.Empty, -1);
		
		// _programs must be loaded before UpdateSelectedPgmIDIndex looks up the selected ID in it.
		PopulateProgramsThumbnails();
		
		UpdateSelectedPgmIDIndex();
		
		RefreshScreen();
	}

	protected override void Update ()
	{
		base.Update();
		
		// On the first frame only the mission configuration panel is reset; later frames call
		// DisplayInformationMessages.
		if(!_firstUpdateHasRan)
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

	#endregion

	private void PopulateProgramsThumbnails()
	{
		ProgramsManager ProgramsManagerScript = GameWorldScriptRef.ProgramsManagerRef;
		
		_programs = ProgramsManagerScript.GetProgramsAsList(SelectedPgmCtgID);
		
		// The program count is passed to the base class method that handles the previous and next
		// buttons.
		UpdateLeftPanelPreviousNextSelectedElementButtons(_programs.Count);
	}
	
	private void UpdateMainPgmImageLabelAndDescription()
	{
		AssetsProviderScriptRef.GetProgramTexture(SelectedPgmCtgID, SelectedPgmID, delegate(UnityEngine.Object value)
		{
			MainPgmImage.mainTexture = (Texture)value;
		});
		
		ProgramsManager pgmsManager = GameWorldScriptRef.ProgramsManagerRef;
		MainPgmNameLabel.text = pgmsManager.GetProgramName(SelectedPgmCtgID, SelectedPgmID);
		ProgramDescription.text = pgmsManager.GetProgramDescription(SelectedPgmCtgID, SelectedPgmID);
		ProgramDescriptionVerticalPanel.ResetPosition();
		
		// Keeps the program information button pointed at the current selection.
		HQPgmInformationButtonERScriptRef.PgmCtgID = SelectedPgmCtgID;
		HQPgmInformationButtonERScriptRef.PgmID = SelectedPgmID;
	}
		
	/// <summary>
	/// Clears and rebuilds the right panel on every refresh, with one entry for each mission
	/// configuration index from 0 to the count minus one.
	/// </summary>
	private void PopulateMissionConfigurations()
	{
		ClearTableOrGrid(MsnCnfgsGrid);
		RightVerticalPanelScrollBar.scrollValue = 0.0f;
		
		MsnCnfgsGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
		
		MissionsConfigurationsManager MsnCnfgsManagerScript = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		int numberOfMsnCnfgs = MsnCnfgsManagerScript.GetNumberOfMissionsConfigurations(SelectedPgmCtgID, SelectedPgmID);
		
		Player playerScript = GamePlayerScriptRef.Player;
		for(int msnCnfgIndex = 0; msnCnfgIndex < numberOfMsnCnfgs; msnCnfgIndex++)
		{
			GameObject msnCnfgGameObj = InstantiateAndPositionGridEntry(HQMsnCnfgEntryPrefab, MsnCnfgsGrid);
			// Names are zero-padded to three digits; for example, index 7 becomes "007" and index
			// 12 becomes "012".
			msnCnfgGameObj.name = string.Format("{0:000}", msnCnfgIndex);
			
			HQPgmsMsnCnfgEntry hqMsnCnfgScript = msnCnfgGameObj.GetComponent<HQPgmsMsnCnfgEntry>();
			hqMsnCnfgScript.SetValues(SelectedSolarSystemElementKind, SelectedPgmCtgID, SelectedPgmID, msnCnfgIndex, this, MsnCnfgsManagerScript.GetMissionConfigurationName(SelectedPgmCtgID, SelectedPgmID, msnCnfgIndex), playerScript, GameWorldScriptRef, GameWorldScriptRef.MissionsConfigurationsManagerRef, AssetsProviderScriptRef);
			// The state is assigned after SetValues and Initialize; its setter recolours the
			// thumbnail border.
			hqMsnCnfgScript.Initialize();	
			
			// The state is chosen by checking in order. A category that cannot be opened gives
			// state 0. An opened program gives 1 or 2, depending on the strict goals for this
			// configuration. Otherwise the state is 3 when the program can be opened and 4 when it
			// cannot.
			if(!GameWorldScriptRef.ProgramsManagerRef.CanOpenProgramCategory(SelectedPgmCtgID, playerScript.GoalsAchievedIDs))
			{
				hqMsnCnfgScript.MsnCnfgEntryState = HQPgmsMsnCnfgEntry.MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PGM_CTG_CANNOT_BE_OPENED;
			}
			else if(playerScript.IsProgramOpened(SelectedPgmCtgID, SelectedPgmID))
			{
				bool playerFullfillsStrictGoals = GameWorldScriptRef.MissionsConfigurationsManagerRef.PlayerFullfillsStrictGoalsDependencies(playerScript, SelectedPgmCtgID, SelectedPgmID, msnCnfgIndex);
				if(playerFullfillsStrictGoals)
				{
					hqMsnCnfgScript.MsnCnfgEntryState = HQPgmsMsnCnfgEntry.MsnCnfgEntryStateKindT.AVAILABLE_PROGRAM_ALREADY_OPENED;
				}
				else
				{
					hqMsnCnfgScript.MsnCnfgEntryState = HQPgmsMsnCnfgEntry.MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_MISSING_STRICT_GOALS;	
				}
			}
			else
			{
				List<string> unopenedGoalsIDs = new List<string>();
				if(GameWorldScriptRef.ProgramsManagerRef.CanOpenProgram(SelectedPgmCtgID, SelectedPgmID, playerScript.GoalsAchievedIDs, unopenedGoalsIDs))
				{
					hqMsnCnfgScript.MsnCnfgEntryState = HQPgmsMsnCnfgEntry.MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PGMCTG_CAN_BE_OPENED;
				}
				else
				{
					hqMsnCnfgScript.MsnCnfgEntryState = HQPgmsMsnCnfgEntry.MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PROGRAM_CANNOT_BE_OPENED;
				}
				
				
			}
			
			// Lets a drag on the entry scroll the vertical panel.
			msnCnfgGameObj.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
		}
		
		// Lays out the grid and scrolls back to the top once all entries exist.
		MsnCnfgsGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
	}
	
	private void DisplayInformationMessages()
	{
		if(SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
		{
			return;
		}
	}
}
