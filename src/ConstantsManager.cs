/*
 * Reads the player's starting funds, prestige points, per-season budget and per-review budget
 * limits from an agency-specific XML script, choosing each value by difficulty level. Initialize
 * must follow SetupInternalReferences, since the script is fetched through the data scripts
 * manager reference set there. The properties only return what InitializeConstants stored; before
 * Initialize they hold zero and an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ConstantsManager : CoreManager {
	private float _playerInitialFunds;
	private int _playerInitialPrestigePoints;
	private float _initialBudgetPerSeason;
	private List<BudgetReviewConstants> _budgetReviewConstants = new List<BudgetReviewConstants>();
	
	public ConstantsManager() {
	}
	
	public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel) {
		InitializeConstants(playerSpaceAgency, difficultyLevel);
		UpdateLanguageChange(_textScriptsManagerScriptRef);
	}
	
	public override void Reset() {
	}
	
	public override void UpdateLanguageChange(object sender) {
		Debug.Log("Calling ConstantsManager::UpdateLanguageChange.");
		if (sender is TextScriptsManager) {
		}
	}

	public float PlayerInitialFunds {
		get {
			return _playerInitialFunds;
		}
	}
	
	public int PlayerInitialPrestigePoints {
		get {
			return _playerInitialPrestigePoints;
		}
	}
	
	public float InitialBudgetPerSeason {
		get {
			return _initialBudgetPerSeason;
		}
	}
	
	/// <summary>
	/// Returns the stored list itself, so a change made by one caller shows up for every other
	/// reader.
	/// </summary>
	public List<BudgetReviewConstants> BudgetReviewConstants {
		get {
			return _budgetReviewConstants;
		}
	}

	private void InitializeConstants(SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel) {
		// The script name is the agency enum's name after "Constants-", so each agency needs its
		// own data script.
		string playerSpaceAgencyString = "Constants-" + playerSpaceAgency.ToString();
		string dataScript = _dataScriptsManagerScriptRef.GetScript("General Container", playerSpaceAgencyString, ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(dataScript);
		
		XmlNode node;
		XmlNode constantsNode = doc.SelectSingleNode("Constants");
		
		node = constantsNode.SelectSingleNode("PlayerInitialFunds");
		// Picks the attribute matching the difficulty level. A missing attribute gives 0 with a
		// logged error, while a missing element makes the cast null and the lookup throw.
		_playerInitialFunds = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
		
		node = constantsNode.SelectSingleNode("PlayerInitialPrestigePoints");
		_playerInitialPrestigePoints = GetIntValueFromAttribute(node as XmlElement, difficultyLevel);
		
		node = constantsNode.SelectSingleNode("InitialBudgetPerSeason");
		_initialBudgetPerSeason = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
		
		// One multiplier per limit, chosen by difficulty, scales every BudgetReviewConstant row
		// below.
		XmlNode budgetReviewConstantsMultipliersRootNode = constantsNode.SelectSingleNode("BudgetReview/BudgetReviewConstantsMultipliers");
		float minPrestigePointsMultiplier, minBudgetMultiplier, maxPrestigePointsMultiplier, maxBudgetMultiplier;
		RetrieveMultipliers(budgetReviewConstantsMultipliersRootNode, difficultyLevel, out minPrestigePointsMultiplier, out minBudgetMultiplier, out maxPrestigePointsMultiplier, out maxBudgetMultiplier);
		
		// Clearing first keeps a repeated Initialize from appending a second copy of the rows.
		_budgetReviewConstants.Clear();
		XmlNodeList budgetReviewConstantsNodes = constantsNode.SelectNodes("BudgetReview/BudgetReviewConstants/BudgetReviewConstant");
		foreach (XmlNode budgetReviewConstantsNode in budgetReviewConstantsNodes) {
			// Prestige limits are scaled as floats and truncated back to int: a MinPrestigePoints
			// of 45 with a multiplier of 1.5 gives 67.5, stored as 67. Budget limits keep their
			// fractional part. A missing attribute throws, because Attributes returns null for it.
			BudgetReviewConstants budgetReviewConstants = new BudgetReviewConstants(
				(int)((float) int.Parse(budgetReviewConstantsNode.Attributes["MinPrestigePoints"].InnerText) * minPrestigePointsMultiplier),
				(float) float.Parse(budgetReviewConstantsNode.Attributes["MinBudget"].InnerText) * minBudgetMultiplier,
				(int)((float) int.Parse(budgetReviewConstantsNode.Attributes["MaxPrestigePoints"].InnerText) * maxPrestigePointsMultiplier),
				(float) float.Parse(budgetReviewConstantsNode.Attributes["MaxBudget"].InnerText) * maxBudgetMultiplier
			);
			
			_budgetReviewConstants.Add(budgetReviewConstants);
		}
	}
	
	/// <summary>
	/// Fills all four out parameters from child elements of the multipliers node, each through the
	/// same difficulty-based attribute lookup.
	/// </summary>
	private void RetrieveMultipliers(XmlNode budgetReviewConstantsMultiplierNode, DifficultyLevelT difficultyLevel,
			 out float minPrestigePointsMultiplier, out float minBudgetMultiplier, out float maxPrestigePointsMultiplier, out float maxBudgetMultiplier) {
		XmlNode node = budgetReviewConstantsMultiplierNode.SelectSingleNode("MinPrestigePointsMultiplier");
		minPrestigePointsMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
		
		node = budgetReviewConstantsMultiplierNode.SelectSingleNode("MinBudgetMultiplier");
		minBudgetMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
		
		node = budgetReviewConstantsMultiplierNode.SelectSingleNode("MaxPrestigePointsMultiplier");
		maxPrestigePointsMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
		
		node = budgetReviewConstantsMultiplierNode.SelectSingleNode("MaxBudgetMultiplier");
		maxBudgetMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
	}
}
