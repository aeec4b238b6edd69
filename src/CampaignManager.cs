/*
 * Loads candidate campaign objectives for the GSA agency only, one pool per budget review number,
 * from an XML data script, and hands them out on request. Initialize fills the table, Reset
 * empties it, and GetShortTermGSACampaignObjectives draws a random subset for one review, skipping
 * objectives already met. GetLongTermGSACampaignObjectives builds its fixed list on each call and
 * does not read the table. Reset has to run before a second Initialize, because Dictionary.Add
 * throws on keys already present.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class CampaignManager : CoreManager {
	/// <summary>
	/// Key is the budget review number, starting at 1; value is the candidate pool for that review,
	/// which may be empty.
	/// </summary>
	private Dictionary<int, List<CampaignObjective>> _potentialCampaignObjectivesPerReviewPeriod = new Dictionary<int, List<CampaignObjective>>();
	
	public CampaignManager() {
	}
	
	/// <summary>
	/// For any agency other than GSA nothing is loaded, so the table stays empty and every
	/// short-term request returns an empty list.
	/// </summary>
	public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel) {
		if (playerSpaceAgency == SpaceAgencyT.GSA) {
			InitializeGSACampaign(spmRandom, gameWorld);
		}
	}
	
	public override void Reset() {
		_potentialCampaignObjectivesPerReviewPeriod.Clear();
	}
	
	public override void UpdateLanguageChange(object sender) {
	}
	
	private void InitializeGSACampaign(SPMRandom spmRandom, GameWorld gameWorld) {
		string dataScript = _dataScriptsManagerScriptRef.GetScript("General Container", "GSACampaignObjectives", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(dataScript);
		XmlNode campaignObjectivesNode = doc.SelectSingleNode("CampaignObjectives");
		XmlNodeList budgetReviewList = campaignObjectivesNode.SelectNodes("BudgetReview");
		// Review numbers follow the document order of the BudgetReview elements: the first is 1,
		// the second 2, and so on.
		int budgetReviewNumber = 1;
		foreach (XmlNode budgetReviewNode in budgetReviewList) {
			XmlNodeList campaignObjectiveNodesList = budgetReviewNode.SelectNodes("CampaignObjective");
			_potentialCampaignObjectivesPerReviewPeriod.Add(budgetReviewNumber, LoadDefinitionOfCampaignListObjectivesForBudgetReview(campaignObjectiveNodesList));
			budgetReviewNumber++;
		}
				
		// Pads the missing reviews up to key 19 with empty pools: with 4 BudgetReview elements,
		// keys 5 to 19 get empty lists. If 19 or more were loaded, nothing is added.
		while (budgetReviewNumber < 20) {
			_potentialCampaignObjectivesPerReviewPeriod.Add(budgetReviewNumber, new List<CampaignObjective>());
			budgetReviewNumber++;
		}
		
		// Checks every goal ID named by achieve-set-of-goals objectives; an unknown ID is only
		// logged, and the objective stays in the pool.
		GoalsManager goalManager = gameWorld.GoalsManagerRef;
		foreach (KeyValuePair<int, List<CampaignObjective>> keyValuePair in _potentialCampaignObjectivesPerReviewPeriod) {
			foreach (CampaignObjective campaignObjective in keyValuePair.Value) {
				if (campaignObjective.CampaignObjectiveField is CampaignOFAchieveSetOfGoals) {
					CampaignOFAchieveSetOfGoals cofAchieveSetOfGoals = campaignObjective.CampaignObjectiveField as CampaignOFAchieveSetOfGoals;
					foreach (string goalID in cofAchieveSetOfGoals.GoalsIDs) {
						if (!goalManager.IsGoalIDValid(goalID)) {
							Debug.LogError("Invalid goal ID specified for a campaign objective field: " + goalID + ".");
						}
					}
				}
			}
		}
	}
	
	private List<CampaignObjective> LoadDefinitionOfCampaignListObjectivesForBudgetReview(XmlNodeList campaignObjectivesNodesList) {
		List<CampaignObjective> campaignObjectives = new List<CampaignObjective>();
		foreach (XmlNode campaignObjectiveNode in campaignObjectivesNodesList) {
			CampaignObjective campaignObjective = new CampaignObjective();
			campaignObjective.LoadDefinition(campaignObjectiveNode);
			campaignObjectives.Add(campaignObjective);
		}
		
		return campaignObjectives;
	}
	
	public List<CampaignObjective> GetLongTermGSACampaignObjectives() {
		int creationYear = 1973;
		int lastBudgetReviewNumberInMission = 4;
		List<CampaignObjective> campaignObjectives = new List<CampaignObjective>();
		CampaignObjective campaignObjective;
		CampaignOFAchieveSetOfGoals cofAchieveSetOfGoals = new CampaignOFAchieveSetOfGoals("MANNED_LUNAR_LANDING");
		campaignObjective = 
			new CampaignObjective("Lunar landing", creationYear, lastBudgetReviewNumberInMission,
		    	true, int.MinValue, int.MinValue, cofAchieveSetOfGoals);
		campaignObjectives.Add(campaignObjective);
		
		return campaignObjectives;
	}
	
	/// <summary>
	/// Returns up to numCampaignObjectives picks from the shuffled pool, skipping any objective
	/// that can be checked early and is already accomplished. For a pool of 5 and a request for 3,
	/// where shuffled index 1 is already met, the result holds indices 0, 2 and 3. A short pool
	/// yields fewer picks, and an unknown review number yields an empty list.
	/// </summary>
	public List<CampaignObjective> GetShortTermGSACampaignObjectives(int budgetReviewNumber, int numCampaignObjectives, SPMRandom spmRandom, Player player, GameWorld gameWorld) {
		List<CampaignObjective> campaignObjectivesForYear;
		List<CampaignObjective> campaignObjectives = new List<CampaignObjective>();
		if (_potentialCampaignObjectivesPerReviewPeriod.TryGetValue(budgetReviewNumber, out campaignObjectivesForYear)) {
			campaignObjectivesForYear.Shuffle(spmRandom);
			int index = 0;
			for (int i = 0; i < numCampaignObjectives; i++) {
				bool done = false;
				// index carries across iterations of the outer loop, so no candidate is chosen
				// twice.
				while (!done && index < campaignObjectivesForYear.Count) {
					campaignObjectivesForYear[index].CampaignObjectiveField.HasBeenAccomplished(player, gameWorld);
					if (campaignObjectivesForYear[index].CanBeCheckedBeforeDeadlineDate && campaignObjectivesForYear[index].CampaignObjectiveField.HasBeenAccomplished(player, gameWorld)) {
						index++;
					} else {
						campaignObjectives.Add(campaignObjectivesForYear[index]);
						index++;
						done = true;
					}
				}
			}
		}
		
		return campaignObjectives;
	}
}
