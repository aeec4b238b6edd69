/*
 * Shows a scrollable list of either the program categories for one solar-system element kind or
 * the programs the player has opened, chosen by SetValues before Initialize. Initialize checks the
 * prefab and grid references and calls RefreshScreen, which rebuilds the grid in PopulateList.
 * Each row takes its title and description from the ProgramsManager and is wired up through
 * HQPgmCtgsOpenedPgmsListEntry.SetValues. When the source list is empty, an information popup is
 * shown instead, and its OK handler removes two overlays.
 */
using UnityEngine;

public class HQPgmCtgsOpenedPgmsListOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Selects both the data source and the row type: ProgramCategories produces category rows, and
    /// PlayerOpenedPrograms produces Program rows.
    /// </summary>
    public enum ListType
    {
        ProgramCategories,
        PlayerOpenedPrograms
    }

    // Public Fields -------------------------

    // References
    public UILabel                  TitleLabel;
    public GameObject               CategoryListGrid;
    public UIScrollView             VerticalPanel;
    public UIGrid                   VerticalGrid;
    public UIScrollBar              VerticalPanelScrollBar;
    public GameObject               HQVerticalPanelEntryPrefab;
    public GameObject               HelpButtonProgramCategoriesList;
    public GameObject               HelpButtonOpenedProgramsList;
    private ListType                _listType;

    /// <summary>
    /// In PlayerOpenedPrograms mode PopulateList overwrites this for each row with the kind of that
    /// row's category, so after a rebuild it holds the kind of the last program listed.
    /// </summary>
    private SolarSystemElementsKindT _selectedSolarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED;

    public SolarSystemElementsKindT SelectedSolarSystemElementKind
    {
        get { return _selectedSolarSystemElementKind; }
    }

    // Basic Methods ------------------------
    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }

    /// <summary>
    /// Must run before Initialize, since Initialize immediately fills the list from these two
    /// values.
    /// </summary>
    public void SetValues(SolarSystemElementsKindT selectedSolarSystemElementKind, ListType listType)
    {
        _selectedSolarSystemElementKind = selectedSolarSystemElementKind;
        _listType = listType;
    }

    public override void Initialize()
    {
        base.Initialize();

        // Without the entry prefab or the grid no row can be created, so the method logs and
        // leaves the list unbuilt.
        if (HQVerticalPanelEntryPrefab == null || CategoryListGrid == null)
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

        // The first frame only records its time and resets the scroll view position; every later
        // frame goes to DisplayInformationMessages.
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

    // Overriden Methods -----------------
    protected override void RefreshScreen()
    {
        base.RefreshScreen();

        PopulateList();
    }

    private void PopulateList()
    {
        ProgramsManager programsManager = GameWorldScriptRef.ProgramsManagerRef;

        // Both modes produce List<ProgramID>, with categories converted to ProgramID, so the
        // single loop below can read PgmCtgID and PgmID the same way.
        System.Collections.Generic.List<ProgramID> programsOrProgramCategories = null;
        HQPgmCtgsOpenedPgmsListEntry.ListEntryType listEntryType = HQPgmCtgsOpenedPgmsListEntry.ListEntryType.Undefined;

        if (_listType == ListType.ProgramCategories)
        {
            programsOrProgramCategories = programsManager.GetPgmCtgsIDsAsProgramIDsBasedOnSolarSystemElementKind(SelectedSolarSystemElementKind);
            listEntryType               = HQPgmCtgsOpenedPgmsListEntry.ListEntryType.ProgramCategories;
            TitleLabel.text             = GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_CTGS");
        }
        else if (_listType == ListType.PlayerOpenedPrograms)
        {
            programsOrProgramCategories = GamePlayerScriptRef.Player.OpenedPgmsIDs;
            listEntryType = HQPgmCtgsOpenedPgmsListEntry.ListEntryType.Program;
            TitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("OpenedPrograms");
        }

        // An empty source skips the rebuild entirely and shows the no-more-options popup instead.
        if (programsOrProgramCategories.Count > 0)
        {
            // Old rows are removed and the scroll bar and panel reset before new rows are
            // instantiated, so a refresh starts from the top.
            ClearTableOrGrid(CategoryListGrid);
            VerticalPanelScrollBar.scrollValue = 0.0F;
            VerticalGrid.Reposition();
            VerticalPanel.ResetPosition();

            for (int i = 0; i < programsOrProgramCategories.Count; i++)
            {
                GameObject newCtgGridEntry = InstantiateAndPositionGridEntry(HQVerticalPanelEntryPrefab, CategoryListGrid);
                // Zero-padded index names keep text order equal to list order, e.g. row 12 becomes
                // "0012" and row 3 becomes "0003".
                newCtgGridEntry.name = string.Format("{0:0000}", i);

                string titleText = string.Empty;
                string descriptionText = string.Empty;

                if (_listType == ListType.ProgramCategories)
                {
                    titleText = programsManager.GetProgramCategoryName(programsOrProgramCategories[i].PgmCtgID);
                    descriptionText = programsManager.GetProgramCategoryBrief(programsOrProgramCategories[i].PgmCtgID);
                }
                else if (_listType == ListType.PlayerOpenedPrograms)
                {
                    titleText = programsManager.GetProgramName(programsOrProgramCategories[i].PgmCtgID, programsOrProgramCategories[i].PgmID);
                    descriptionText = programsManager.GetProgramDescription(programsOrProgramCategories[i].PgmCtgID, programsOrProgramCategories[i].PgmID);
                    // Opened programs can come from different categories, so each row takes the
                    // kind of its own category, which is then passed to that row's SetValues.
                    _selectedSolarSystemElementKind = programsManager.GetSolarSystemElementKindBasedOnPgmCtgID(programsOrProgramCategories[i].PgmCtgID);
                }

                newCtgGridEntry.GetComponent<HQVerticalPanelEntry>().SetParameters(titleText, descriptionText);
                newCtgGridEntry.GetComponent<HQPgmCtgsOpenedPgmsListEntry>().Initialize();
                // Initialize runs before SetValues here; the lock flag is true when the player
                // cannot open the row's category.
                newCtgGridEntry.GetComponent<HQPgmCtgsOpenedPgmsListEntry>().SetValues(this, listEntryType, SelectedSolarSystemElementKind,
                                                                                       programsOrProgramCategories[i].PgmCtgID, programsOrProgramCategories[i].PgmID,
                                                                                       !GamePlayerScriptRef.Player.ProgramCategoryCanBeOpened(programsOrProgramCategories[i].PgmCtgID, programsManager));

                // Links the row to the panel so that dragging on a row scrolls the list.
                newCtgGridEntry.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
            }
            // A second reposition after all rows are added lays them out and resets the scroll to
            // the top.
            VerticalGrid.Reposition();
            VerticalPanel.ResetPosition();
        }
        else
        {
            // There are no elements available to be displayed
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(PrefabDefines.InGameBaseScreen, GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                                                                                 GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_MORE_OPTIONS_TO_DISPLAY"),
                                                                                 OnNoMoreOptionsToDisplayOKButtonClicked);
        }
    }

    /// <summary>
    /// Removes the two topmost overlays: the popup itself and, beneath it, the overlay that was
    /// topmost when the popup was shown.
    /// </summary>
    private void OnNoMoreOptionsToDisplayOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

    /// <summary>
    /// Returns early while a message popup is displayed; Update calls it on every frame after the
    /// first.
    /// </summary>
    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
        {
            return;
        }
    }
}
