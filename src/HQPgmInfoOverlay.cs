/*
 * Builds an overlay that shows what opening one program would cost. It shows a thumbnail for each
 * required mission component, a cost breakdown with deductions for components the player already
 * owns, the resulting totals, and the program description. SetValues must store a category ID and
 * a program ID before Initialize; otherwise Initialize logs an error and builds nothing.
 * Initialize fills the thumbnails, then the cost rows and labels, then the description through
 * RefreshScreen. The first Update then lays out the cost grids, the table and the scroll panel
 * once more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HQPgmInfoOverlay : UIScreenOrOverlay
{
	public UIGrid MsnCmpsThumbnailsGrid;
	public UIScrollView HorizontalPanel;
	public GameObject HQMsnCmpThumbnailEntryPrefab;
	
	public UILabel ProgramOpeningCostLabel;
	public UILabel ProgramOpeningCostValueLabel;
	
	public UILabel ProgramMaintenanceCostLabel;
	public UILabel ProgramMaintenanceCostValueLabel;
	
	public UILabel MissionComponentsMaintenanceCostLabel;
	public UILabel MissionComponentsMaintenanceCostValueLabel;
	
	public UILabel MCCostBreakdownLabel;
	public UILabel MCCostBreakdownValueLabel;
	
	public UILabel DeductionsForPgmsAlreadyOpenedLabel;
	public UILabel DeductionsForPgmsAlreadyOpenedValueLabel;
	
	public UILabel DeductionsLabel;
	public UILabel DeductionsValueLabel;
	
	public UILabel TotalProgramCostLabel;
	public UILabel TotalProgramCostValueLabel;
	
	public UILabel TotalMaintenanceCostLabel;
	public UILabel TotalMaintenanceCostValueLabel;
	
	public UILabel BriefText;
	
	public UIScrollView CostsDragabblePanel;
	public UITable CostsTable;
	public GameObject CostEntryPrefab;
	public UIGrid MsnCmpsCostBreakdownGrid;
	public UIGrid MsnCmpsDeductionGrid;
	
	public UIScrollView BriefDraggablePanel;
	
	/// <summary>
	/// Both IDs start empty, so CheckForPublicFieldsValidity fails until SetValues has run.
	/// </summary>
	private string _selectedPgmCtgID = string.Empty;
	private string _selectedPgmID = string.Empty;
	
	public string SelectedPgmCtgID
	{
		get { return _selectedPgmCtgID; }
	}
	
	public string SelectedPgmID
	{
		get { return _selectedPgmID; }
	}
	
	#region implemented abstract members of UIScreenOrOverlay
	
	protected override void RefreshScreen ()
	{
		base.RefreshScreen();
		UpdateProgramDescription();
	}
	
	protected override bool CheckForPublicFieldsValidity ()
	{
		if(SelectedPgmCtgID.Equals(string.Empty) || SelectedPgmID.Equals(string.Empty))
		{
			return false;
		}
		
		return true;
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		// Bails out before any entry is created when either ID is still empty, which leaves the
		// overlay unpopulated.
		if(!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}
		
		// Thumbnails and cost rows are built only here. RefreshScreen only rewrites the
		// description, so calling it again does not duplicate entries.
		PopulateMissionComponentsThumbnails();
		PopulateCostsFields();
		RefreshScreen();
	}

	protected override void Update ()
	{
		base.Update();
		
		// Runs once, on the first frame after Initialize, and repeats the layout pass for both
		// cost grids, the scroll panel and the table that PopulateCostsFields already ran.
		if(!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			
			MsnCmpsCostBreakdownGrid.Reposition();
			MsnCmpsDeductionGrid.Reposition();
			CostsDragabblePanel.ResetPosition();
			CostsTable.Reposition();
		}
	}

	#endregion

	#region Interface

	/// <summary>
	/// Stores which program to describe. It must run before Initialize, which reads these IDs to
	/// fetch costs, components and the description.
	/// </summary>
	public void SetValues(string selectedPgmCtgID, string selectedPgmID)
	{
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
	}

	#endregion

	/// <summary>
	/// Creates one thumbnail entry for each required mission component, in the order the programs
	/// manager returns the IDs. Each entry is named by its zero-based index ("0", "1", ...).
	/// </summary>
	private void PopulateMissionComponentsThumbnails()
	{						
		ProgramsManager ProgramsManagerScript = GameWorldScriptRef.ProgramsManagerRef;		
		List<string> missionComponentsIDs = new List<string>();
		
		missionComponentsIDs = ProgramsManagerScript.GetProgramReqMissionComponentsIDs(SelectedPgmCtgID, SelectedPgmID);
		MsnCmpsThumbnailsGrid.Reposition();
				
		for(int i = 0; i < missionComponentsIDs.Count; i++)
		{
			GameObject gameObjTemporary = InstantiateAndPositionThumbnailEntry(HQMsnCmpThumbnailEntryPrefab, MsnCmpsThumbnailsGrid, HorizontalPanel);
			gameObjTemporary.name = i.ToString();
			HQPgmInfoMsnCmpThumbnailEntry hqMsnCmpThumbnailEntryScript = gameObjTemporary.GetComponent<HQPgmInfoMsnCmpThumbnailEntry>();
			
			
			// The texture arrives through a callback. hqMsnCmpThumbnailEntryScript is declared
			// inside the loop body, so each callback writes to its own entry even when it runs
			// after the loop has finished.
			AssetsProviderScriptRef.GetMissionComponentThumbnailTexture(missionComponentsIDs[i], delegate(UnityEngine.Object value)
			{		
				hqMsnCmpThumbnailEntryScript.ThumbnailImage.GetComponent<UITexture>().mainTexture = (Texture)value;
			});
			
			// Gives the entry its component ID and a reference back to this overlay.
			hqMsnCmpThumbnailEntryScript.SetValues(missionComponentsIDs[i], this);
		}
		
		MsnCmpsThumbnailsGrid.Reposition();
	}
	
	/// <summary>
	/// Fills every cost label and builds one breakdown row for each required component, plus one
	/// deduction row for each component the player already owns. Example: a net opening cost of 100
	/// and components costing 30 and 20, with the 20 one owned, give aggregatedMsnCmpsCost 50 and
	/// aggregatedDeductions -20. The total program cost is then 100 + 50 - 20 = 130. Total
	/// maintenance is the program's maintenance plus its components' maintenance.
	/// </summary>
	private void PopulateCostsFields()
	{		
		Player PlayerScript = GamePlayerScriptRef.Player;
		ProgramsManager ProgramsManagerScript = GameWorldScriptRef.ProgramsManagerRef;
		MissionComponentsManager MissionComponentManagerScript = GameWorldScriptRef.MissionComponentsManagerRef;
		
		float programOpeningCost = ProgramsManagerScript.GetProgramOpeningCost(SelectedPgmCtgID, SelectedPgmID);
		ProgramOpeningCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(programOpeningCost);
		
		float programMaintenanceCost = ProgramsManagerScript.GetProgramMaintenanceCost(SelectedPgmCtgID, SelectedPgmID);
		ProgramMaintenanceCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(programMaintenanceCost);
		
		float programMsnCmpMaintenanceCost = ProgramsManagerScript.GetProgramMissionComponentsMaintenanceCost(SelectedPgmCtgID, SelectedPgmID, MissionComponentManagerScript);
		MissionComponentsMaintenanceCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(programMsnCmpMaintenanceCost);
		
		List<string> missionComponentsIDs = ProgramsManagerScript.GetProgramReqMissionComponentsIDs(SelectedPgmCtgID, SelectedPgmID);
		
		float aggregatedMsnCmpsCost = 0.0f;
		float aggregatedDeductions = 0.0f;
		
		// Row names start at "1" and are counted separately for the breakdown grid and the
		// deduction grid.
		int missionComponentsBreakdownEntriesCounter = 1;
		int missionComponentsDeductionEntriesCounter = 1;
		
		foreach(string currMsnCmpID in missionComponentsIDs)
		{			
			float currMsnCmpCost = MissionComponentManagerScript.GetMissionComponentCreationCost(currMsnCmpID);
			aggregatedMsnCmpsCost += currMsnCmpCost;
			
			// An owned component shows the reliability stored on the player's own instance;
			// otherwise the manager derives the value from the component ID and the player.
			float currMsnCmpInitialReliability;
			if(PlayerScript.HasMissionComponent(currMsnCmpID))
			{
				currMsnCmpInitialReliability = PlayerScript.GetMissionComponent(currMsnCmpID).InitialReliabilityWithRelTransfer;	
			}
			else
			{
				currMsnCmpInitialReliability = MissionComponentManagerScript.GetMissionComponentInitialReliabilityInclRelTransfer(currMsnCmpID, GamePlayerScriptRef.Player);
			}
			
			GameObject costEntryGameObj = UnityEngine.Object.Instantiate(CostEntryPrefab) as GameObject;
			costEntryGameObj.GetComponent<UIDragScrollView>().scrollView = CostsDragabblePanel;
			
			// Row text is leading spaces for indentation, then the name, then an opening
			// parenthesis with the initial reliability. The mass part is appended only when mass
			// is positive, and the parenthesis is closed in either case.
			string currSpacecraftName = "        " + MissionComponentManagerScript.GetMissionComponentName(currMsnCmpID) + " (" + GameWorldScriptRef.GetCommonGameWorldOrUIString("INITIAL_RELIABILITY") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(currMsnCmpInitialReliability);
			float currSpacecraftMass = MissionComponentManagerScript.GetMissionComponent(currMsnCmpID).Mass;
			if(currSpacecraftMass > 0.0f)
			{
				currSpacecraftName += " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("MASS") + ": " + StringsFormatter.GetMassOrPayloadFormattedString(currSpacecraftMass);
			}
			currSpacecraftName += ")";
			
			costEntryGameObj.GetComponent<HQPgmInfoCostEntry>().LeftLabel.text = currSpacecraftName;
			costEntryGameObj.GetComponent<HQPgmInfoCostEntry>().RightLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(currMsnCmpCost);
			costEntryGameObj.name = missionComponentsBreakdownEntriesCounter.ToString();
			missionComponentsBreakdownEntriesCounter++;
			
			// Only the z of the newly instantiated prefab is kept. After reparenting under the
			// grid, the row gets unit scale and x and y of 0, and the grid's Reposition decides
			// its final place.
			Vector3 positionStorage = new Vector3(costEntryGameObj.transform.localPosition.x, costEntryGameObj.transform.localPosition.y, costEntryGameObj.transform.localPosition.z);
			costEntryGameObj.transform.parent = MsnCmpsCostBreakdownGrid.transform;
			costEntryGameObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			costEntryGameObj.transform.localPosition = new Vector3(0, 0, positionStorage.z);
			
			// Owning the component subtracts its full creation cost, so aggregatedDeductions is
			// always zero or negative.
			if(GamePlayerScriptRef.Player.HasMissionComponent(currMsnCmpID))
			{
				aggregatedDeductions -= currMsnCmpCost;
				GameObject deductionEntryGameObj = UnityEngine.Object.Instantiate(CostEntryPrefab) as GameObject;
				deductionEntryGameObj.GetComponent<UIDragScrollView>().scrollView = CostsDragabblePanel;
				
				deductionEntryGameObj.GetComponent<HQPgmInfoCostEntry>().LeftLabel.text = "        " + MissionComponentManagerScript.GetMissionComponentName(currMsnCmpID);
				deductionEntryGameObj.GetComponent<HQPgmInfoCostEntry>().RightLabel.text = currMsnCmpCost.ToString();
				deductionEntryGameObj.name = missionComponentsDeductionEntriesCounter.ToString();
				missionComponentsDeductionEntriesCounter++;
				
				positionStorage = new Vector3(deductionEntryGameObj.transform.localPosition.x, deductionEntryGameObj.transform.localPosition.y, deductionEntryGameObj.transform.localPosition.z);
				deductionEntryGameObj.transform.parent = MsnCmpsDeductionGrid.transform;
				deductionEntryGameObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				deductionEntryGameObj.transform.localPosition = new Vector3(0, 0, positionStorage.z);
			}
		}
		// Lays out both grids once all rows exist, then resets the scroll panel and repositions
		// the table.
		MsnCmpsCostBreakdownGrid.Reposition();
		MsnCmpsDeductionGrid.Reposition();
		
		CostsDragabblePanel.ResetPosition();
		CostsTable.Reposition();
		
		MCCostBreakdownValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(aggregatedMsnCmpsCost);
		
		float deductionsForPgmsAlreadyOpened;
		// Returns the opening cost after the deductions for programs already opened, and passes
		// those deductions back through the out parameter for their own label.
		float programNetCost = ProgramsManagerScript.GetProgramOpeningCostWithDeductions(SelectedPgmCtgID, SelectedPgmID, GamePlayerScriptRef.Player, out deductionsForPgmsAlreadyOpened);
		DeductionsForPgmsAlreadyOpenedValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(deductionsForPgmsAlreadyOpened);
		
		DeductionsValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(aggregatedDeductions);
		
		// The net opening cost plus all component costs plus the owned-component deductions, which
		// are zero or negative.
		TotalProgramCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(programNetCost + aggregatedMsnCmpsCost + aggregatedDeductions);
			
		TotalMaintenanceCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(programMaintenanceCost + programMsnCmpMaintenanceCost);
	}
	
	/// <summary>
	/// Called from RefreshScreen. After setting the new text it scrolls the brief panel back to its
	/// start.
	/// </summary>
	private void UpdateProgramDescription()
	{
		BriefText.text = GameWorldScriptRef.ProgramsManagerRef.GetProgramDescription(SelectedPgmCtgID, SelectedPgmID);
		BriefDraggablePanel.ResetPosition();
	}
}
