/*
 * Screen for browsing the program categories of one solar-system element kind. The left panel
 * steps through category IDs and shows the selected category's image, name, description and one of
 * three status buttons. The right panel lists that category's programs as HQPgmCtgsPgmEntry rows.
 * SetValues must supply the kind and a starting category before Initialize, which loads the
 * category IDs, finds the starting one's index and calls RefreshScreen. Thumbnail clicks and the
 * previous/next buttons all go through SetNewSelectedPgmCtg, which keeps _selectedPgmCtgID and
 * _selectedPgmCtgIDIndex in step and rebuilds the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQPgmCtgsOverlay : HQInitiateManageProgramsOverlay
{
    // Public Fields --------------------

    // References
    // --
    public UILabel                  DescriptionLabel;
    public GameObject               PgmsGrid;
    public UIScrollView             VerticalPanel;
    public GameObject               HQPgmEntryPrefab;
    public GameObject               NavigationBarPrefab;
    public GameObject               NavigationBarNode;
    public UITexture                MainPgmCtgImage;    
    public UILabel                  MainPgmCtgNameLabel;
    public UILabel                  ProgramCategoryDescription;
    public UIScrollView             ProgramCategoryDescriptionVerticalPanel;
    public GameObject               ProgramCategoryAlreadyOpenedButton;
    public GameObject               ProgramCategoryAvailableButton;
    public GameObject               ProgramCategoryUnavailableButton;

    // Private Fields --------------------

    // Data
    // --
    private int                     _selectedPgmCtgIDIndex = 0;
    /// <summary>
    /// Empty until Initialize fills it through PopulateProgramCategoriesThumbnails; its order
    /// defines what next and previous mean.
    /// </summary>
    private List<string>            _pgmCtgIDs             = new List<string>();

    // Public Methods --------------------

    public void SetNewSelectedPgmCtg(string selectedPgmCtgID)
    {
        // Re-selecting the current category skips the rebuild, so with a single category in the
        // list the next and previous buttons change nothing.
        if (SelectedPgmCtgID.Equals(selectedPgmCtgID))
        {
            return;
        }

        _selectedPgmCtgID     = selectedPgmCtgID;
        UpdateSelectedPgmCtgIDIndex();        
        RefreshScreen();
    }

    private void UpdateSelectedPgmCtgIDIndex()
    {
        // FindIndex returns -1 when no ID matches; SelectNextPgmCtg would then move to index 0.
        _selectedPgmCtgIDIndex = _pgmCtgIDs.FindIndex(o => o.Equals(_selectedPgmCtgID));
    }

    public void SelectNextPgmCtg()
    {        
        int previousIndex       = _selectedPgmCtgIDIndex;
        // Wraps forward: with 3 categories and index 2, (2+1) % 3 gives 0, the first category.
        _selectedPgmCtgIDIndex  = (++_selectedPgmCtgIDIndex) % _pgmCtgIDs.Count;        
        SetNewSelectedPgmCtg(_pgmCtgIDs[_selectedPgmCtgIDIndex]);        
    }

    public void SelectPreviousPgmCtgID()
    {        
        int previousIndex = _selectedPgmCtgIDIndex;
        // Wraps backward: from index 0 the decrement gives -1, so the index becomes Count - 1,
        // e.g. 2 for 3 categories.
        if (--_selectedPgmCtgIDIndex < 0)
        {
            _selectedPgmCtgIDIndex = _pgmCtgIDs.Count - 1;
        }
        SetNewSelectedPgmCtg(_pgmCtgIDs[_selectedPgmCtgIDIndex]);        
    }

    // Global Methods --------------------
    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        // Both flags are computed before the panels are rebuilt; opening a category depends on the
        // player's achieved goals.
        bool pgmCtgOpened = GameWorldScriptRef.GamePlayerScriptRef.Player.IsProgramCategoryOpened(SelectedPgmCtgID);
        bool canPgmCtgBeOpened = GameWorldScriptRef.ProgramsManagerRef.CanOpenProgramCategory(SelectedPgmCtgID, GameWorldScriptRef.GamePlayerScriptRef.Player.GoalsAchievedIDs);
        UpdateMainPgmCtgImageLabelAndDescription();
        // The category flag is passed down so that every program in a category that cannot be
        // opened is marked CANNOT_BE_OPENED.
        PopulatePrograms(canPgmCtgBeOpened);

        // All three status buttons are hidden first, then exactly one is shown, with the opened
        // state taking priority over availability.
        ProgramCategoryAlreadyOpenedButton.SetActive(false);
        ProgramCategoryUnavailableButton.SetActive(false);
        ProgramCategoryAvailableButton.SetActive(false);

        if (pgmCtgOpened)
        {
            ProgramCategoryAlreadyOpenedButton.SetActive(true);
        }
        else if (canPgmCtgBeOpened)
        {
            ProgramCategoryAvailableButton.SetActive(true);
        }
        else
        {
            ProgramCategoryUnavailableButton.SetActive(true);
        }         
    }

	protected override bool CheckForPublicFieldsValidity()
	{
        // Requires a non-empty category ID and a defined element kind, which is what SetValues
        // must have supplied before Initialize.
        if (SelectedPgmCtgID.Equals(string.Empty) || SelectedSolarSystemElementKind == SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED)
		{
			return false;
		}

		return true;
	}

    public void SetValues(SolarSystemElementsKindT selectedSolarSystemElementKind, string selectedPgmCtgID)
    {
        _selectedSolarSystemElementKind = selectedSolarSystemElementKind;
        _selectedPgmCtgID               = selectedPgmCtgID;
    }


	public override void Initialize()
	{
		base.Initialize();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

        // The panel titles and the description header come from fixed UI string keys and do not
        // depend on the selected category.
        LeftPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PGMCTG_SELECTION");
        RightPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_SELECTION");
        DescriptionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DESCRIPTION");

        // The base screen title key is built from the player's space agency plus "_HQ"; for an
        // agency value A the lookup key is "A_HQ".
        SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString(GamePlayerScriptRef.Player.SpaceAgency + "_HQ"),
                                                                                                       GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_CTGS"),
                                                                                                       true, true, true);
        InstantiateAndPositionNavigationBar(NavigationBarPrefab, NavigationBarNode, false, true, true, true, SelectedSolarSystemElementKind, SelectedPgmCtgID, string.Empty, -1);

        // Load the program category IDs, find the selected one among them and fill the screen with its information.

        PopulateProgramCategoriesThumbnails();
        // Must follow PopulateProgramCategoriesThumbnails, because FindIndex searches the
        // _pgmCtgIDs list that call loads.
        UpdateSelectedPgmCtgIDIndex();
        
        RefreshScreen();
	}

	protected override void Update()
	{
		base.Update();

		// The first frame only records its time and resets the programs panel scroll; later frames
		// call DisplayInformationMessages.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            VerticalPanel.ResetPosition();
		}
        else
        {
            // Regular run of the Update Loop
            DisplayInformationMessages();
        }
	}

    // Private Methods -------------------
    private void PopulateProgramCategoriesThumbnails()
    {
        // Loads the category IDs for the selected kind and sizes the previous/next controls from
        // their count.
        ProgramsManager programsManagerRef = GameWorldScriptRef.ProgramsManagerRef;

        // Check the game programs database for program category IDs
        _pgmCtgIDs = programsManagerRef.GetPgmCtgsIDsBasedOnSolarSystemElementKind(SelectedSolarSystemElementKind);

        // Update the navigation buttons
        UpdateLeftPanelPreviousNextSelectedElementButtons(_pgmCtgIDs.Count);
    }

    /// <summary>
    /// Runs on every selection change, so the image, name and description always match
    /// SelectedPgmCtgID.
    /// </summary>
    private void UpdateMainPgmCtgImageLabelAndDescription()
    {
        // Update the Texture, Name and Description Values for the main program category image widget
        AssetsProviderScriptRef.GetProgramCategoryTexture(SelectedPgmCtgID, delegate(Object value)
        {
            MainPgmCtgImage.mainTexture = (Texture)value;
        });

        ProgramsManager programsManagerRef = GameWorldScriptRef.ProgramsManagerRef;
        MainPgmCtgNameLabel.text = programsManagerRef.GetProgramCategoryName(SelectedPgmCtgID);
        ProgramCategoryDescription.text = programsManagerRef.GetProgramCategoryDescription(SelectedPgmCtgID);

        // Resets the description scroll so that a newly selected category's text starts at the
        // top.
        ProgramCategoryDescriptionVerticalPanel.ResetPosition();
    }

    private void PopulatePrograms(bool pgmCtgCanBeOpened)
    {
        // Clear the table contents        
        ClearTableOrGrid(PgmsGrid);
        // Old program rows are removed and the scroll reset before rebuilding, so a category
        // change never shows rows from the previous category.
        RightVerticalPanelScrollBar.scrollValue = 0.0f;
        PgmsGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();

        ProgramsManager pgmsManager = GameWorldScriptRef.ProgramsManagerRef;

        Dictionary<string, Program> programDatabase = pgmsManager.GetPrograms(SelectedPgmCtgID);
        var i = 0;
        foreach (KeyValuePair<string, Program> program in programDatabase)
        {
            Program programEntry = program.Value;
            GameObject newProgram = InstantiateAndPositionGridEntry(HQPgmEntryPrefab, PgmsGrid);
            // Rows are named with three-digit indexes in dictionary enumeration order, e.g. "000",
            // "001".
            newProgram.name = string.Format("{0:000}", i);
            // The configuration count decides whether the row shows its multiple-configurations
            // button, which appears only for more than one.
            int numMsnCnfgs = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetNumberOfMissionsConfigurations(SelectedPgmCtgID, programEntry.PgmID);

            // Set Values for the Program Entry
            HQPgmCtgsPgmEntry pgmEntry = newProgram.GetComponent<HQPgmCtgsPgmEntry>();
            pgmEntry.Initialize();
            pgmEntry.SetValues(SelectedSolarSystemElementKind, SelectedPgmCtgID, programEntry.PgmID, this, pgmsManager.GetProgramName(SelectedPgmCtgID, programEntry.PgmID),
                               pgmCtgCanBeOpened, numMsnCnfgs, GamePlayerScriptRef.Player, GameWorldScriptRef.ProgramsManagerRef, GameWorldScriptRef.MissionsConfigurationsManagerRef,
                               GameWorldScriptRef.GoalsManagerRef, AssetsProviderScriptRef);

            newProgram.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;

            i++;
        }
        // Lays out the new rows and resets the scroll after all of them have been added.
        PgmsGrid.GetComponent<UIGrid>().Reposition();
        VerticalPanel.ResetPosition();
    }

    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
        {
            return;
        }
    }

}
