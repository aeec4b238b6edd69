/*
 * Shows the RD view of the mission components that one program's mission configuration can use.
 * Initialize checks the selection stored by SetValues, collects the component IDs, builds one
 * checkable thumbnail per ID and draws the details of the first. After that, thumbnail clicks, the
 * previous and next buttons and SetNewSelectedMsnCmpID change the selected ID and index, and every
 * change redraws through RefreshScreen. Assigning or removing SET employees through the slot
 * interface refreshes the employee badges on the thumbnails and the projected reliability gain.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQRDMsnCmpsOverlay: HQMsnCnfgsRDMsnCmpsOverlay, AssignmentSlotsOverlay
{
	// From inspector
	public UIGrid				MsnCmpsThumbnailsGrid;
	public UIScrollView			HorizontalPanel;
	public GameObject			HQMsnCmpThumbnailEntry;
	public GameObject			NavigationBarPrefab;
	public GameObject			NavigationBarNode;
	public UITexture			MainMsnCmpImage;
	public UILabel				MainMsnCmpNameLabel;
	public GameObject			AssociatedSETSkillIcon;
	public UILabel				MsnCmpUnitCostValueLabel;
	public UILabel				MsnCmpMaintenanceCostValueLabel;
	public UILabel				MsnCmpMassValueLabel;
	public UILabel				MsnCmpCurrReliabilityValueLabel;
	public UILabel				MsnCmpMinReliabilityValueLabel;
	public UILabel				MsnCmpMaxRDReliabilityValueLabel;
	public UILabel				MsnCmpMaxReliabilityValueLabel;
	public UILabel				MsnCmpTotalFundsSpentRDValueLabel;
	public UILabel				ProjectedReliabilityImprovementValueLabel;
	public LightbarsGrid		MsnCmpCurrReliabilityValueLightbars;
	public LightbarsGrid		MsnCmpMinReliabilityValueLightbars;
	public LightbarsGrid		MsnCmpMaxRDReliabilityValueLightbars;
	public LightbarsGrid		MsnCmpMaxReliabilityValueLightbars;

	public UILabel				MsnCmpTimesUsedValueLabel;
	public UILabel				MsnCmpTimesSuccessfulValueLabel;
	public UILabel				MsnCmpTimesFailedValueLabel;
	public UILabel				MsnCmpTimesNeutralValueLabel;
	
	public GameObject			SETEmployeeEntryEmptyPrefab;
	public GameObject			SETEmployeeEntryNonEmptyPrefab;
	public GameObject			RDAssignmentsGrid;
	
	public HQRDMsnCmpsInfoButtonER HQRDMsnCmpsInfoButtonERScriptRef;
	
	/// <summary>
	/// IDs of the listed components in thumbnail order, with empty IDs removed; navigation wraps
	/// over its Count.
	/// </summary>
	private		List<string>				_msnCmpsIDs;
	/// <summary>
	/// Index of _selectedMsnCmpID in _msnCmpsIDs, left at 0 after Initialize to match the first ID.
	/// </summary>
	private		int							_selectedMsnCmpIDIndex;
	/// <summary>
	/// Thumbnail scripts at the same index as _msnCmpsIDs; UpdateAssignedSETRDTextures relies on
	/// that pairing.
	/// </summary>
	private List<HQRDMsnCmpsThumbnailEntry> _hqRDMsnCmpsThumbnailsEntries = new List<HQRDMsnCmpsThumbnailEntry>();
	/// <summary>
	/// Thumbnail GameObjects at the same index, used to move the checkbox on previous and next.
	/// </summary>
	protected 	GameObject[]				_thumbnailEntries;
	/// <summary>
	/// Starts as an empty string rather than null because SetNewSelectedMsnCmpID calls Equals on
	/// it.
	/// </summary>
	private string						_selectedMsnCmpID = string.Empty;
	
	public string SelectedMsnCmpID
	{ get { return _selectedMsnCmpID; }}
	
	/// <summary>
	/// Sets the new selected mission component ID.
	/// </summary>
	/// <param name="selectedMsnCmpID">Selected mission component ID.</param>
	//----------------------------------------------------------------
	public void SetNewSelectedMsnCmpID(string selectedMsnCmpID)
	{
		// Selecting the current component again returns early, so nothing is redrawn.
		if (_selectedMsnCmpID.Equals(selectedMsnCmpID)) {
			return; // If nothing is changed, do not proceed
		}
		
		_selectedMsnCmpID = selectedMsnCmpID;
		// The index is recomputed from the ID so that, after a thumbnail click, previous and next
		// continue from that entry; FindIndex gives -1 for an ID not in the list.
		_selectedMsnCmpIDIndex = _msnCmpsIDs.FindIndex(o => o.Equals(_selectedMsnCmpID));
		
		RefreshScreen();
		
	} // End of SetNewSelectedMsnCmpID()
	
	//----------------------------------------------------------------
	public void SelectNextMsnCmp()
	{
		// Wraps around: with 4 components, index 3 becomes (3 + 1) % 4 = 0. The old index is kept
		// so its thumbnail can be unchecked.
		int previousSelectedIndex = _selectedMsnCmpIDIndex;
		_selectedMsnCmpIDIndex = (_selectedMsnCmpIDIndex + 1) % _msnCmpsIDs.Count;
		
		// Checkboxes are moved here because SetNewSelectedMsnCmpID itself does not touch them.
		SetThumbnailSelectedEntry(previousSelectedIndex, _selectedMsnCmpIDIndex);
		SetNewSelectedMsnCmpID(_msnCmpsIDs[_selectedMsnCmpIDIndex]);
		
	} // End of SelectNextMsnCmp()
	
	//----------------------------------------------------------------
	public void SelectPreviousMsnCmp()
	{
		// Going below zero wraps to the last entry, so with 4 components index 0 becomes 3.
		int previousSelectedIndex = _selectedMsnCmpIDIndex;
		if (--_selectedMsnCmpIDIndex < 0) {
			_selectedMsnCmpIDIndex = (_msnCmpsIDs.Count - 1);
		}
		
		SetThumbnailSelectedEntry(previousSelectedIndex, _selectedMsnCmpIDIndex);
		SetNewSelectedMsnCmpID(_msnCmpsIDs[_selectedMsnCmpIDIndex]);
		
	} // End of SelectPreviousMsnCmp()
	
	//----------------------------------------------------------------
	protected override void RefreshScreen()
	{
		// Base refresh first, then the details panel, the slots grid for the selected component
		// and the badges.
		base.RefreshScreen();
		
		UpdateMainMsnCmpImageLabelDescriptionAndValues();
		UpdateRDAssignmentsGrid(
			RDAssignmentsGrid,
			_selectedMsnCmpID,
			SETEmployeeEntryEmptyPrefab,
			SETEmployeeEntryNonEmptyPrefab,
			this);
		
		UpdateAssignedSETRDTextures();
		
	} // RefreshScreen()
	
	//----------------------------------------------------------------
	protected override bool CheckForPublicFieldsValidity()
	{
		// Each part of the selection must be set: an undefined kind, an empty category or program
		// ID, or configuration -1 fails.
		if (SelectedSolarSystemElementKind == SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED ||
			SelectedPgmCtgID.Equals(string.Empty) ||
			SelectedPgmID.Equals(string.Empty) ||
			SelectedMsnCnfgID == -1) {
			return false;
		}
		
		return true;
		
	} // CheckForPublicFieldsValidity()
	
	//----------------------------------------------------------------
	public void SetValues(
		SolarSystemElementsKindT selectedSolarSystemElementKind,
		string selectedPgmCtgID,
		string selectedPgmID,
		int selectedMsnCnfgID)
	{
		// Only stores the selection and draws nothing; Initialize reads it afterwards.
		_selectedSolarSystemElementKind	= selectedSolarSystemElementKind;
		_selectedPgmCtgID				= selectedPgmCtgID;
		_selectedPgmID					= selectedPgmID;
		_selectedMsnCnfgID				= selectedMsnCnfgID;
		
	} // End of SetValues()
	
	//----------------------------------------------------------------
	protected void SetThumbnailSelectedEntry(int previousSelectedEntryIndex, int newSelectedEntryIndex)
	{
		// Both indices address _thumbnailEntries, which follows the order of _msnCmpsIDs.
		_thumbnailEntries[previousSelectedEntryIndex].GetComponent<ThumbnailEntry>().Checkbox.value = false;
		_thumbnailEntries[newSelectedEntryIndex].GetComponent<ThumbnailEntry>().Checkbox.value = true;
		
	} // End of SetThumbnailSelectedEntry()
	
	//----------------------------------------------------------------
	public override void Initialize()
	{
		base.Initialize();
		
		// On an invalid selection the error is logged and none of this overlay's content is built.
		if (!CheckForPublicFieldsValidity()) {
			Debug.LogError("Invalid public fields!");
			return;
		}
		
		// Set the screen that will be in the background of this overlay and its values
		SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().
			SetValues(
				GameWorldScriptRef.GetCommonGameWorldOrUIString(GamePlayerScriptRef.Player.SpaceAgency + "_HQ"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("RD_MSN_CMPS"),
				true,
				true,
				true);
		
		Debug.Log("Filling elements of " + SelectedSolarSystemElementKind +
			". Selected program category ID is " + SelectedPgmCtgID +
			", selected pgm ID is " + SelectedPgmID +
			" and selected msn cnfg ID is " + SelectedMsnCnfgID);
		
		// Check which rockets are available
		List<string> defaultRocketsForSelectedMsnCnfg = GamePlayerScriptRef.Player.GetDefaultRocketsForMsnCnfgAsStringList(
			SelectedPgmCtgID,
			SelectedPgmID,
			SelectedMsnCnfgID,
			GameWorldScriptRef.MissionsConfigurationsManagerRef);
		
		// Get a list of all active and available tab IDs (Rockets and Payloads) and add relations to the default rocket so that they can be used
		// in this mission configuration; we are only showing the R&D MsnCmps that can be used for this mission configuration
		_msnCmpsIDs = GameWorldScriptRef.MissionsConfigurationsManagerRef.
			GetAllMissionComponentsRocketsAndPayloadsIDs(
				SelectedPgmCtgID,
				SelectedPgmID,
				SelectedMsnCnfgID,
				defaultRocketsForSelectedMsnCnfg);
		
		// Empty IDs are dropped before any index is used, so the thumbnails, the navigation and
		// the badges see only listed components.
		_msnCmpsIDs.RemoveAll(o => o.Equals(string.Empty));
		// The first remaining ID becomes the selection, matching the thumbnail checked on load (i
		// == 0) and index 0; if no ID remains, indexing throws ArgumentOutOfRangeException.
		_selectedMsnCmpID = _msnCmpsIDs[0];
		
		InstantiateAndPositionNavigationBar(
			NavigationBarPrefab,
			NavigationBarNode,
			false,
			false,
			false,
			false,
			SelectedSolarSystemElementKind,
			SelectedPgmCtgID,
			SelectedPgmID,
			SelectedMsnCnfgID);
		
		// Initialize it with the first tab selected and the buttons
		PopulateMissionComponentsThumbnails();
		
		// Update
		RefreshScreen();
		
		// Records this RD screen as the last management screen opened for the program, once the
		// screen is built.
		GamePlayerScriptRef.Player.UpdateLastProgramManagementScreenOpenedPerProgram(
				_selectedPgmCtgID,
				_selectedPgmID,
				Player.ProgramManagementScreenTypeT.MissionComponentsRDScreen);
		
	} // End of Initialize()
	
	//----------------------------------------------------------------
	private void PopulateMissionComponentsThumbnails()
	{
		// Clear thumbnails entries from last time
		_hqRDMsnCmpsThumbnailsEntries.Clear();
		// The grid is repositioned once after clearing and again after every new thumbnail has
		// been added.
		MsnCmpsThumbnailsGrid.Reposition();
		
		// Initialize thumbnails entries
		_thumbnailEntries = new GameObject[_msnCmpsIDs.Count];
		// Entry i is stored at index i in both collections, and only the first entry is checked on
		// load, to match _selectedMsnCmpID.
		for (int i = 0; i < _msnCmpsIDs.Count; ++i) {
				GameObject thumbnailEntry = InstantiateAndPositionThumbnailEntry(
					HQMsnCmpThumbnailEntry,
					MsnCmpsThumbnailsGrid,
					HorizontalPanel);
				
				_hqRDMsnCmpsThumbnailsEntries.Add(thumbnailEntry.GetComponent<HQRDMsnCmpsThumbnailEntry>());
				
				// Initialize runs on the entry before SetValues loads its texture and sets its
				// checkbox.
				thumbnailEntry.GetComponent<HQRDMsnCmpsThumbnailEntry>().
				Initialize();
				thumbnailEntry.GetComponent<HQRDMsnCmpsThumbnailEntry>().
				SetValues(
					_msnCmpsIDs[i],
					this,
					(i == 0));
				
				// Save a reference
				_thumbnailEntries[i] = thumbnailEntry;
			
		} // End of for()
		
		MsnCmpsThumbnailsGrid.Reposition();
		
		// Badges need the thumbnail list filled, so they are drawn after the loop.
		UpdateAssignedSETRDTextures();
	
	} // PopulateMissionComponentsThumbnails()
	
	//----------------------------------------------------------------
	private void UpdateMainMsnCmpImageLabelDescriptionAndValues()
	{
		Player player = GamePlayerScriptRef.Player;
		
		// Textures arrive through callbacks, so the image and the skill icon may update after the
		// labels.
		AssetsProviderScriptRef.GetMissionComponentTexture(
			_selectedMsnCmpID,
			(value) => { MainMsnCmpImage.mainTexture = (Texture)value; });
		
		MissionComponentsManager msnCmpsManager = GameWorldScriptRef.MissionComponentsManagerRef;
		MainMsnCmpNameLabel.text = msnCmpsManager.GetMissionComponentName(_selectedMsnCmpID);
		
		AssetsProviderScriptRef.GetIconSETSpeciality(
			(int)msnCmpsManager.GetAssociatedSETSkill(_selectedMsnCmpID),
			(value) => { AssociatedSETSkillIcon.GetComponent<UITexture>().mainTexture = (Texture)value; });
		
		MsnCmpUnitCostValueLabel.text =
			StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(
				msnCmpsManager.GetMissionComponentUnitCost(_selectedMsnCmpID));
		
		MsnCmpMaintenanceCostValueLabel.text =
			StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(
				msnCmpsManager.GetMissionComponentMaintenanceCost(_selectedMsnCmpID));
		
		MsnCmpMassValueLabel.text =
			StringsFormatter.GetMassOrPayloadFormattedString(
				msnCmpsManager.GetMissionComponent(_selectedMsnCmpID).Mass);
		
		// Current and minimum reliability come from the player's own copy of the component, while
		// the maximum values come from the components manager.
		float currReliability = player.GetMissionComponentCurrReliability(_selectedMsnCmpID);
		MsnCmpCurrReliabilityValueLabel.text =
			StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(currReliability);
		
		MsnCmpCurrReliabilityValueLightbars.UpdateLightBars(currReliability);
		
		float msnCmpedCmpMinimumReliability = player.GetMissionComponent(_selectedMsnCmpID).InitialReliabilityWithRelTransfer;
		MsnCmpMinReliabilityValueLabel.text =
			StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(
				msnCmpedCmpMinimumReliability);
		
		MsnCmpMinReliabilityValueLightbars.UpdateLightBars(msnCmpedCmpMinimumReliability);
		
		float msnCmpedCmpMaxKnowledgeReliability = msnCmpsManager.GetMissionComponentMaxRDReliability(_selectedMsnCmpID);
		MsnCmpMaxRDReliabilityValueLabel.text =
			StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(
				msnCmpedCmpMaxKnowledgeReliability);
		
		MsnCmpMaxRDReliabilityValueLightbars.UpdateLightBars(msnCmpedCmpMaxKnowledgeReliability);
		
		float msnCmpedCmpMaxReliability = msnCmpsManager.GetMissionComponentMaxReliability(_selectedMsnCmpID);
		MsnCmpMaxReliabilityValueLabel.text =
			StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(
				msnCmpedCmpMaxReliability);
		
		MsnCmpMaxReliabilityValueLightbars.UpdateLightBars(msnCmpedCmpMaxReliability);

		// Always shows a formatted zero; no spending figure is read here.
		MsnCmpTotalFundsSpentRDValueLabel.text =
			StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(0.0f);
		
		UpdateProjectedReliabilityImprovement();
		
		// Handing the ID over on every redraw keeps the info popup on the current component.
		HQRDMsnCmpsInfoButtonERScriptRef.SetValues(_selectedMsnCmpID);
		
		MissionComponent msnCmpedCmp = player.GetMissionComponent(_selectedMsnCmpID);
		MsnCmpTimesUsedValueLabel.text = msnCmpedCmp.NumberOfTimesUsed.ToString();
		MsnCmpTimesSuccessfulValueLabel.text = msnCmpedCmp.NumberOfTimesUsedSuccess.ToString();
		MsnCmpTimesFailedValueLabel.text = msnCmpedCmp.NumberOfTimesUsedFailed.ToString();
		MsnCmpTimesNeutralValueLabel.text = msnCmpedCmp.NumberOfTimesNeutral.ToString();
		
	} // UpdateMainMsnCmpImageLabelDescriptionAndValues()
	
	//----------------------------------------------------------------
	private void UpdateProjectedReliabilityImprovement()
	{
		MissionComponent msnCmpedCmp = GamePlayerScriptRef.Player.GetMissionComponent(_selectedMsnCmpID);
		
		float projectedReliabilityImprovement;
		// The gain comes back through an out parameter, and the total adds it to the current
		// reliability.
		MissionComponentsManager.ComputeProjectedImprovementForMsnCmp(
			GamePlayerScriptRef.Player,
			_selectedMsnCmpID,
			out projectedReliabilityImprovement);
		
		float totalProjectedReliabilityImprovement = projectedReliabilityImprovement + msnCmpedCmp.CurrReliability;
		
		// Shows the gain and then the total in parentheses: a gain of 5 on a current reliability
		// of 80 gives 85, and both values go through the percentage formatter.
		ProjectedReliabilityImprovementValueLabel.text =
			"+" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(projectedReliabilityImprovement) +
			" (" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(totalProjectedReliabilityImprovement) + ")";
		
	} // End of UpdateProjectedReliabilityImprovement()
	
	//----------------------------------------------------------------
	private void UpdateAssignedSETRDTextures()
	{
		// Walks the IDs by index, relying on the thumbnail list having the same order and count.
		for (int i = 0; i < _msnCmpsIDs.Count; ++i) {
			
			// Get the MsnCmp, the most updated for a given mission cmp (that's why it is important for us to have an instance of Player per scene rather
			// than in some singleton, so that all the scenes share exactly the same instance of the player and we see that the values appear reflected in all
			// the scenes)
			MissionComponent mssnCmp = GamePlayerScriptRef.Player.GetMissionComponent(_msnCmpsIDs[i]);
			// Each badge reflects the number of SET employees assigned to the player's component.
			int numberOfAssignedSET = mssnCmp.GetNumAssignedSETEmployees();
			_hqRDMsnCmpsThumbnailsEntries[i].UpdateAssignedSETRDTexture(numberOfAssignedSET);
			
		} // End of for()
		
	} // End of UpdateAssignedSETRDTextures()
	
	//--------------------------------------------------------------------
	public void AssignEmployeeToSlot(int slotID, int setEmployeeID)
	{
		// After the inner helper updates the slots, the badges and the projected gain are
		// refreshed; the rest of the details panel is not redrawn.
		AssignEmployeeToSlotInner(
			slotID,
			setEmployeeID,
			RDAssignmentsGrid,
			_selectedMsnCmpID,
			SETEmployeeEntryEmptyPrefab,
			SETEmployeeEntryNonEmptyPrefab,
			this,
			false);
		
		// Update the text of the previous screen
		UpdateAssignedSETRDTextures();
		
		// Update the projected improved reliability
		UpdateProjectedReliabilityImprovement();
		
	} // AssignEmployeeToSlot()
	
	//--------------------------------------------------------------------
	public void RemoveEmployeeFromSlot(int slotID, int setEmployeeID)
	{
		// Same steps as assignment: the helper updates the slots, then the badges and the
		// projected gain are refreshed.
		RemoveEmployeeFromSlotInner(
			slotID,
			setEmployeeID,
			RDAssignmentsGrid,
			_selectedMsnCmpID,
			SETEmployeeEntryEmptyPrefab,
			SETEmployeeEntryNonEmptyPrefab,
			this);
		
		// Update the text of the previous screen
		UpdateAssignedSETRDTextures();
		
		// Update the projected improved reliability
		UpdateProjectedReliabilityImprovement();
		
	} // RemoveEmployeeFromSlot()
	
} // End of HQRDMsnCmpsOverlay
