/*
 * Holds one participant's campaign state: the branches parsed from a campaign script, which of
 * them are active or finished, and the goals accomplished with their year and season. A script is
 * loaded through one of the ResetSetIDAndLoadFrom methods, which clear all state first.
 * ComputeStartingBranchOption then draws the first active branches, and Simulate is called per
 * turn to advance active branches, run the events they return, open new branches and retire
 * finished ones. SaveData and LoadData persist only the run-time part (active and inactive IDs,
 * active branch state, goals), so LoadData expects CampaignBranches to be filled from the same
 * script beforehand.
 */
using System.Xml;
using System;
using System.Collections.Generic;

/// <summary>
/// Campaign for space agencies RTTM only.
/// </summary>
public class CampaignRTTMParticipant 
{
	public string ID;
	public SpaceAgencyT SpaceAgency;
	public List<StartingBranchesOptionsGroup> StartingBranchesOptionsGroups = new List<StartingBranchesOptionsGroup>(); // List of Starting branches options (probabilities sum 1).
	/// <summary>
	/// Every branch parsed from the script, keyed by its ID; the active and inactive lists hold
	/// keys into this dictionary.
	/// </summary>
	public Dictionary<string, CampaignBranch> CampaignBranches = new Dictionary<string, CampaignBranch>();
	/// <summary>
	/// Order matters here: SaveData writes branch states in this order and LoadData matches them
	/// back by position.
	/// </summary>
	public List<string> ActiveCampaignBranchesIDs = new List<string>();
	public List<string> InactiveCampaignBranchesIDs = new List<string>();

	/// <summary>
	/// Holds at most one entry per goal ID, because AccomplishGoal checks
	/// HasGoalBeenAlreadyAccomplished before adding; every lookup below scans the set linearly.
	/// </summary>
	private HashSet<GoalAccomplished> _goalsAccomplished = new HashSet<GoalAccomplished>();	

	public CampaignRTTMParticipant()
	{

	}
	/// <summary>
	/// Returns null when the ID at that position is not a key of CampaignBranches, and throws
	/// ArgumentOutOfRangeException when index is outside ActiveCampaignBranchesIDs.
	/// </summary>
	public CampaignBranch GetActiveCampaignBranch(int index)
	{
		CampaignBranch campaignBranch;
		this.CampaignBranches.TryGetValue(this.ActiveCampaignBranchesIDs[index], out campaignBranch);
		return campaignBranch;
	}	
	#region Save / Load

	/// <summary>
	/// Writes four child elements in a fixed order; the ActiveCampaignBranches children follow the
	/// order of ActiveCampaignBranchesIDs, which is the only link LoadData uses to match a saved
	/// branch to its ID.
	/// </summary>
	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlElementCampaignRTTMParticipant = doc.CreateElement("CampaignRTTMParticipant");

		// ActiveCampaignBranchesIDs
		XmlElement xmlElementActiveCampaignBranchesIDs = doc.CreateElement("ActiveCampaignBranchesIDs");
		foreach (String activeCampaignBranchID in ActiveCampaignBranchesIDs)
		{
			XmlElement xmlElementActiveCampaignBranchID = doc.CreateElement("ActiveCampaignBranchID");
			xmlElementActiveCampaignBranchID.InnerText = activeCampaignBranchID;
			xmlElementActiveCampaignBranchesIDs.AppendChild(xmlElementActiveCampaignBranchID);
		}
		xmlElementCampaignRTTMParticipant.AppendChild(xmlElementActiveCampaignBranchesIDs);

		// ActiveCampaignBranches
		XmlElement xmlElementActiveCampaignBranches = doc.CreateElement("ActiveCampaignBranches");
		for (int i = 0; i < ActiveCampaignBranchesIDs.Count; ++i)
		{
			xmlElementActiveCampaignBranches.AppendChild(GetActiveCampaignBranch(i).SaveData(doc));
		}
		xmlElementCampaignRTTMParticipant.AppendChild(xmlElementActiveCampaignBranches);

		// InactiveCampaignBranchesIDs
		XmlElement xmlElementInactiveCampaignBranchesIDs = doc.CreateElement("InactiveCampaignBranchesIDs");
		foreach (String inactiveCampaignBranchID in InactiveCampaignBranchesIDs)
		{
			XmlElement xmlElementInactiveCampaignBranchID = doc.CreateElement("InactiveCampaignBranchID");
			xmlElementInactiveCampaignBranchID.InnerText = inactiveCampaignBranchID;
			xmlElementInactiveCampaignBranchesIDs.AppendChild(xmlElementInactiveCampaignBranchID);
		}
		xmlElementCampaignRTTMParticipant.AppendChild(xmlElementInactiveCampaignBranchesIDs);

		// GoalsAccomplished
		XmlElement xmlElementGoalsAccomplished = doc.CreateElement("GoalsAccomplished");
		foreach(GoalAccomplished goalAccomplished in _goalsAccomplished)
		{
			xmlElementGoalsAccomplished.AppendChild(goalAccomplished.SaveData(doc));
		}
		xmlElementCampaignRTTMParticipant.AppendChild(xmlElementGoalsAccomplished);

		return xmlElementCampaignRTTMParticipant;
	}

    /// <summary>
    /// Restores run-time state onto branches that already exist in CampaignBranches and creates
    /// none, so a campaign script must be loaded first. Active IDs are read before the branch nodes
    /// because the i-th CampaignBranch node is applied to the branch named by the i-th ID: with IDs
    /// A and B, node 0 loads into A and node 1 into B.
    /// </summary>
    public void LoadData(XmlNode xmlNodeCampaignRTTMParticipant, SPMRandom spmRandom)
	{		
		ActiveCampaignBranchesIDs.Clear();
		XmlNodeList xmlNodeListActiveCampaignBranchesIDs = xmlNodeCampaignRTTMParticipant.SelectNodes("ActiveCampaignBranchesIDs/ActiveCampaignBranchID");
		foreach (XmlNode xmlNodeActiveCampaignBranchID in xmlNodeListActiveCampaignBranchesIDs)
		{			
			ActiveCampaignBranchesIDs.Add(xmlNodeActiveCampaignBranchID.InnerText);
		}

		xmlNodeListActiveCampaignBranchesIDs = xmlNodeCampaignRTTMParticipant.SelectNodes("ActiveCampaignBranches/CampaignBranch");
		int i = 0;
		foreach(XmlNode xmlNodeCampaignBranch in xmlNodeListActiveCampaignBranchesIDs)
		{		
			CampaignBranch campaignBranch;
			this.CampaignBranches.TryGetValue(this.ActiveCampaignBranchesIDs[i], out campaignBranch);
			campaignBranch.ResetAndInitialize(spmRandom); // This needs to be done to avoid some strange bugs (like list populated with dupplicate values).
			campaignBranch.LoadData(xmlNodeCampaignBranch);
			i++;
		}

		InactiveCampaignBranchesIDs.Clear();
		xmlNodeListActiveCampaignBranchesIDs = xmlNodeCampaignRTTMParticipant.SelectNodes("InactiveCampaignBranchesIDs/InactiveCampaignBranchID");
		foreach(XmlNode xmlNodeInactiveCampaignBranchID in xmlNodeListActiveCampaignBranchesIDs)
		{			
			InactiveCampaignBranchesIDs.Add(xmlNodeInactiveCampaignBranchID.InnerText);
		}

		// Goals are rebuilt from the saved nodes only, so records from the script phase or an
		// earlier load do not survive.
		_goalsAccomplished.Clear();
		xmlNodeListActiveCampaignBranchesIDs = xmlNodeCampaignRTTMParticipant.SelectNodes("GoalsAccomplished/GoalAccomplished");
		foreach (XmlNode xmlNodeGoalAccomplished in xmlNodeListActiveCampaignBranchesIDs)
		{
			GoalAccomplished goalAccomplished = new GoalAccomplished();

			goalAccomplished.LoadData(xmlNodeGoalAccomplished);
			_goalsAccomplished.Add (goalAccomplished);
		}
	}

	#endregion

	#region Campaign Logic

	/// GoalAccomplished's stuff
	public bool AccomplishGoal(String goalID, int currYear, int currSeason)
	{
		// Records the goal with the given date only on its first accomplishment and returns true;
		// a repeat call keeps the first date and returns false, which ExecuteBranchEvents uses to
		// report each goal once.
		if (!HasGoalBeenAlreadyAccomplished (goalID)) 
		{
			_goalsAccomplished.Add(new GoalAccomplished(goalID, currYear, currSeason));

			return true;
		}

		return false;	
	}

	public bool HasGoalBeenAlreadyAccomplished(String goalID)
	{
		foreach(GoalAccomplished goalAccomplished in _goalsAccomplished)
		{
			if (goalAccomplished.GoalID.Equals (goalID))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Both outputs are 0 when the goal is not found, so callers must check the return value rather
	/// than the outputs.
	/// </summary>
	public bool GetGoalAchievementDate(String goalID, out int year, out int season)
	{
		year = season = 0;
		
		foreach(GoalAccomplished goalAccomplished in _goalsAccomplished)
		{
			if (goalAccomplished.GoalID.Equals (goalID))
			{
				year = goalAccomplished.Year;
				season = goalAccomplished.Season;
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Compares dates as (year, season) pairs: a goal recorded in year 3 season 2 gives true for
	/// year 4 season 0 and for year 3 season 2, but false for year 3 season 1. An unknown goal
	/// gives false.
	/// </summary>
	public bool HasGoalBeenAccomplishedBeforeOrOnSpecifiedDate(String goalID, int currYear, int currSeason)
	{
		foreach(GoalAccomplished goalAccomplished in _goalsAccomplished)
		{
			// The first record with this ID decides the result, which is enough because
			// AccomplishGoal keeps a single record per ID.
			if (goalAccomplished.GoalID.Equals (goalID))
			{
				if (goalAccomplished.Year < currYear || (goalAccomplished.Year == currYear && goalAccomplished.Season <= currSeason))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Matches the exact year and season only; the IDs come out in the set's enumeration order.
	/// </summary>
	private List<String> RetrieveAllGoalsAccomplishedOnSpecifiedDate(int year, int season)
	{
		List<string> goalsAchievedIDs = new List<string> ();

		foreach(GoalAccomplished goalAccomplished in _goalsAccomplished)
		{
			if (goalAccomplished.Year == year && goalAccomplished.Season == season)
			{
				goalsAchievedIDs.Add(goalAccomplished.GoalID);
			}
		}

		return goalsAchievedIDs;
	}

	/// <summary>
	/// XmlDocument.Load throws on a missing file or malformed XML, and it does so before any state
	/// is reset.
	/// </summary>
	public bool ResetSetIDAndLoadFromCampaignScriptFilePath(String ID, SpaceAgencyT spaceAgency, DifficultyLevelT difficultyLevel,string scriptFilePath)
	{
		XmlDocument xmlDoc;
		
		xmlDoc = new XmlDocument();		
		xmlDoc.Load (scriptFilePath);

		return ResetSetIDAndLoadFromCampaignScript(ID, spaceAgency, difficultyLevel, xmlDoc);
	}

	/// <summary>
	/// Same as the file variant but parses script text held in memory.
	/// </summary>
	public bool ResetSetIDAndLoadFromCampaignScriptContents(String ID, SpaceAgencyT spaceAgency, DifficultyLevelT difficultyLevel, string scriptContents)
	{	
		XmlDocument xmlDoc;
		
		xmlDoc = new XmlDocument();		
		xmlDoc.LoadXml (scriptContents);

		return ResetSetIDAndLoadFromCampaignScript(ID, spaceAgency, difficultyLevel, xmlDoc);
	}

	/// <summary>
	/// Clears every collection but leaves ID and SpaceAgency, which the loader sets right after.
	/// </summary>
	void Reset()
	{
		this.StartingBranchesOptionsGroups.Clear ();
		this.CampaignBranches.Clear ();
		this.ActiveCampaignBranchesIDs.Clear ();
		this.InactiveCampaignBranchesIDs.Clear ();
		this._goalsAccomplished.Clear();
	}
	/// <summary> 
	/// It notifies campaign entitiy and space agency if there's an incompletely defined path
	/// in the campaign script file. It returns the existence of uncompleted path. At game
	/// run-time, if this happens, campaign simply should not run.
	/// </summary>
	bool ResetSetIDAndLoadFromCampaignScript(String ID, SpaceAgencyT spaceAgency, DifficultyLevelT difficultyLevel, XmlDocument xmlDoc)
	{
		// Resetting first lets the same object be reloaded; otherwise branches from the previous
		// script would stay and re-adding their IDs would make Dictionary.Add throw.
		Reset ();
		this.ID = ID;
		this.SpaceAgency = spaceAgency;
		
		// Loading XML
		XmlNode xmlNodeCampaign = xmlDoc.SelectSingleNode("Campaign");
		
		XmlNodeList xmlNodeListStartingBranchesOptionsGroups = xmlNodeCampaign.SelectNodes("StartingBranchesOptionsGroups/StartingBranchesOptionsGroup");
		LoadStartingBranchesOptionsGroups(xmlNodeListStartingBranchesOptionsGroups, StartingBranchesOptionsGroups);
		
		XmlNodeList XmlNodeListBranches = xmlNodeCampaign.SelectNodes("CampaignBranches/CampaignBranch");
		// On failure this returns false at once; branches loaded before the failing one stay in
		// CampaignBranches.
		if (!LoadCampaignBranches (XmlNodeListBranches, CampaignBranches, difficultyLevel, spaceAgency))
		{
			return false;
		}
				
		// Campaign was defined correctely.
	
		return true;
	}

	void LoadStartingBranchesOptionsGroups(XmlNodeList xmlNodes, List<StartingBranchesOptionsGroup> startingBranchesOptionsGroups)
	{
		foreach (XmlNode xmlNode in xmlNodes)
		{
			StartingBranchesOptionsGroup startingBranchesOptionsGroup = new StartingBranchesOptionsGroup();
			startingBranchesOptionsGroup.Load (xmlNode);
			startingBranchesOptionsGroups.Add(startingBranchesOptionsGroup);
		}
	}

	/// <summary>
	/// Each branch's Load receives the dictionary filled so far, so it can see branches that appear
	/// earlier in the script; a duplicate branch ID makes Dictionary.Add throw.
	/// </summary>
	bool LoadCampaignBranches (XmlNodeList xmlNodes, Dictionary<String, CampaignBranch> campaignBranches, DifficultyLevelT difficultyLevel, SpaceAgencyT spaceAgency)
	{
		foreach (XmlNode xmlNode in xmlNodes)
		{
			CampaignBranch campaignBranch = new CampaignBranch();
			if (!campaignBranch.Load (xmlNode, campaignBranches, difficultyLevel, spaceAgency))
			{
				return false;
			}
			campaignBranches.Add(campaignBranch.ID, campaignBranch);
		}

		return true;
	}

	/// <summary>
	/// Uses one random draw for every group and picks, in each group, the first option whose
	/// running probability sum reaches it. With options 0.3 and 0.7 and r = 0.5, the sum is 0.3
	/// after option 0 (too small) and 1.0 after option 1, so option 1 starts. The comparison is
	/// inclusive, so r = 0.3 picks option 0.
	/// </summary>
	public void ComputeStartingBranchOption(SPMRandom random)
	{
		float r = random.RandomNext();
		
		for(int i = 0; i < StartingBranchesOptionsGroups.Count; i++)
		{
			StartingBranchesOptionsGroup startingBranchesOptionsGroup = StartingBranchesOptionsGroups[i];
			int j = 0;
            float probSum = 0.0f;
			for(; j < startingBranchesOptionsGroup.StartingBranchesOptions.Count; j++)
			{
                probSum += startingBranchesOptionsGroup.StartingBranchesOptions[j].Probability;
				
                if (r <= probSum)
				{
					break;
				}
			}
			
			// Starting branches IDs "j"
			this.StartBranchesAndAddToActiveCampaignBranches(random, startingBranchesOptionsGroup.StartingBranchesOptions[j].StartingBranchesIDs);
		}
	}

	/// <summary>
	/// IDs containing a slash go through BranchEvent.ComputeChosenParallelBranchOption to get one
	/// concrete ID. Each branch found is reset with fresh random values, logged and appended to the
	/// active list. The first unknown ID is printed as an error and the remaining IDs in the list
	/// are not processed.
	/// </summary>
	public void StartBranchesAndAddToActiveCampaignBranches(SPMRandom random, List<string> branchesIDs)
	{
		foreach(string branchID in branchesIDs)
		{
			CampaignBranch campaignBranch;
			string id = branchID;

			// Parallel branch?
			
			if (branchID.Contains ("/"))
			{
				id = BranchEvent.ComputeChosenParallelBranchOption (random, branchID);
			}

			if (this.CampaignBranches.TryGetValue(id, out campaignBranch))
			{
				campaignBranch.ResetAndInitialize(random);	
				AppendPlayerIDAndWriteMessageToConsole("Activating branch ID: " + id + ". Duration: " + campaignBranch.ActualDuration + " seasons (" + campaignBranch.BaseDuration + "+/-" + campaignBranch.BaseDurationDeviation +")");
				ActiveCampaignBranchesIDs.Add(campaignBranch.ID);
			}
			else
			{				
				System.Console.WriteLine("\n\n!!!!ERROR!!!! - Cannot open branch ID: " + id + "\n\n");
				return;
			}
		}
	}

	/// <summary>
	/// Runs each active branch once, executes the events it returns and starts any branches those
	/// events open. The loop re-reads Count on each pass, so branches appended during this call are
	/// also simulated in the same call. Branches whose time is up are collected and moved to the
	/// inactive list only after the loop, so the list is not shortened while indices are in use.
	/// </summary>
	public void Simulate(SPMRandom random, MissionsConfigurationsManager missionsConfigurationsManager, GoalsManager goalsManager, int currYear, int currPeriod, Player theOtherPlayer, List<string> missionsEndedSuccessfully, List<string> goalAccomplishedIDs, List<string> openedPgmsIDs)
	{
		List<CampaignBranch> campaignBranchesThatHadTheirDurationsEnded = new List<CampaignBranch>();

		// Simulating active campaign branches
		for(int i = 0; i < ActiveCampaignBranchesIDs.Count; ++i)
		{
			List<BranchEvent> branchEventsToExecute = new List<BranchEvent>();
			List<string> newActiveCampaignBranchesIDs = new List<string>();
			CampaignBranch activeCampaignBranch;

			activeCampaignBranch = this.GetActiveCampaignBranch(i);
			activeCampaignBranch.Simulate(random, theOtherPlayer, branchEventsToExecute, newActiveCampaignBranchesIDs, currYear, currPeriod);
			ExecuteBranchEvents (random, branchEventsToExecute, newActiveCampaignBranchesIDs, missionsConfigurationsManager, goalsManager, currYear, currPeriod, missionsEndedSuccessfully, goalAccomplishedIDs, openedPgmsIDs);

			// is duration over?

			if (activeCampaignBranch.CurrentTime >= 1.0f)
			{
				campaignBranchesThatHadTheirDurationsEnded.Add(activeCampaignBranch);
			}

			if (newActiveCampaignBranchesIDs.Count > 0)
			{
				this.StartBranchesAndAddToActiveCampaignBranches (random, newActiveCampaignBranchesIDs);
			}			
		}
		
		// removendo da lista de campanhas ativas as que terminaram suas durações.
		foreach(CampaignBranch campaignBranch in campaignBranchesThatHadTheirDurationsEnded)
		{
			this.InactiveCampaignBranchesIDs.Add(campaignBranch.ID);
			this.ActiveCampaignBranchesIDs.Remove(campaignBranch.ID);
			AppendPlayerIDAndWriteMessageToConsole("Deactivating branch ID: " + campaignBranch.ID);
		}
	}
	
	/// <summary>
	/// Handles three event types and ignores any other. MissionEndedSuccessfully records the
	/// mission and passes each goal ID from the configurations manager to AccomplishGoal, adding to
	/// goalsAccomplishedIDs only the goals accomplished for the first time. OpenParallelBranch
	/// opens its branch when a fresh draw is at most the event's Probability; the ID is only queued
	/// in newBranchesIDsToOpen, which Simulate then starts.
	/// </summary>
	public void ExecuteBranchEvents(SPMRandom random, List<BranchEvent> branchEventsToExecute, List<String> newBranchesIDsToOpen, MissionsConfigurationsManager pgmsMsnCnfgsAndGoalsManager, GoalsManager goalsManager, int currYear, int currSeason, List<string> missionsEndedSuccessfully, List<string> goalsAccomplishedIDs, List<string> openedPgmsIDs)
	{
		foreach(BranchEvent branchEvent in branchEventsToExecute)
		{
			AppendPlayerIDAndWriteMessageToConsole("Executing branch event type: " + branchEvent.Type + " - Value: " + branchEvent.Value + " - (" + branchEvent.BranchIDItBelongsTo + ")");

			if (branchEvent.Type == BranchEventType.MissionEndedSuccessfully)
			{
				List<string> goalIDs = pgmsMsnCnfgsAndGoalsManager.GetGoalsAchievedAndCancelledIDs(branchEvent.Value, goalsManager);

				missionsEndedSuccessfully.Add(branchEvent.Value);

				foreach (string goalID in goalIDs)
				{			
					if (AccomplishGoal(goalID, currYear, currSeason))
					{
						AppendPlayerIDAndWriteMessageToConsole("Goal accomplished: " + goalID);
						goalsAccomplishedIDs.Add(goalID);
					}
				}
			}
			else if (branchEvent.Type == BranchEventType.OpenParallelBranch)
			{
				float r = random.RandomNext();

				if (r <= branchEvent.Probability)
				{
					newBranchesIDsToOpen.Add(branchEvent.Value);
					AppendPlayerIDAndWriteMessageToConsole("Opening parallel branch ID " + branchEvent.Value);
				}
			}

			else if (branchEvent.Type == BranchEventType.ProgramOpened)
			{
				// An ID already present is reported and the console waits for an input line before
				// continuing; the ID is still appended, so the list can then hold it twice.
				if (openedPgmsIDs.Contains(branchEvent.Value))
				{
					System.Console.WriteLine("Program " + branchEvent.Value + " has already been opened.");
					System.Console.ReadLine();
				}

				openedPgmsIDs.Add(branchEvent.Value);
			}
		}
	}
	
	/// <summary>
	/// Prefixes each log line with the participant ID so lines from different participants can be
	/// told apart.
	/// </summary>
	private void AppendPlayerIDAndWriteMessageToConsole(string message)
	{
		System.Console.WriteLine(ID + " - " + message);
	}

	#endregion

}
