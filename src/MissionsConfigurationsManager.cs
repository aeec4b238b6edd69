/*
 * Loads mission configurations for every program from per-program XML data scripts and keeps them
 * in a dictionary keyed by category, program and element position. It then answers queries about
 * their cost, duration, launches, prestige, goals and reliability. Initialize walks the categories
 * and programs from ProgramsManager and parses each MsnCnfg element into a MissionConfiguration.
 * It scales the payload cost by the average difficulty factor from MissionsSimulationsManager,
 * then calls UpdateLanguageChange to fill in localized names, descriptions and historic facts. The
 * per-program count dictionary bounds every loop over a program's configurations, and most queries
 * go through the private GetMissionConfiguration lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

public class MissionsConfigurationsManager : CoreManager {
	
	// This is for initialization purpouses of this components we are writing.
	ProgramsManager _programsManager;
	/// <summary>
	/// Used while parsing to add up payload unit costs, and later to sum the cost of assigned
	/// rockets.
	/// </summary>
	MissionComponentsManager _missionComponentsManager;
	/// <summary>
	/// Read during Initialize only, to scale each configuration's payload cost by its difficulty.
	/// </summary>
	MissionsSimulationsManager _missionsSimulationsManager;
	
	/// <summary>
	/// The key is category ID, program ID and the zero-based position of the MsnCnfg element in its
	/// script, not the element's ID attribute. Every query's msnCnfgID is that position.
	/// </summary>
	private Dictionary<MissionConfigurationID,MissionConfiguration> _missionsConfigurations = new Dictionary<MissionConfigurationID, MissionConfiguration>();
	/// <summary>
	/// Number of MsnCnfg elements read for each program. Loops over a program's configurations run
	/// i from 0 to this count minus one, so it must stay in step with the keys of the dictionary
	/// above.
	/// </summary>
	private Dictionary<ProgramID,int> _numMissionsConfigurationsPerPgm = new Dictionary<ProgramID,int>();
	
	public MissionsConfigurationsManager() : base() {
	}
	
	// Use this for initialization
	public override void Initialize(
		SPMRandom spmRandom,
		GameWorld gameWorld,
		SpaceAgencyT playerSpaceAgency,
		DifficultyLevelT difficultyLevel
	) {
		// These managers are read from the same GameObject as this component, so they must be
		// attached there. The parsing below asks _missionComponentsManager for unit costs, so it
		// must already hold its data.
		_programsManager = base.gameObject.GetComponent<ProgramsManager>();
		_missionComponentsManager = base.gameObject.GetComponent<MissionComponentsManager>();
		_missionsSimulationsManager = base.gameObject.GetComponent<MissionsSimulationsManager>();
		
        // Walks every category and every program in it. A category whose program dictionary is
        // null is skipped.
        foreach (KeyValuePair<string, ProgramCategory> programCategory in _programsManager.ProgramCategories) {
            Dictionary<string, Program> programsInPgmCtgDict = _programsManager.GetPrograms(programCategory.Value.ID);
            if (programsInPgmCtgDict == null) continue;

            foreach (KeyValuePair<string, Program> program in programsInPgmCtgDict) {
				
				// Joins category and program IDs, e.g. category "C" and program "P" give
				// "MsnCnfgC-P". UpdateLanguageChange uses the same pattern plus "Strings" for the
				// text script.
				string scriptName = "MsnCnfg" + programCategory.Value.ID + "-" + program.Value.PgmID;
				// _dataScriptsManagerScriptRef comes from CoreManager. The returned text must be
				// well-formed XML, or LoadXml throws XmlException.
				string scrContent = _dataScriptsManagerScriptRef.GetScript("General Container",scriptName,ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
				XmlDocument scrDoc = new XmlDocument(); scrDoc.LoadXml(scrContent);
				// GetElementsByTagName searches the whole document, so MsnCnfg elements at any
				// depth are counted, and their document order sets the index i.
				XmlNodeList missionsConfigturationsNodes = scrDoc.GetElementsByTagName("MsnCnfg");

				// Dictionary.Add throws on a repeated program key, so Initialize must not run a
				// second time unless Reset has cleared both dictionaries.
				_numMissionsConfigurationsPerPgm.Add(new ProgramID(programCategory.Value.ID,program.Value.PgmID),missionsConfigturationsNodes.Count);
				
				for (int i = 0; i < missionsConfigturationsNodes.Count; i++) {
					MissionConfiguration missionConfiguration = new MissionConfiguration();
					XmlNode missionConfigurationNode = missionsConfigturationsNodes[i];
					
					// The ID attribute is stored on the object but never used as the dictionary
					// key; keys and string IDs use position i.
					missionConfiguration.ID = int.Parse(missionConfigurationNode.Attributes["ID"].InnerText);
					// String IDs are built from position, e.g. "C-P-0-Name" for the first element.
					// UpdateLanguageChange resolves them against the strings script.
					missionConfiguration.NameStringID = programCategory.Value.ID + "-" + program.Value.PgmID + "-" + i.ToString() + "-Name";
					missionConfiguration.DescriptionStringID = programCategory.Value.ID + "-" + program.Value.PgmID + "-" + i.ToString() + "-Description";
					missionConfiguration.DurationInSeasons = int.Parse(missionConfigurationNode.Attributes["DurationInSeasons"].InnerText);
					missionConfiguration.MissionControlLayoutID = missionConfigurationNode.Attributes["MissionControlLayoutID"].InnerText;
					missionConfiguration.FlightCrewLayoutID = missionConfigurationNode.Attributes["FlightCrewLayoutID"].InnerText;
					missionConfiguration.MacroDiagramPrefix = missionConfigurationNode.Attributes["MacroDiagramPrefix"].InnerText;		
					// A missing attribute makes the indexer return null, and int.Parse throws on
					// non-numeric text, so each of these attributes is required.
					missionConfiguration.NumLaunches = int.Parse(missionConfigurationNode.Attributes["NumLaunches"].InnerText);	
					
					
					// First retrievem mission components and so on.
            		if (missionConfigurationNode.HasChildNodes) {
            			// Children are matched by element name. Names not listed below have no
            			// effect, and a repeated name such as several LaunchInformation elements
            			// is handled once per occurrence.
            			XmlNodeList childsOfMsnCnfNode = missionConfigurationNode.ChildNodes;
						
						foreach (XmlNode childOfMsnCnfNode in childsOfMsnCnfNode) {
							if (childOfMsnCnfNode.Name == "LaunchInformation") {
								LaunchInformation launchInformation = new LaunchInformation();
								// Enum.Parse here is case-sensitive and throws if the text is not
								// a LaunchTypeT member name.
								launchInformation.LaunchType = (LaunchInformation.LaunchTypeT) System.Enum.Parse(typeof(LaunchInformation.LaunchTypeT),childOfMsnCnfNode.Attributes["LaunchType"].InnerText);
								launchInformation.HistoricalRocketUsedID = childOfMsnCnfNode.Attributes["HistoricalRocketUsedID"].InnerText;
								launchInformation.HistoricalLaunchClip = childOfMsnCnfNode.Attributes["HistoricalLaunchClip"].InnerText;
								launchInformation.HistoricalDeploymentClip = childOfMsnCnfNode.Attributes["HistoricalDeploymentClip"].InnerText;
								launchInformation.NumStepsInDeployment = int.Parse(childOfMsnCnfNode.Attributes["NumStepsInDeployment"].InnerText);
								// Components come from numbered attributes MissionComponentID1
								// through MissionComponentIDn, with n taken from
								// NumMissionComponents. A value of zero gives a launch with no
								// payloads.
								int numMissionComponents = int.Parse(childOfMsnCnfNode.Attributes["NumMissionComponents"].InnerText);
								for (int j = 1; j <= numMissionComponents; j++) {
									string id = childOfMsnCnfNode.Attributes["MissionComponentID" + j].InnerText;
									launchInformation.MissionComponentsIDs.Add(id);
									// Each ID goes into both the launch's list and the
									// configuration's flat payload list, and its unit cost is
									// added to the raw total. For example, two components costing
									// 100 and 50 give 150 before difficulty scaling.
									missionConfiguration.AddMissionComponentPayloadID(id);
									missionConfiguration.TotalCostForPayloads += _missionComponentsManager.GetMissionComponentUnitCost(id);
								}
								missionConfiguration.AddLaunchInformation(launchInformation);
							
							} else if (childOfMsnCnfNode.Name == "PrestigeGrantedOnSuccess") {
								// One prestige value per run tier. GetMissionRunCountFromInteger
								// maps a run number onto these tiers.
								missionConfiguration.SetPrestigeGranted(MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME, int.Parse(childOfMsnCnfNode.Attributes["FirstTime"].InnerText));
								missionConfiguration.SetPrestigeGranted(MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME, int.Parse(childOfMsnCnfNode.Attributes["SecondTime"].InnerText));
								missionConfiguration.SetPrestigeGranted(MissionRunCountT.MSN_RUN_COUNT_LATER_TIME, int.Parse(childOfMsnCnfNode.Attributes["LaterTime"].InnerText));
								
							} else if (childOfMsnCnfNode.Name == "PrestigeDeductedOnFailure") {
								missionConfiguration.PrestigeDeductedOnFailure = int.Parse(childOfMsnCnfNode.Attributes["Value"].InnerText);
							} else if (childOfMsnCnfNode.Name == "GoalsAchieved") {
								// Goal IDs come from attributes ID1 through IDn, with n taken from
								// NumGoals.
								int numGoals = int.Parse(childOfMsnCnfNode.Attributes["NumGoals"].InnerText);
								for (int j = 1; j <= numGoals; j++) {
									missionConfiguration.AddGoalsAchievedIDs(childOfMsnCnfNode.Attributes["ID" + j].InnerText); // e.g. 1DSM-Rocket-5D1
								}
								
							} else if (childOfMsnCnfNode.Name == "StrictGoalDependency") {
								// Each StrictGoalDependency element carries a single ID, so
								// several elements add several IDs.
								missionConfiguration.AddStrictGoalDependencyID(childOfMsnCnfNode.Attributes["ID"].InnerText);
							} else if (childOfMsnCnfNode.Name == "GoalDependency") {
								GoalDependency goalDependency = new GoalDependency() {GoalID = childOfMsnCnfNode.Attributes["ID"].InnerText};
								// SelectNodes with a bare name picks only direct ComponentInvolved
								// children. Each gives a component ID and the Amount later
								// subtracted from that component's reliability while the goal is
								// unmet.
								XmlNodeList missionComponentsInvolved = childOfMsnCnfNode.SelectNodes("ComponentInvolved");
								foreach(XmlNode missionComponentInvolved in missionComponentsInvolved) {
									MissionComponentInvolvedInGoalDependency compInvolved = new MissionComponentInvolvedInGoalDependency();
									compInvolved.MsnCmpID = missionComponentInvolved.Attributes["ID"].InnerText;
									compInvolved.Amount = int.Parse(missionComponentInvolved.Attributes["Amount"].InnerText);
									goalDependency.MsnCmpsInvolved.Add(compInvolved);
								}
								missionConfiguration.AddGoalDependency(goalDependency);
							}
						}
					}
					
					

					// Registered before the cost scaling below because
					// GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasons looks the
					// configuration up again through GetMissionConfiguration to read
					// DurationInSeasons. That lookup is keyed by node position i, the same key
					// as this entry.
					_missionsConfigurations.Add(new MissionConfigurationID(programCategory.Value.ID,program.Value.PgmID,i),missionConfiguration);
					
					// The details about the actual cost for the missions configurations will depend on the difficulty of the simulation
					missionConfiguration.TotalCostForPayloads = Mathf.RoundToInt(missionConfiguration.TotalCostForPayloads * GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasons(program.Value.PgmCtgID, program.Value.PgmID, i, _missionsSimulationsManager));

				}
				
			}
        }
		
		
        // Fills Name, Description and HistoricFact right after loading. Passing the text scripts
        // manager is what satisfies the type check in UpdateLanguageChange.
        UpdateLanguageChange(_textScriptsManagerScriptRef);
    }
	
	/// <summary>
	/// Empties both dictionaries together so counts and configurations stay consistent. The cached
	/// manager references are kept.
	/// </summary>
	public override void Reset() {
		_missionsConfigurations.Clear();
		_numMissionsConfigurationsPerPgm.Clear();
	}
	
	/// <summary>
	/// Any sender other than a TextScriptsManager is ignored. For each program it loads that
	/// program's strings script and the shared historic facts script. It then rewrites the text of
	/// every configuration counted for that program, and programs with no recorded count are
	/// skipped.
	/// </summary>
	public override void UpdateLanguageChange(object sender) {
		if (sender is TextScriptsManager) {
			TextScriptsManager textScriptsManagerScriptRef = (TextScriptsManager) sender;
			
	    	ProgramsManager programsManager = base.GetComponent<ProgramsManager>();
	        foreach (KeyValuePair<string, ProgramCategory> programCategory in programsManager.ProgramCategories) {
	            Dictionary<string, Program> programsInPgmCtgDict = programsManager.GetPrograms(programCategory.Value.ID);
	            if (programsInPgmCtgDict == null) continue;
	
	            foreach (KeyValuePair<string, Program> program in programsInPgmCtgDict) {
					// E.g. category "C" and program "P" give "MsnCnfgC-PStrings", next to the data
					// script "MsnCnfgC-P".
					string scriptName = "MsnCnfg" + programCategory.Value.ID + "-" + program.Value.PgmID + "Strings";
					TextScriptLoaderNumKey tsl = new TextScriptLoaderNumKey(textScriptsManagerScriptRef.GetScript("General Container",scriptName,ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),scriptName);
					TextScriptLoaderAlphaNumKey tslFacts = new TextScriptLoaderAlphaNumKey(textScriptsManagerScriptRef.GetScript("General Container","MissionsConfigurationsHistoricFactsStrings",ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),"MissionsConfigurationsHistoricFactsStrings");
					
					int numMsnCnfg;
					if (_numMissionsConfigurationsPerPgm.TryGetValue(new ProgramID(programCategory.Value.ID,program.Value.PgmID),out numMsnCnfg)) {
						for (int i = 0; i < numMsnCnfg; i++) {
							MissionConfiguration missionConfiguration;
							_missionsConfigurations.TryGetValue(new MissionConfigurationID(programCategory.Value.ID,program.Value.PgmID,i),out missionConfiguration);
							missionConfiguration.Name = tsl.GetString(missionConfiguration.NameStringID);
							missionConfiguration.Description = tsl.GetString(missionConfiguration.DescriptionStringID);
							// Historic facts are keyed by category, program and position with no
							// suffix, e.g. "C-P-0", while names and descriptions carry "-Name" and
							// "-Description".
							missionConfiguration.HistoricFact = tslFacts.GetString(programCategory.Value.ID + "-" + program.Value.PgmID + "-" + i.ToString());
						}
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a count of previous runs to a prestige tier: 0 gives first time, 1 gives second time,
	/// and anything else, including negative numbers, gives later time.
	/// </summary>
	public MissionRunCountT GetMissionRunCountFromInteger(int NumRuns) {
		switch(NumRuns) {
			case 0: return MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME;
			case 1: return MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME;
			default: return MissionRunCountT.MSN_RUN_COUNT_LATER_TIME;
		}
	}
	
	/// <summary>
	/// For an unknown program it logs an error and returns -1, so loops in callers that count up to
	/// this value run zero times.
	/// </summary>
	public int GetNumberOfMissionsConfigurations(string pgmCtgID, string pgmID) {
		int numMsnCnfg;
		if (_numMissionsConfigurationsPerPgm.TryGetValue(new ProgramID(pgmCtgID,pgmID),out numMsnCnfg)) {
			return numMsnCnfg;
		} else {
			Debug.LogError("Cannot find number of mission configuration for PgmCtgID: " + pgmCtgID + " - PgmID: " + pgmID);
			return -1;
		}
	}
	
	/// <summary>
	/// Finds the position whose localized Name equals the given text, so the result depends on the
	/// current language. Returns -1 when nothing matches or the program is unknown.
	/// </summary>
	public int GetMissionConfigurationID(string pgmCtgID, string pgmID, string msnCnfgName) {
		int numMsnCnfg = GetNumberOfMissionsConfigurations(pgmCtgID, pgmID);
		for (int i = 0; i < numMsnCnfg; i++) {
			MissionConfiguration missionConfiguration;
			if (_missionsConfigurations.TryGetValue(new MissionConfigurationID(pgmCtgID,pgmID,i),out missionConfiguration)) {
				if (missionConfiguration.Name.Equals(msnCnfgName)) {
					return i;
				}
			}
		}
		return -1;
	}
	
	
	
	/// <summary>
	/// Expects a code of the form category-program-position, e.g. "C-P-2" names position 2.
	/// RemoveEmptyEntries drops empty pieces, so "C--P-2" reads the same.
	/// </summary>
	public string GetMissionConfigurationName(string missionCodeID) {
		string[] missionCodeIDList = missionCodeID.Split(new char[] {'-'}, System.StringSplitOptions.RemoveEmptyEntries);
		return GetMissionConfigurationName(missionCodeIDList[0],missionCodeIDList[1],int.Parse(missionCodeIDList[2]));
	}

	public string GetMissionConfigurationName(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).Name;
	}
	
	public string GetMissionConfigurationDescription(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).Description;
	}
	
	public string GetMissionConfigurationHistoricFact(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).HistoricFact;
	}
	
	/// <summary>
	/// Returns the payload total after the difficulty scaling and rounding done in Initialize.
	/// </summary>
	public float GetMissionConfigurationTotalCostForPayloads(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).TotalCostForPayloads;
	}
	
	/// <summary>
	/// Adds the assigned rockets' cost to the scaled payload cost and subtracts the player's
	/// reduction for tasks achieved, e.g. 180 + 300 − 40 = 440. A NaN from the rocket sum is
	/// returned unchanged.
	/// </summary>
	public float GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(string pgmCtgID, string pgmID, int msnCnfgID, List<string> rocketsForSelectedMsnCnfg, Player player) {
		float totalCostForLaunchAndPayloads = GetMissionConfigurationTotalCostForPayloads(pgmCtgID,pgmID,msnCnfgID);
		
		float totalRocketsCost = _missionComponentsManager.GetSumOfMissionComponentsUnitCost(rocketsForSelectedMsnCnfg);
		if (float.IsNaN(totalRocketsCost)) {
			return float.NaN;
		}
		
		float missionConfigurationDiscount = player.GetMissionComponentsCostReductionForTaskAchieved(pgmCtgID, pgmID, msnCnfgID);
		
		return totalCostForLaunchAndPayloads + totalRocketsCost - missionConfigurationDiscount;
	}
	
	/// <summary>
	/// Any comparison with NaN is false, so a NaN cost from the method above counts as not
	/// affordable.
	/// </summary>
	public bool PlayerCanAffordMissionConfigurationTotalCostWithReductionsForTasksAchieved(string pgmCtgID, string pgmID, int msnCnfgID, List<string> rocketsForSelectedMsnCnfgs, Player player) {
		float totalCostForLaunchAndPayloads = GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(pgmCtgID,pgmID,msnCnfgID,rocketsForSelectedMsnCnfgs,player);
		return player.Funds >= totalCostForLaunchAndPayloads;
	}
	
	public int GetMissionConfigurationDurationInSeasons(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).DurationInSeasons;
	}
	
	public string GetMissionConfigurationMissionControlLayoutID(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).MissionControlLayoutID;
	}
	
	public string GetMissionConfigurationFlightCrewLayoutID(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).FlightCrewLayoutID;
	}
	
	public string GetMissionConfigurationMacroDiagramPrefix(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).MacroDiagramPrefix;
	}
	
	public int GetMissionConfigurationNumLaunches(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).NumLaunches;
	}
	
	public List<LaunchInformation> GetMissionConfigurationLaunchesInformation(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).LaunchesInformation;
	}
	
	public LaunchInformation GetMissionConfigurationLaunchInformation(string pgmCtgID, string pgmID, int msnCnfgID, int numLaunchIndex) {
		// numLaunchIndex is zero-based over launches in document order. An index outside the list
		// throws ArgumentOutOfRangeException.
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).LaunchesInformation[numLaunchIndex];
	}
	
	public float GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasonsAsPercentage(string pgmCtgID, string pgmID, int msnCnfgID, MissionsSimulationsManager missionsSimulationsManager) {
		// The same average scaled by 100, e.g. 0.85 becomes 85.
		return GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasons(pgmCtgID,pgmID,msnCnfgID,missionsSimulationsManager) * 100.0f;
	}
	
	/// <summary>
	/// Averages over all steps of all seasons, weighting each step equally rather than each season.
	/// Seasons 1 to DurationInSeasons are summed: season 1 summing 1.0 over 2 steps and season 2
	/// summing 2.0 over 2 steps give 3.0 / 4 = 0.75. The configuration must already be registered,
	/// because its duration is read through the dictionary.
	/// </summary>
	public float GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasons(string pgmCtgID, string pgmID, int msnCnfgID, MissionsSimulationsManager missionsSimulationsManager) {
		int missionTotalSeasons = GetMissionConfigurationDurationInSeasons(pgmCtgID,pgmID,msnCnfgID);
		float sumOfAllDifficultyFactors = 0;
		int sumOfAllDifficultyFactorsCnt = 0;
		for (int i = 1; i <= missionTotalSeasons; i++) {
			float difficultyFactorSum = 0;
			int numDifficultyFactorsInSeason = 0;
			missionsSimulationsManager.GetMissionStepsSumOfDifficultyFactors(pgmCtgID,pgmID,msnCnfgID,i,out difficultyFactorSum,out numDifficultyFactorsInSeason);	
			sumOfAllDifficultyFactors += difficultyFactorSum;
			sumOfAllDifficultyFactorsCnt += numDifficultyFactorsInSeason;
		}
		return sumOfAllDifficultyFactors/sumOfAllDifficultyFactorsCnt;
	}
	
	public int GetPrestigeGrantedExcludingGoals(string pgmCtgID, string pgmID, int msnCnfgID, MissionRunCountT missionRunCount) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GetPrestigeGranted(missionRunCount);
	}
	
	public int GetPrestigeGrantedIncludingGoals(string pgmCtgID, string pgmID, int msnCnfgID, MissionRunCountT missionRunCount, GoalsManager goalsManager, Player player) {
		// Adds the base prestige for the run tier to the prestige each of this configuration's
		// goals would grant next time. The goal list includes the goals those goals cancel,
		// limited to ones the player has not accomplished.
		int prestigeGrantedExcludingGoals = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GetPrestigeGranted(missionRunCount);
		int prestigeGrantedIncludingGoals = 0;
		List<string> goalsAchieved = GetGoalsAchievedIDs(pgmCtgID, pgmID, msnCnfgID, GoalsRetrieveModeT.GetGoalsAndAllUnachievedCancelledGoals, goalsManager, player);
		foreach(string goalID in goalsAchieved) {
			prestigeGrantedIncludingGoals += goalsManager.GetPrestigeGrantedNextTimeGoalGetsAchieved(goalID);
		}
		return prestigeGrantedExcludingGoals + prestigeGrantedIncludingGoals;
	}
	
	/// <summary>
	/// Read from the PrestigeDeductedOnFailure element's Value attribute.
	/// </summary>
	public int GetPrestigeDeducted(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).PrestigeDeductedOnFailure;
	}
	
	public int GetTotalNumberOfRocketsAndPayloadsRequired(string pgmCtgID, string pgmID, int msnCnfgID) {
		// Counts one rocket per launch plus every payload, e.g. 2 launches and 3 payloads give 5.
		return GetMissionConfigurationNumLaunches(pgmCtgID,pgmID,msnCnfgID) + GetAllMissionComponentsPayloadsIDs(pgmCtgID,pgmID,msnCnfgID).Count;
	}
	
	public List<string> GetAllMissionComponentsPayloadsIDs(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).AllMissionComponentsPayloadsIDs;
	}
	
	// This function will return a list where each item represents the list of mission components for each launch of the current mission configuration specified.
	public List<List<string>> GetAllMissionComponentsPayloadsIDsPerLaunch(string pgmCtgID, string pgmID, int msnCnfgID) {
		// Each launch's IDs are copied into a new list, so callers can change the result without
		// touching the stored launches.
		List<List<string>> allMissionComponentIDsPerLaunch = new List<List<string>>();
		
		List<LaunchInformation> launchesInformation = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).LaunchesInformation;
		foreach (LaunchInformation launchInformation in launchesInformation) {
			List<string> ll = new List<string>();
			ll.AddRange(launchInformation.MissionComponentsIDs);
			allMissionComponentIDsPerLaunch.Add(ll);
		}
		
		return allMissionComponentIDsPerLaunch;
	}
	
	// Same as GetAllMissionComponentsPayloadsIDsPerLaunch but for the masses and for the launch types
	// Using out parameters because of the weird behavior of returning values from a function in C#, otherwise for each re-use of this function, we'd have reuse variables
	// by means of ugly properties.
	public void GetAllMissionComponentsPayloadsMassesAndLaunchTypesPerLaunch(string pgmCtgID, string pgmID, int msnCnfgID, MissionComponentsManager missionComponentsManager, out List<float> allMissionComponentsPayloadMassesPerLaunch, out List<LaunchInformation.LaunchTypeT> launchTypesPerLaunch, out List<float> extraBoostProvidedByPayloadPerLaunch) {
		// The three out lists are parallel: index k in each refers to launch k in document order.
		allMissionComponentsPayloadMassesPerLaunch = new List<float>();
		launchTypesPerLaunch = new List<LaunchInformation.LaunchTypeT>();
		extraBoostProvidedByPayloadPerLaunch = new List<float>();
		
		List<LaunchInformation> launchesInformation = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).LaunchesInformation;
		foreach (LaunchInformation launchInformation in launchesInformation) {
			allMissionComponentsPayloadMassesPerLaunch.Add(launchInformation.ComputeRequiredPayload(missionComponentsManager));
			launchTypesPerLaunch.Add(launchInformation.LaunchType);
			extraBoostProvidedByPayloadPerLaunch.Add(launchInformation.ComputeExtraBoostProvidedByPayload(missionComponentsManager));
		}
	}
	
	// This function simply returns the mission components + the assigned rockets
	public List<string> GetAllMissionComponentsRocketsAndPayloadsIDs(string pgmCtgID, string pgmID, int msnCnfgID, List<string> rocketsForSelectedMsnCnfg) {
		// Builds a new list with the payloads first and then the rockets in the given order.
		List<string> result = new List<string>(GetAllMissionComponentsPayloadsIDs(pgmCtgID,pgmID,msnCnfgID));
		result.AddRange(rocketsForSelectedMsnCnfg);
		return result;
	}
	
	public int GetMissionConfigurationMaxEstimatedRDCosts(string pgmCtgID, string pgmID, int msnCnfgID, MissionComponentsManager missionComponentsManager) {
		int maxEstimatedRDCosts = 0;
		return maxEstimatedRDCosts;
	}
	
	/// <summary>
	/// If any assigned rocket ID is an empty string, it sets both outputs to NaN and returns false.
	/// Otherwise it averages current reliability over payloads and rockets, with and without goal
	/// penalties.
	/// </summary>
	public bool GetMissionComponentsAverageReliabilityWithPenalizations(List<string> rocketsForSelectedMsnCnfgs, string pgmCtgID, string pgmID, int msnCnfgID, Player player, out float averageReliability, out float averageReliabilityWithPenalizations) {
		averageReliability = averageReliabilityWithPenalizations = 0.0f;
		
		if (rocketsForSelectedMsnCnfgs.FindAll(
			delegate(string o) {
				return o.Equals(string.Empty);
			}
		).Count > 0) {
			averageReliability = averageReliabilityWithPenalizations = float.NaN;
			return false;
		}
		
		averageReliability = averageReliabilityWithPenalizations = 0;
		
		// To compute the average
		List<string> allMissionComponentsRocketsAndPayloadsIDs = GetAllMissionComponentsRocketsAndPayloadsIDs(pgmCtgID,pgmID,msnCnfgID,rocketsForSelectedMsnCnfgs);
		foreach (string id in allMissionComponentsRocketsAndPayloadsIDs) {
			float reliability = player.GetMissionComponentCurrReliability(id);
			
			averageReliability += reliability;		
			// The penalization is zero or negative (see
			// GetMissionComponentTotalDowngradeForMsnCnfg), so the second sum is never above the
			// first.
			averageReliabilityWithPenalizations += (reliability + GetPlayersMissionComponentsPenalizationForUnachievedGoals(player, pgmCtgID, pgmID, msnCnfgID, id));
		}
		
		// The survivability of the mission is the average reliability of each mission component
		averageReliability = averageReliability / allMissionComponentsRocketsAndPayloadsIDs.Count;
		// The floor at 0 applies to the whole sum before dividing. For example, reliabilities 80
		// and 90 with a −10 penalty on one give averages 85 and 80.
		// ComputeMissionProbabilityOfSuccess instead floors each component separately.
		if (averageReliabilityWithPenalizations < 0) averageReliabilityWithPenalizations = 0;
		averageReliabilityWithPenalizations = averageReliabilityWithPenalizations / allMissionComponentsRocketsAndPayloadsIDs.Count;
		
		return true;
	}
	
	/// <summary>
	/// Union of the goal lists of every configuration of a program, with no duplicates. The order
	/// of the returned list follows HashSet enumeration, which is not specified.
	/// </summary>
	public List<string> GetGoalsAchievedIDs(string pgmCtgID, string pgmID, GoalsRetrieveModeT goalsRetrieveMode, GoalsManager goalsManager, Player player) {
		// Just get all the goals for all the mission configurations relative to the pgmCtgID and pgmID
		HashSet<string> goalsForPgmID = new HashSet<string>();
		
		int numMsnCnfg = GetNumberOfMissionsConfigurations(pgmCtgID, pgmID);
		for (int i = 0; i < numMsnCnfg; i++) {
			List<string> goalsForMsnCnfgID = GetGoalsAchievedIDs(pgmCtgID, pgmID, i, goalsRetrieveMode, goalsManager, player);
			foreach (string goalForMsnCnfgID in goalsForMsnCnfgID) {
				// Add only if not present already.
				if (!goalsForPgmID.Contains(goalForMsnCnfgID)) {
					goalsForPgmID.Add(goalForMsnCnfgID);
				}
			}
		}
		
		// Convert hashset to list and return
		return goalsForPgmID.ToList<string>();
	}

	/// <summary>
	/// Passes a null player, which is not read in the GetGoalsAndAllCancelledGoals branch of the
	/// overload reached below.
	/// </summary>
	public List<string> GetGoalsAchievedAndCancelledIDs(string msnCnfgCode, GoalsManager goalsManager) {
		return GetGoalsAchievedIDs (msnCnfgCode, GoalsRetrieveModeT.GetGoalsAndAllCancelledGoals, goalsManager, null);
	}
	
	public List<string> GetGoalsAchievedIDs(string msnCnfgCode, GoalsRetrieveModeT goalsRetrieveMode, GoalsManager goalsManager, Player player) {
		// Splits with None, unlike GetMissionConfigurationName, so empty pieces keep their place;
		// "C--P-2" would give an empty program ID.
		string[] missionCodeIDList = msnCnfgCode.Split(new char[] {'-'}, System.StringSplitOptions.None);
		return GetGoalsAchievedIDs(missionCodeIDList[0],missionCodeIDList[1],int.Parse(missionCodeIDList[2]), goalsRetrieveMode, goalsManager, player);
	}
	
	public List<string> GetGoalsAchievedIDs(string pgmCtgID, string pgmID, int msnCnfgID, GoalsRetrieveModeT goalsRetrieveMode, GoalsManager goalsManager, Player player) {
		// Stays null when the mode matches none of the three branches below.
		List<string> goalsAchievedIDList = null;
		
		if (goalsRetrieveMode == GoalsRetrieveModeT.DoNotGetCancelledGoals) {
			goalsAchievedIDList = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GoalsAchievedIDs;
		} else if (goalsRetrieveMode == GoalsRetrieveModeT.GetGoalsAndAllCancelledGoals) {
			goalsAchievedIDList = goalsManager.GetListOfGoalsAndTheirCancelledGoals(GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GoalsAchievedIDs);
		} else if (goalsRetrieveMode == GoalsRetrieveModeT.GetGoalsAndAllUnachievedCancelledGoals) {
			goalsAchievedIDList = goalsManager.GetListOfGoalsAndTheirCancelledGoalsThatHaveNotBeenAccomplishedByPlayer(GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GoalsAchievedIDs, player);
		}
		
		return goalsAchievedIDList;
	}
	
	public List<GoalDependency> GetGoalsDependencies(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GoalDependencies;
	}
	
	public List<GoalDependency> GetGoalsDependenciesUnachievedByPlayer(string pgmCtgID, string pgmID, int msnCnfgID, Player player) {
		List<GoalDependency> goalsDependenciesResult = new List<GoalDependency>();
		List<GoalDependency> goalsDependencies = GetGoalsDependencies(pgmCtgID,pgmID,msnCnfgID);
		foreach (GoalDependency goalDependency in goalsDependencies) {
			// Keeps only the dependencies whose goal the player has neither achieved nor
			// cancelled.
			if (!player.HasAchievedOrCancelledGoal(goalDependency.GoalID)) {
				goalsDependenciesResult.Add(goalDependency);
			}
		}
		return goalsDependenciesResult;
	}
	
	/// <summary>
	/// Collects goals from each opened program plus an optional extra one, where null skips the
	/// extra. Lists are appended, so a goal shared by two programs appears twice.
	/// </summary>
	public List<string> GetAllGoalsPotentiallyAchievedByPlayer(Player player, ProgramID extraPgmID, GoalsRetrieveModeT goalsRetrieveMode, GoalsManager goalsManager) {
		List<string> goalsAchieved = new List<string>();
		List<ProgramID> pgmsIDs = new List<ProgramID>();
		pgmsIDs.AddRange(player.OpenedPgmsIDs);
		if (extraPgmID != null) pgmsIDs.Add(extraPgmID);
		foreach (ProgramID pgmID in pgmsIDs) {
			List<string> perMsnCnfgGoalsAchieved = GetGoalsAchievedIDs(pgmID.PgmCtgID, pgmID.PgmID, goalsRetrieveMode, goalsManager, player);
			goalsAchieved.AddRange(perMsnCnfgGoalsAchieved);
		}
		return goalsAchieved;
	}
	
	public List<string> GetMsnGoalsDependenciesIDs(string pgmCtgID, string pgmID, int msnCnfgID) {
		List<string> goalsDependenciesIDsResult = new List<string>();
		List<GoalDependency> goalsDependencies = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).GoalDependencies;
		foreach (GoalDependency goalDependency in goalsDependencies) {
			goalsDependenciesIDsResult.Add(goalDependency.GoalID);
		}
		return goalsDependenciesIDsResult;
	}
	
	public int GetPlayersMissionComponentsPenalizationForUnachievedGoals(Player player, string pgmCtgID, string pgmID, int msnCnfgID, string msnCmpID) {
		// Looks the configuration up, then delegates to the overload that takes it directly.
		return GetMissionComponentTotalDowngradeForMsnCnfg(player,GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID),msnCmpID);
	}
	
	public bool PlayerHasPenaltiesForIncompleteGoals(Player player, string pgmCtgID, string pgmID, int msnCnfgID) {
		List<string> unaccomplishedGoals = new List<string>();
		// Passes a list that is then discarded, so only the boolean result is used.
		return PlayerHasPenaltiesForIncompleteGoals(player,pgmCtgID,pgmID,msnCnfgID,unaccomplishedGoals);
	}
	
	// Returns true or false indicating weather or not the player has penalizations for incomplete goals, and it also fills up the unaccopmlishedGoals
	public bool PlayerHasPenaltiesForIncompleteGoals(Player player, string pgmCtgID, string pgmID, int msnCnfgID, List<string> unaccomplishedGoals) {
		// Appends unmet goal IDs to the caller's list without clearing it first, so a list that
		// already has items makes the result true.
		List<GoalDependency> goalsDependencies = GetGoalsDependencies(pgmCtgID,pgmID,msnCnfgID);
		foreach (GoalDependency goalDependency in goalsDependencies) {
			if (!player.HasAchievedOrCancelledGoal(goalDependency.GoalID)) {
				unaccomplishedGoals.Add(goalDependency.GoalID);
			}
		}
		return unaccomplishedGoals.Count > 0;
	}
	
	// This subprocedure computes and adds all the goals achieved and their cancelled goals to the player.
	// Returns the prestige for the goals achieved.
	public int ComputeAndAddAchievedGoalsToPlayer(Player player, List<string> goalsAchievedDuringMissionSim, List<string> goalsAchieved, int year, int period,string pgmCtgID, string pgmID, int msnCnfgID, GoalsManager goalsManager) {
		// This is to keep track of goals that have already been achieved, avoiding computing them twice!
		HashSet<string> goalsThatHaveAlreadyBeenProcessed = new HashSet<string>();
		
		int prestigeAmount = 0;
		
		// Goals the player already has are skipped. Each remaining goal is added together with
		// every goal it cancels, found recursively, and the prestige of all of them is summed.
		foreach(string goalID in goalsAchieved) {
			if (!player.HasAchievedOrCancelledGoal(goalID)) {
				prestigeAmount += ComputeAndAddAchievedGoalsToPlayerInner(player, goalsAchievedDuringMissionSim, goalID, year, period, pgmCtgID, pgmID, msnCnfgID, goalsManager, goalsThatHaveAlreadyBeenProcessed);
			}
		}
		
		return prestigeAmount;
	}
	
	/// <summary>
	/// Adds the goal and records it in the mission's achieved list and the shared processed set
	/// before recursing. A chain of cancellations that loops back to a goal already handled in this
	/// call therefore stops there.
	/// </summary>
	private int ComputeAndAddAchievedGoalsToPlayerInner(Player player, List<string> goalsAchievedDuringMissionSim, string goalID, int year, int period,string pgmCtgID, string pgmID, int msnCnfgID, GoalsManager goalsManager, HashSet<string> goalsThatHaveAlreadyBeenProcessed) {
		int prestigeAmount = 0;
		
		prestigeAmount += player.AddGoalAchieved(goalID, year, period, pgmCtgID, pgmID, msnCnfgID, goalsManager);
		goalsAchievedDuringMissionSim.Add(goalID);
		goalsThatHaveAlreadyBeenProcessed.Add(goalID);
		List<string> cancelledGoals = goalsManager.GetAllGoalsCancelledByGoal(goalID);
		foreach (string cancelledGoalID in cancelledGoals) {
			// If the player already has that goal, then don't bother adding it. As it'll be cancelled anyway.
			// Only add if it hasn't already been added and provide the effects
			if (!player.HasAchievedOrCancelledGoal(cancelledGoalID) && !goalsThatHaveAlreadyBeenProcessed.Contains(cancelledGoalID)) {
				prestigeAmount += ComputeAndAddAchievedGoalsToPlayerInner(player,goalsAchievedDuringMissionSim,cancelledGoalID,year, period, pgmCtgID, pgmID, msnCnfgID, goalsManager, goalsThatHaveAlreadyBeenProcessed);
			}
		}
		return prestigeAmount;
	}

	/// <summary>
	/// Reports the Amount of the first entry for this component; later entries with the same ID are
	/// not read.
	/// </summary>
	private static bool IsComponentInGoalDependency(GoalDependency goalDependency, string msnCmpID, out int downgradeAmount) {
		foreach(MissionComponentInvolvedInGoalDependency compInvolved in goalDependency.MsnCmpsInvolved) {
			if (compInvolved.MsnCmpID.Equals(msnCmpID)) {
				downgradeAmount = compInvolved.Amount;
				return true;
			}
		}
		downgradeAmount = 0;
		return false;
	}
	
	// Use this function to retrieve the total amount of downgrade for a particular mission configuration, you say, why pass the mission configuration instead of the pgmCtgID, pgmID and msnCnfgID? Because when
	// we are both listing and showing the available launch properties for a particular program, we already know what the mission configuration is, that of course thanks to the GoalsManager object that sets
	// the curBuyProgram, so it only makes more sense to have overloaded functions ;)
	// NOTE: This function doesn't check if it's already achieved or cancelled because if that's the case, it makes more sense to not call this function!                 
	public int GetMissionComponentTotalDowngradeForMsnCnfg(Player player, MissionConfiguration missionConfiguration, string msnCmpID) {
		int totalDowngradeAmount = 0;
		int downgradeAmount;
		// Subtracts the Amount of every unmet dependency that names the component, so the result
		// is zero or negative. For example, unmet amounts 5 and 3 give −8.
		foreach(GoalDependency goalDependency in missionConfiguration.GoalDependencies) {
			if (!player.HasAchievedOrCancelledGoal(goalDependency.GoalID) && IsComponentInGoalDependency(goalDependency,msnCmpID,out downgradeAmount)) {
				totalDowngradeAmount -= downgradeAmount;
			}
		}
		return totalDowngradeAmount;
	}
	
	/// <summary>
	/// Union of dependency goal IDs over all configurations of a program. Positions with no entry
	/// are skipped.
	/// </summary>
	public HashSet<string> GetGoalsDependencies(string pgmCtgID, string pgmID) {
		HashSet<string> goalDependencies = new HashSet<string>();
		int numMsnCnfg = GetNumberOfMissionsConfigurations(pgmCtgID, pgmID);
		for (int i = 0; i < numMsnCnfg; i++) {
			MissionConfiguration missionConfiguration;
			if (_missionsConfigurations.TryGetValue(new MissionConfigurationID(pgmCtgID,pgmID,i),out missionConfiguration)) {
				foreach (GoalDependency goalDependency in missionConfiguration.GoalDependencies) {
					goalDependencies.Add(goalDependency.GoalID);
				}
			}
		}
		return goalDependencies;
	}
	
	public List<string> GetStrictGoalsDependencies(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).StrictGoalsDependenciesIDs;
	}
	
	/// <summary>
	/// Returns false at the first goal that is neither achieved nor cancelled; an empty list
	/// passes.
	/// </summary>
	public bool PlayerFullfillsStrictGoalsDependencies(Player player, string pgmCtgID, string pgmID, int msnCnfgID) {
		// Check for strict dependencies, this is the first thing that needs to be checked to decide weather or not the player can compete for the launch slots
		bool strictDependencies = true;
		List<string> strictGoalsDependenciesIDs = GetStrictGoalsDependencies(pgmCtgID,pgmID,msnCnfgID);
		foreach (string goalID in strictGoalsDependenciesIDs) {
			if (!player.HasAchievedOrCancelledGoal(goalID)) {
				return false;
			}
		}
		return strictDependencies;
	}
	
	public List<string> GetUnfullfilledStrictGoalsDependencies(Player player, string pgmCtgID, string pgmID, int msnCnfgID) {
		List<string> strictGoalsDependenciesIDs = GetStrictGoalsDependencies(pgmCtgID,pgmID,msnCnfgID);
		List<string> unFullfilledDependencies = new List<string>();
		foreach (string goalID in strictGoalsDependenciesIDs) {
			if (!player.HasAchievedOrCancelledGoal(goalID)) {
				unFullfilledDependencies.Add(goalID);
			}
		}
		return unFullfilledDependencies;
	}
	
	public List<string> GetPermanentMsnCmpsDependencies(string pgmCtgID, string pgmID, int msnCnfgID) {
		return GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID).PermanentMsnCmpsDependenciesIDs;
	}
	
	/// <summary>
	/// The same check for permanent mission components the player must own; an empty list passes.
	/// </summary>
	public bool PlayerFullfillsPermanentMsnCmpsDependencies(Player player, string pgmCtgID, string pgmID, int msnCnfgID) {
		// Check for strict dependencies, this is the first thing that needs to be checked to decide weather or not the player can compete for the launch slots
		bool strictDependencies = true;
		List<string> permanentMsnCmpsDependenciesIDs = GetPermanentMsnCmpsDependencies(pgmCtgID,pgmID,msnCnfgID);
		foreach (string msnCmpID in permanentMsnCmpsDependenciesIDs) {
			if (!player.HasPermanentMissionComponent(msnCmpID)) {
				return false;
			}
		}
		return strictDependencies;
	}
	
	public List<string> GetUnfullfilledPermanentMsnCmpsDependencies(Player player, string pgmCtgID, string pgmID, int msnCnfgID) {
		List<string> permanentMsnCmpsDependenciesIDs = GetPermanentMsnCmpsDependencies(pgmCtgID,pgmID,msnCnfgID);
		List<string> unFullfilledDependencies = new List<string>();
		foreach (string msnCmpID in permanentMsnCmpsDependenciesIDs) {
			if (!player.HasPermanentMissionComponent(msnCmpID)) {
				unFullfilledDependencies.Add(msnCmpID);
			}
		}
		return unFullfilledDependencies;
	}
	
	/// <summary>
	/// RoboticAndCrewed includes every mission, and any other group keeps only missions of that
	/// group. A NaN cost for one mission makes the total NaN.
	/// </summary>
	public float GetSumOfMissionsLaunchCost(List<ScheduledMissionToLaunch> scheduledMissions, ProgramCategoryGroupIDT programCategoryGroupID, Player player) {
		float totalCost = 0;
		foreach (ScheduledMissionToLaunch sms in scheduledMissions) {
			if (programCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed || sms.ProgramCategoryGroupID == programCategoryGroupID) {
				totalCost += GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(sms.PgmCtgID,sms.PgmID,sms.MsnCnfgID,sms.AssignedRocketsIDs,player);
			}
		}
		return totalCost;
	}
	
	// This is the function that computes the probability of success for a mission configuration
	public float ComputeMissionProbabilityOfSuccess(Player player, string pgmCtgID, string pgmID, int msnCnfgID, List<string> assignedRocketsIDs) {
		// Averages per-component reliability after goal penalties over payloads plus assigned
		// rockets, flooring each component at 0 before summing. For example, reliability 30 with a
		// −50 penalty counts as 0.
		float result = 0;
		MissionConfiguration missionConfiguration = GetMissionConfiguration(pgmCtgID,pgmID,msnCnfgID);
		List<string> allMissionComponentsAndAssignedRockets = new List<string>(missionConfiguration.AllMissionComponentsPayloadsIDs);
		allMissionComponentsAndAssignedRockets.AddRange(assignedRocketsIDs);
		foreach (string id in allMissionComponentsAndAssignedRockets) {
			float missionComponentReliability = Mathf.Max(0, player.GetMissionComponentCurrReliability(id) + GetPlayersMissionComponentsPenalizationForUnachievedGoals(player, pgmCtgID, pgmID, msnCnfgID, id));
			result += missionComponentReliability;
		}
		return result / allMissionComponentsAndAssignedRockets.Count;
	}
	
	// private funcitons
	private MissionConfiguration GetMissionConfiguration(string pgmCtgID, string pgmID, int msnCnfgID) {
		MissionConfiguration msnCnfg = null;
		if (_missionsConfigurations.TryGetValue(new MissionConfigurationID(pgmCtgID,pgmID,msnCnfgID),out msnCnfg)) {
			return msnCnfg;
		} else {
			// Logs an error and returns null for a key that is not in the dictionary.
			Debug.LogError("Cannot find mission configuration PgmCtgID: " + pgmCtgID + " - PgmID: " + pgmID + " - MsnCnfgID: " + msnCnfgID);
			return null;
		}
	}
}
