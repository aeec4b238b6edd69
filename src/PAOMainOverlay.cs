/*
 * Fills the public affairs office screen from the current player and the game world. The top panel
 * holds budget and review figures, the center panel funds and expenditure, and the lower panel
 * prestige, with an advisor picture picked by the player's agency index. Initialize sets the base
 * screen titles, fills the panels once and then calls RefreshScreen; Update does not refill them.
 * The graph overrides gate the graphs on more than six elapsed seasons and build one funds graph
 * and one prestige graph from the player's history.
 */
using UnityEngine;

public class PAOMainOverlay : UIScreenOrOverlayWithStats
{
	/// <summary>
	/// Indexed by player.SpaceAgencyAsZeroBasedIndex, so the array needs a texture for every agency
	/// index that can occur.
	/// </summary>
	public Texture[] PAOAdvisorTextures;
	public UITexture PAOAdvisorTexture;
	public UILabel CurrentBudgetPerSeasonValueLabel;
	public UILabel NumSeasonUntilNextBudgetReviewValueLabel;
	public UILabel LowestPrestigeMinBudgetValueLabel;
	public UILabel HighestPrestigeMaxBudgetValueLabel;
	public UILabel ProjectBudgetAssignmentAtNextReviewValueLabel;

	public GameObject LongTermCampaignObjectivesButton;
	public GameObject ShortTermCampaignObjectivesButton;
	public GameObject GoalsComparisonButton;

	public UILabel CurrentFundsValueLabel;
	public UILabel ExpenditureSalariesAstronautsSalariesValueLabel;
	public UILabel ExpenditureSalariesFCSalariesValueLabel;
	public UILabel ExpenditureSalariesSETSalariesValueLabel;
	public UILabel ExpenditureFacilitiesValueLabel;
	public UILabel TotalExpenditureValueLabel;
	public UILabel CurrentBudgetPerSeasonValueLabel2;
	public UILabel QuarterlyBalanceValueLabel;

	public UILabel CurrentPrestigeValueLabel;

	// Message labels.
	public UILabel FundsAndExpendituresMessageLabel;
	public UILabel PrestigeMessageLabel;


	/// <summary>
	/// Always returns true, so Initialize never stops at the field check.
	/// </summary>
	protected override bool CheckForPublicFieldsValidity()
	{
		return true;
	}

	public void SetValues()
	{
	}

	public override void Initialize()
	{
		base.Initialize();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("PUBLIC_AFFAIRS_OFFICE_COLON"), GameWorldScriptRef.GetCommonGameWorldOrUIString("STATS"), true, true, true);

		Player player = GamePlayerScriptRef.Player;

		InitializeTopPanel(player);
		InitializeCenterPanel(player);
		InitializeLowerPanel(player);

		PAOAdvisorTexture.mainTexture = PAOAdvisorTextures[player.SpaceAgencyAsZeroBasedIndex];

		RefreshScreen();
	}

	private void InitializeTopPanel(Player player)
	{
		// Uses the world-wide CurrentBudgetPerSeason, which is the same value shown again in the
		// center panel.
		CurrentBudgetPerSeasonValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(GameWorldScriptRef.CurrentBudgetPerSeason);

		NumSeasonUntilNextBudgetReviewValueLabel.text = GameWorldScriptRef.ComputeNumberOfSeasonsUntilNextBudgetReview(player).ToString();

		int lowestPrestigeMinBudget;
		int highestPrestigeMaxBudget;
		float minBudget;
		float maxBudget;
		// The out values come back as minimum prestige, minimum budget, maximum prestige, maximum
		// budget, and each prestige and budget pair is shown as "prestige / money".
		GameWorldScriptRef.RetrievePrestigePointsAndBudgetsGrantedForUpcomingBudgetReview(player, out lowestPrestigeMinBudget, out minBudget, out highestPrestigeMaxBudget, out maxBudget);

		LowestPrestigeMinBudgetValueLabel.text = lowestPrestigeMinBudget + " / " + StringsFormatter.GetMoneyFormattedStringNoFractionalPart(minBudget);
		HighestPrestigeMaxBudgetValueLabel.text = highestPrestigeMaxBudget + " / " + StringsFormatter.GetMoneyFormattedStringNoFractionalPart(maxBudget);

		ProjectBudgetAssignmentAtNextReviewValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(GameWorldScriptRef.ComputeNextBudgetProjectionForPlayer(player));

		// The two objective buttons appear only in the CampaignGSA mode, while the comparison
		// button appears in multiplayer or campaign RTTM modes.
		bool longAndShortTermCampaignObjectivesAreVisible = GameWorldScriptRef.GameMode == GameModeT.GameMode.CampaignGSA;

		LongTermCampaignObjectivesButton.SetActive(longAndShortTermCampaignObjectivesAreVisible);
		ShortTermCampaignObjectivesButton.SetActive(longAndShortTermCampaignObjectivesAreVisible);

		bool goalsComparisonButtonIsVisible = GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode) || GameModeT.IsCampaignRTTMGameMode(GameWorldScriptRef.GameMode);

		GoalsComparisonButton.SetActive(goalsComparisonButtonIsVisible);
	}

	private void InitializeCenterPanel(Player player)
	{
		CurrentFundsValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.Funds);

		ExpenditureSalariesAstronautsSalariesValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.ASTRONAUTS));
		ExpenditureSalariesFCSalariesValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.MISSIONCONTROL));
		ExpenditureSalariesSETSalariesValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.GetPersonnelGroupCombinedSalary(PersonnelManager.EmployeeTypeT.SET));

		ExpenditureFacilitiesValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.ComputeSpaceComplexBuildingsFixedCost(GameWorldScriptRef.SpaceComplexDataManagerRef));
		// The total is taken from ComputeFixedCosts with both the programs and space complex
		// managers rather than summed from the lines above.
		TotalExpenditureValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(player.ComputeFixedCosts(GameWorldScriptRef.ProgramsManagerRef, GameWorldScriptRef.SpaceComplexDataManagerRef));


		CurrentBudgetPerSeasonValueLabel2.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(GameWorldScriptRef.CurrentBudgetPerSeason);

		// The balance is the budget minus fixed costs, so a budget of 10 with costs of 12.5 gives
		// -2.5.
		float quarterlyBalance = GameWorldScriptRef.CurrentBudgetPerSeason - player.ComputeFixedCosts(GameWorldScriptRef.ProgramsManagerRef, GameWorldScriptRef.SpaceComplexDataManagerRef);

		// Prefixes one of two color tags, the first when the balance is zero or positive and the
		// second when it is negative; the formatted amount is appended after the tag.
		QuarterlyBalanceValueLabel.text = quarterlyBalance >= 0 ? "[0BF620]" : "[E61E1E]";
		QuarterlyBalanceValueLabel.text += StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(quarterlyBalance);
	}

	private void InitializeLowerPanel(Player player)
	{
		CurrentPrestigeValueLabel.text = player.PrestigePoints.ToString();
	}

	protected override void Update()
	{
		base.Update();
		
		// The first Update only records the time, so messages are handled from the second frame
		// on.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
		else
		{
			DisplayInformationMessages();
		}
	}

	protected override bool IsThereEnoughDataToDisplayGraphGOs()
	{
		// The test is strictly greater than six, so seven elapsed seasons are needed, and exactly
		// six still shows the not-enough-data text.
		return GamePlayerScriptRef.Player.NumberOfSeasonsElapsed > 6;
	}

	protected override void  ActivateGraphGOsOrNotEnoughDataLabels()
	{
		base.ActivateGraphGOsOrNotEnoughDataLabels();

		if (IsThereEnoughDataToDisplayGraphGOs())
		{
			// The chained assignment sets both message labels to the same value.
			FundsAndExpendituresMessageLabel.text = PrestigeMessageLabel.text = string.Empty;
		}
		else
		{
			FundsAndExpendituresMessageLabel.text = PrestigeMessageLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_DATA_HISTORICAL_STATS");
		}
	}

	protected override void InitializeGraphsGOs()
	{
		// Graph 0 gets funds records taken at season start, and every other index gets prestige
		// records taken at end of turn.
		for (int i = 0; i < GraphsGOs.Length; i++)
		{
			System.Collections.Generic.List<FundsOrPrestigePointsRecord> history = new System.Collections.Generic.List<FundsOrPrestigePointsRecord>();

			if (i == 0)
			{
				GamePlayerScriptRef.Player.GetFundsRecords(history, RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_START);
			}
			else
			{
				GamePlayerScriptRef.Player.GetPrestigePointsRecordsEndOfTurn(history);
			}

			System.Collections.Generic.List<Vector2> recordPoints = new System.Collections.Generic.List<Vector2>();

			foreach (FundsOrPrestigePointsRecord record in history)
			{
				// Each record becomes a point with YearAndSeason as x and the funds or prestige
				// value as y.
				recordPoints.Add(new Vector2(record.YearAndSeason, record.FundsOrPrestigePoints));
			}

			StatsGraph statsGraph = GraphsGOs[i].GetComponent<StatsGraph>();
			statsGraph.Initialize(recordPoints, 5, 3, false, false);
		}
	}

	private void DisplayInformationMessages()
	{
		if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
		{
			return;
		}
	}
}
