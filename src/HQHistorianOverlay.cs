/*
 * Builds a historian overlay for either a program or a mission configuration. It shows that item's
 * name and historic fact, a horizontal strip of mission component thumbnails, and the historic
 * fact of the selected component. One of the two SetValues overloads must run before Initialize,
 * because it fixes the overlay kind and the IDs that Initialize reads. Initialize fills the titles
 * and runs the kind-specific setup that loads the component ID list. It then selects the first
 * component, builds the thumbnails and shows that component's fact. A thumbnail click later sets
 * SelectedMsnCmpID, which refreshes the fact panel only when the ID changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HQHistorianOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Chooses which manager supplies the name, fact and component list during Initialize. If no
    /// SetValues call has run, the field keeps its default of Program.
    /// </summary>
    private enum OverlayType
    {
        Program,
        MissionConfiguration
    }

    public UILabel BuzzopediaTitleLabel;
    public UILabel ProgramNameTitleLabel;
    public UILabel OverviewTitleLabel;
    public UILabel MissionComponentDescriptionTitleLabel;
    
    public UIGrid MsnCmpsThumbnailsGrid;
    public UIScrollView HorizontalPanel;
    public GameObject HQMsnCmpThumbnailEntry;

    public UILabel HistoricFactLabel;
    public UILabel ProgramNameLabel;
    public UILabel ProgramInformationLabel;
    public UILabel MissionComponentInformationLabel;

    public UIScrollView OverviewDraggablePanel;
    public UIScrollView MissionComponentDescriptionDraggablePanel;

    private string _selectedPgmCtgID = string.Empty;
    private string _selectedPgmID = string.Empty;
    private int _selectedMsnCnfgID;
    private string _selectedMsnCmpID = string.Empty;
    /// <summary>
    /// Filled by the kind-specific initializer. Initialize reads element 0, so the list must hold
    /// at least one ID.
    /// </summary>
    private List<string> _msnCmpsIDs;

    private OverlayType _overlayType;

    /// <summary>
    /// Holds the HQRDMsnCmpsThumbnailEntry component of each instantiated thumbnail, and is cleared
    /// at the start of each rebuild.
    /// </summary>
    private List<HQRDMsnCmpsThumbnailEntry> _hqRDMsnCmpsThumbnailsEntries = new List<HQRDMsnCmpsThumbnailEntry>();

    public string SelectedPgmCtgID
    {
        get
        {
            return _selectedPgmCtgID;
        }
    }

    public string SelectedPgmID
    {
        get
        {
            return _selectedPgmID;
        }
    }

    public int SelectedMsnCnfgID
    {
        get
        {
            return _selectedMsnCnfgID;
        }
    }

    public string SelectedMsnCmpID
    {
        get
        {
            return _selectedMsnCmpID;
        }
        set
        {
            // Reselecting the current thumbnail therefore neither queries the fact again nor
            // resets the description scroll.
            if (_selectedMsnCmpID.Equals(value))
                return;

            _selectedMsnCmpID = value;
            UpdateSelectedMissionComponentHistoricalFacts();
        }
    }

    public override void Initialize()
    {
        base.Initialize(); // MUST BE CALLED
        BuzzopediaTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("BUZZOPEDIA");   
        ProgramNameTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PROGRAM_NAME");
        OverviewTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("OVERVIEW");
        MissionComponentDescriptionTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COMPONENT_DESCRIPTION");

        // Only one branch runs. The chosen initializer also assigns _msnCmpsIDs, which the steps
        // below depend on.
        if (_overlayType == OverlayType.Program)
            InitializeProgramOverlay();
        else if (_overlayType == OverlayType.MissionConfiguration)
            InitializeMissionConfigurationOverlay();

        OverviewDraggablePanel.ResetPosition();

        // This writes the backing field rather than the property, so no refresh fires here; the
        // explicit update call after the thumbnails are built shows the first component's fact
        // instead. This same first ID is the thumbnail marked checked on load.
        _selectedMsnCmpID = _msnCmpsIDs[0];
        PopulateMissionComponentsThumbnails();
        UpdateSelectedMissionComponentHistoricalFacts();
    }

    private void InitializeProgramOverlay()
    {
        ProgramsManager programsManager = GameWorldScriptRef.ProgramsManagerRef;
        ProgramNameLabel.text = programsManager.GetProgramName(SelectedPgmCtgID, SelectedPgmID);

        string historicKnowledge = programsManager.GetProgramHistoricFact(SelectedPgmCtgID, SelectedPgmID);

        // An empty fact leaves ProgramInformationLabel holding whatever text it already had.
        if (!historicKnowledge.Equals(string.Empty))
        {
            ProgramInformationLabel.text = historicKnowledge;
        }

        // In the program variant, the thumbnails list the program's required mission components.
        _msnCmpsIDs = GameWorldScriptRef.ProgramsManagerRef.GetProgramReqMissionComponentsIDs(SelectedPgmCtgID, SelectedPgmID);
    }

    private void InitializeMissionConfigurationOverlay()
    {
        MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        ProgramNameLabel.text = missionsConfigurationsManager.GetMissionConfigurationName(
            SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

        string historicKnowledge = missionsConfigurationsManager.GetMissionConfigurationHistoricFact(
            SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

        if (!historicKnowledge.Equals(string.Empty))
        {
            ProgramInformationLabel.text = historicKnowledge;
        }

        // In the configuration variant, the component list comes from the mission configurations
        // manager instead of the program's requirements.
        _msnCmpsIDs = missionsConfigurationsManager.GetAllMissionComponentsPayloadsIDs(
            SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);
    }

    /// <summary>
    /// For Programs Historian Overlays.
    /// </summary>
    public void SetValues(string selectedPgmCtgID, string selectedPgmID)
    {
        // This only stores values; nothing is drawn until Initialize runs.
        _overlayType = OverlayType.Program;
        _selectedPgmCtgID = selectedPgmCtgID;
        _selectedPgmID = selectedPgmID;
    }

    /// <summary>
    /// For Mission Configurations Historian Overlays.
    /// </summary>
    public void SetValues(string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID)
    {
        // This also stores the configuration ID, which only the configuration variant reads.
        _overlayType = OverlayType.MissionConfiguration;
        _selectedPgmCtgID = selectedPgmCtgID;
        _selectedPgmID = selectedPgmID;
        _selectedMsnCnfgID = selectedMsnCnfgID;
    }

    /// <summary>
    /// Creates one thumbnail per ID in list order. Each thumbnail receives its ID and this overlay
    /// so a click can set the selection, and only index 0 is marked checked on load. The grid is
    /// repositioned before and after the loop so the new entries are laid out.
    /// </summary>
    private void PopulateMissionComponentsThumbnails()
    {
        _hqRDMsnCmpsThumbnailsEntries.Clear();
        MsnCmpsThumbnailsGrid.Reposition();

        for (int i = 0; i < _msnCmpsIDs.Count; i++)
        {
            GameObject missionComponentThumbnail = InstantiateAndPositionThumbnailEntry(
                HQMsnCmpThumbnailEntry, MsnCmpsThumbnailsGrid, HorizontalPanel);

            _hqRDMsnCmpsThumbnailsEntries.Add(missionComponentThumbnail.GetComponent<HQRDMsnCmpsThumbnailEntry>());
            // Each entry's Initialize is called before its SetValues.
            missionComponentThumbnail.GetComponent<HQHistorianMsnCmpsThumbnailEntry>().Initialize();
            missionComponentThumbnail.GetComponent<HQHistorianMsnCmpsThumbnailEntry>().SetValues(
                _msnCmpsIDs[i], this, i == 0);
        }

        MsnCmpsThumbnailsGrid.Reposition();
    }

    /// <summary>
    /// Looks up the selected component's fact. An empty result clears the label, so text from the
    /// previously selected component never lingers.
    /// </summary>
    private void UpdateSelectedMissionComponentHistoricalFacts()
    {
        string historicalFact = GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentHistoricFact(SelectedMsnCmpID);

        if (!historicalFact.Equals(string.Empty))
        {
            MissionComponentInformationLabel.text = historicalFact;
        }
        else
        {
            MissionComponentInformationLabel.text = string.Empty;
        }

        // Returns the description scroll to its start for each newly shown fact.
        MissionComponentDescriptionDraggablePanel.ResetPosition();
    }
}
