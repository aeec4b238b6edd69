/*
 * Shows the mission components view for one scheduled mission: its component count, each
 * component's current reliability and the mission's total cost. SetValues must store the mission
 * and configuration identifiers before Initialize runs. Initialize then sets the base screen
 * titles and builds the text. The stored values are exposed read-only, so the proceed and back
 * buttons act on the same mission.
 */
using UnityEngine;

public class VABMsnCmpsOverlay : UIScreenOrOverlay
{
	public UILabel InformationLabel;
	public UITexture MsnCnfgDiagramImage;
	
	private int _msnID;
	private string _pgmCtgID;
	private string _pgmID;
	private int _msnCnfgID;
	private int _season;
	/// <summary>
	/// Chooses whether back pops the scene or only removes this overlay. The value is also passed
	/// on to the assignments overlay when the player proceeds.
	/// </summary>
	private bool _mustPopSceneWhenBackButtonIsPressed;
	
	/////////////////////////////
	/// Properties
	/////////////////////////////
	public int SelectedSchedMsnID
	{
		get
		{
			return _msnID;
		}
	}
	
	public string SelectedPgmCtgID
	{
		get
		{
			return _pgmCtgID;
		}
	}

	public string SelectedPgmID
	{
		get
		{
			return _pgmID;
		}
	}
	
	public int SelectedMsnCnfgID
	{
		get
		{
			return _msnCnfgID;
		}
	}
	
	public int SelectedSeason
	{
		get
		{
			return _season;
		}
	}
	
	public bool MustPopSceneWhenBackButtonIsPressed
	{
		get
		{
			return _mustPopSceneWhenBackButtonIsPressed;
		}
	}
	
	/////////////////////////
	/// Overrides
	/////////////////////////
	protected override bool CheckForPublicFieldsValidity()
	{
		return true;
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}
		
		var inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		
		inGameBaseScreen.SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("VEHICLE_ASSEMBLY_BUILDING"),
		                           GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COMPONENTS"),
		                           true,
		                           true,
		                           true);
		
		RefreshScreen();
	}
	
	public void SetValues(int msnID,
	                      string pgmCtgID,
	                      string pgmID,
	                      int msnCnfgID,
	                      int season,
	                      bool mustPopSceneWhenBackButtonIsPressed)
	{
		_msnID = msnID;
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_msnCnfgID = msnCnfgID;
		_season = season;
		_mustPopSceneWhenBackButtonIsPressed = mustPopSceneWhenBackButtonIsPressed;
	}
	
	protected override void RefreshScreen()
	{
		base.RefreshScreen();
		
		UpdateSchedMsnDiagram();
		UpdateSchedMsnDetails();
	}
	
	private void UpdateSchedMsnDiagram()
	{
	}
	
	private void UpdateSchedMsnDetails()
	{
		var s = string.Empty;
		
		var player = GamePlayerScriptRef.Player;
		var mcManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		var mcManager2 = GameWorldScriptRef.MissionComponentsManagerRef;
		
		// The mission is looked up by ID to get its assigned rockets, which decide both the
		// component list and the cost.
		var msn = player.GetScheduledOrInProgressMission(_msnID);
		var mcIDs = mcManager.GetAllMissionComponentsRocketsAndPayloadsIDs(_pgmCtgID, _pgmID, _msnCnfgID, msn.AssignedRocketsIDs);

		// The text is built line by line. For example, two components give a count line, a
		// reliabilities heading, two indented name and percentage lines, and a cost line with no
		// trailing newline.
		s += GameWorldScriptRef.GetCommonGameWorldOrUIString("NUM_MISSION_COMPONENTS") + ": " + mcIDs.Count + "\n";
		s += GameWorldScriptRef.GetCommonGameWorldOrUIString("RELIABILITIES") + ":\n";

		foreach (var mcID in mcIDs)
		{
			s += "    " + mcManager2.GetMissionComponentName(mcID) + ": " +  StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(player.GetMissionComponentCurrReliability(mcID)) + "\n";
		}
		
		// The cost includes reductions for tasks the player has achieved. It is the same figure
		// the proceed button checks against funds.
		s += GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COST") + ": " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(mcManager.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(_pgmCtgID, _pgmID, _msnCnfgID, msn.AssignedRocketsIDs, player));
		
		InformationLabel.text = s;
	}
}
