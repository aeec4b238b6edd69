/*
 * Loads goal definitions and, for each goal, the mission configurations that achieve it from XML
 * data scripts, then records how often each goal has been achieved and saves or loads that record.
 * Initialize fills the goal table first, because the achievement lists are keyed from it, and then
 * sets localized names through UpdateLanguageChange. Queries read the goal table, the per-goal
 * mission configuration lists or the achievement lists. The achievement lists are the only state
 * written to and read from save data. Prestige for an achievement depends on how many entries the
 * goal's list already holds.
 */
using System.Collections.Generic;

public class GoalsManager : CoreManager
{
    private Dictionary<string, Goal> _goals = new Dictionary<string, Goal>(); // <GoalID, Goal>
    private Dictionary<string, List<MissionConfigurationID>> _msnCnfgsIDsPerGoal = new Dictionary<string, List<MissionConfigurationID>>(); // <GoalID, List MissionConfigurationID>
    /// <summary>
    /// Keys match those of _goals after Initialize. After LoadData the keys also include any goal
    /// ID found in the save, even one not present in _goals.
    /// </summary>
    private Dictionary<string, List<GoalAchievementInfo>> _goalsAchievementInfoLists = new Dictionary<string, List<GoalAchievementInfo>>(); // Saved. <GoalID, List GoalAchievementInfo>

    public GoalsManager()
    {
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so any change a caller makes shows up in what
    /// SaveData writes.
    /// </summary>
    public Dictionary<string, List<GoalAchievementInfo>> GoalsAchievementInfoLists
    {
        get { return _goalsAchievementInfoLists; }
    }

    // ___________________ INITIALIZATION METHODS 

    public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
    {
        // The order matters. InitializeGoalsAchievementInfo creates one list per entry in _goals,
        // and UpdateLanguageChange names only the goals already loaded. Calling Initialize a
        // second time without Reset throws, because Dictionary.Add rejects the existing keys.
        InitializeGoals();
        InitializeMissionsConfigurationsPerGoal();
        InitializeGoalsAchievementInfo();

        UpdateLanguageChange(_textScriptsManagerScriptRef);
    }

    public override void Reset()
    {
        _goals.Clear();
        _msnCnfgsIDsPerGoal.Clear();
        _goalsAchievementInfoLists.Clear();
    }

    // ___________________ END: INITIALIZATION METHODS 

    public override void UpdateLanguageChange(object sender)
    {
        UnityEngine.Debug.Log("Calling GoalsManager::UpdateLanguageChange.");

        // Any other sender is ignored, so goal names keep their previous values, which are null
        // before the first call.
        if (sender is TextScriptsManager)
        {
            TextScriptsManager textScriptsManager = (TextScriptsManager)sender;

            // Update goals' names and descriptions.
            TextScriptLoaderNumKey goalsStrings = new TextScriptLoaderNumKey(textScriptsManager.GetScript("General Container", "GoalsStrings", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder), "GoalsStrings");

            foreach (KeyValuePair<string, Goal> pair in _goals)
            {
                // The string keys are the ones built while loading, such as "X-Name" and
                // "X-Description" for goal ID "X".
                pair.Value.Name = goalsStrings.GetString(pair.Value.NameStringID);
                pair.Value.Description = goalsStrings.GetString(pair.Value.DescriptionStringID);
            }

            PrintAllGoals();
        }
    }

    // INITIALIZATION METHODS

    private void InitializeGoals()
    {
        string strGoalsXMLFile = _dataScriptsManagerScriptRef.GetScript("General Container", "Goals", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(strGoalsXMLFile);

        // Get XML elements.
        System.Xml.XmlNodeList goalNodeList = doc.GetElementsByTagName("Goal");

        foreach (System.Xml.XmlNode goalNode in goalNodeList)
        {
            Goal goal = new Goal();

            // A missing attribute makes the indexer return null, and reading InnerText then
            // throws. A repeated ID makes the Add at the end of the loop throw. Either case stops
            // loading partway through.
            goal.ID = goalNode.Attributes["ID"].InnerText;
            goal.NameStringID = goal.ID + "-Name";
            goal.DescriptionStringID = goal.ID + "-Description";
            goal.ProgramCategoryGroupID = (ProgramCategoryGroupIDT)int.Parse(goalNode.Attributes["ProgramCategoryGroupID"].InnerText);
            goal.RelatedCategoryID = int.Parse(goalNode.Attributes["RelatedCategoryID"].InnerText);
            goal.IsGeneric = bool.Parse(goalNode.Attributes["Generic"].InnerText);

            if (goalNode.HasChildNodes)
            {
                System.Xml.XmlNodeList goalNodeChilds = goalNode.ChildNodes;

                foreach (System.Xml.XmlNode childNode in goalNodeChilds)
                {
                    if (childNode.Name == "GoalsCancelled")
                    {
                        // NumGoals says how many numbered attributes follow. For NumGoals=2 the
                        // loop reads ID1 and ID2. The cancelled IDs are not checked against the
                        // loaded goals.
                        int numGoals = int.Parse(childNode.Attributes["NumGoals"].InnerText);

                        for (int i = 0; i < numGoals; ++i)
                        {
                            string goalCancelledID = childNode.Attributes["ID" + (i + 1)].InnerText;
                            goal.AddGoalCancelledID(goalCancelledID);
                        }
                    }
                }
            }

            int gpg;

            // Only the prestige for the first and second achievement is read here.
            // GetPrestigeGrantedNextTimeGoalGetsAchieved asks for count + 1.
            gpg = int.Parse(goalNode.Attributes["PrestigeGrantedFirstTime"].InnerText);
            goal.SetPrestigeGranted(1, gpg);

            gpg = int.Parse(goalNode.Attributes["PrestigeGrantedSecondTime"].InnerText);
            goal.SetPrestigeGranted(2, gpg);

            _goals.Add(goal.ID, goal);
        }
    }

    private void InitializeMissionsConfigurationsPerGoal()
    {
        string strMsnCnfgsPerGoalXMLFile = _dataScriptsManagerScriptRef.GetScript("General Container", "MsnCnfgsPerGoal", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(strMsnCnfgsPerGoalXMLFile);

        // Get XML elements.
        System.Xml.XmlNodeList goalNodeList = doc.GetElementsByTagName("Goal");

        foreach (System.Xml.XmlNode goalNode in goalNodeList)
        {
            // These goal IDs are not checked against _goals, so this dictionary can have keys the
            // goal table lacks.
            string GoalID = goalNode.Attributes["ID"].InnerText;
            int NumMsnCnfgs = int.Parse(goalNode.Attributes["NumMsnCnfgs"].InnerText);

            // The list is added before the count check. A goal whose count does not match still
            // gets an entry, and it stays empty, so GetMsnCnfgsIDsThatAchieveGoal returns an empty
            // list for it rather than null.
            _msnCnfgsIDsPerGoal.Add(GoalID, new List<MissionConfigurationID>());

            System.Xml.XmlNodeList goalMsnCnfgsNodeList = goalNode.ChildNodes;

            List<MissionConfigurationID> msnCngsIDs;
            _msnCnfgsIDsPerGoal.TryGetValue(GoalID, out msnCngsIDs);

            // The check counts every child node, including ones not named MsnCnfg. For example,
            // NumMsnCnfgs=3 with three MsnCnfg children adds three IDs, but two MsnCnfg children
            // plus one other element add two.
            if (goalMsnCnfgsNodeList.Count == NumMsnCnfgs)
            {
                foreach (System.Xml.XmlNode msnCnfgNode in goalMsnCnfgsNodeList)
                {
                    if (msnCnfgNode.Name == "MsnCnfg")
                    {
                        string CategoryID = msnCnfgNode.Attributes["PgmCtgID"].InnerText;
                        string ProgramID = msnCnfgNode.Attributes["PgmID"].InnerText;
                        int MsnCnfgID = int.Parse(msnCnfgNode.Attributes["MsnCnfgID"].InnerText);

                        msnCngsIDs.Add(new MissionConfigurationID(CategoryID, ProgramID, MsnCnfgID));
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Number of mission configuration for goal " + GoalID + " are inconsistent!");
            }
        }
    }

    private void InitializeGoalsAchievementInfo()
    {
        // This is mainly created for serialization reasons.
        foreach (KeyValuePair<string, Goal> pair in _goals)
        {
            // Every loaded goal gets an empty list. Without it, AddGoalAccomplishedByPlayer would
            // skip the goal and return 0, and SaveData would write no element for it.
            _goalsAchievementInfoLists.Add(pair.Key, new List<GoalAchievementInfo>());
        }
    }

    // END: INITIALIZATION METHODS

    public void PrintAllGoals()
    {
    }

    private Goal GetGoal(string goalID)
    {
        // For an unknown ID, an error is logged and null is returned. The getters below then
        // dereference that null.
        Goal goal = null;

        if (!_goals.TryGetValue(goalID, out goal))
        {
            UnityEngine.Debug.LogError("Cannot find goal " + goalID);
        }

        return goal;
    }

    public List<string> GetAllGoalsIDs()
    {
        List<string> goalsIDs = new List<string>();

        foreach (KeyValuePair<string, Goal> pair in _goals)
        {
            goalsIDs.Add(pair.Key);
        }

        return goalsIDs;
    }

    public List<string> GetAllGenericGoalsIDs()
    {
        List<string> goalsIDs = new List<string>();

        foreach (KeyValuePair<string, Goal> pair in _goals)
        {
            if (pair.Value.IsGeneric)
            {
                goalsIDs.Add(pair.Key);
            }
        }

        return goalsIDs;
    }

    /// <summary>
    /// Same lookup as GetGoal but without logging, so callers can test an ID before calling the
    /// getters.
    /// </summary>
    public bool IsGoalIDValid(string goalID)
    {
        Goal goal = null;
        return _goals.TryGetValue(goalID, out goal);
    }

    /// <summary>
    /// Compares against the localized Name, so the result depends on the current language. The
    /// match is a linear scan that returns the first match in dictionary order. If nothing matches,
    /// it logs an error and returns string.Empty.
    /// </summary>
    public string GetGoalID(string goalName)
    {
        foreach (KeyValuePair<string, Goal> pair in _goals)
        {
            if (pair.Value.Name.Equals(goalName))
            {
                return pair.Key;
            }
        }

        UnityEngine.Debug.LogError("Goal " + goalName + " not found!");

        return string.Empty;
    }

    /// <summary>
    /// Precondition for this getter and the four after it: goalID must be a loaded goal (see
    /// GetGoal).
    /// </summary>
    public string GetGoalName(string goalID)
    {
        return GetGoal(goalID).Name;
    }

    public string GetGoalDescription(string goalID)
    {
        return GetGoal(goalID).Description;
    }

    public int GetGoalRelatedCategoryID(string goalID)
    {
        return GetGoal(goalID).RelatedCategoryID;
    }

    public bool IsGoalGeneric(string goalID)
    {
        return GetGoal(goalID).IsGeneric;
    }

    public List<string> GetAllGoalsCancelledByGoal(string goalID)
    {
        return GetGoal(goalID).GoalsCancelledIDs;
    }

    // Helper method for retrieving goals.
    public List<string> GetListOfGoalsAndCancelledGoals(List<string> goalsIDs, GoalsRetrieveModeT goalsRetrieveMode, Player player)
    {
        List<string> goalsIDsList = new List<string>();

        // For a mode not listed here, an empty list is returned.
        if (goalsRetrieveMode == GoalsRetrieveModeT.DoNotGetCancelledGoals)
        {
            goalsIDsList.AddRange(goalsIDs);
        }
        else if (goalsRetrieveMode == GoalsRetrieveModeT.GetGoalsAndAllCancelledGoals)
        {
            goalsIDsList.AddRange(GetListOfGoalsAndTheirCancelledGoals(goalsIDs));
        }
        else if (goalsRetrieveMode == GoalsRetrieveModeT.GetGoalsAndAllUnachievedCancelledGoals)
        {
            goalsIDsList.AddRange(GetListOfGoalsAndTheirCancelledGoalsThatHaveNotBeenAccomplishedByPlayer(goalsIDs, player));
        }

        return goalsIDsList;
    }

    /// <summary>
    /// player.HasAchievedOrCancelledGoal is the filter, so goals the player has cancelled are
    /// dropped along with achieved ones.
    /// </summary>
    public List<string> GetGoalsCancelledByGoalThatHaveNotBeenAccomplishedByPlayer(string goalID, Player player)
    {
        List<string> goalsIDs = new List<string>();
        List<string> allGoalsIDs = GetAllGoalsCancelledByGoal(goalID);

        foreach (string gID in allGoalsIDs)
        {
            if (!player.HasAchievedOrCancelledGoal(gID))
            {
                goalsIDs.Add(gID);
            }
        }

        return goalsIDs;
    }

    /// <summary>
    /// Keeps the input order and adds each goal's cancelled goals right after it, without repeats.
    /// Only one level is followed. Example: input [A, B], where A cancels [B, C] and B cancels [C],
    /// gives [A, B, C]. C's own cancelled goals are not added. Each Contains call scans the list,
    /// so the cost grows with the square of the result size.
    /// </summary>
    public List<string> GetListOfGoalsAndTheirCancelledGoals(List<string> goalsIDs)
    {
        List<string> allGoalsIDs = new List<string>();

        foreach (string gID in goalsIDs)
        {
            if (!allGoalsIDs.Contains(gID))
            {
                allGoalsIDs.Add(gID);
            }

            List<string> goalsIDsCancelled = GetAllGoalsCancelledByGoal(gID);

            foreach (string gcID in goalsIDsCancelled)
            {
                // Make sure we don't have repetitive goals in the list.
                if (!allGoalsIDs.Contains(gcID))
                {
                    allGoalsIDs.Add(gcID);
                }
            }
        }

        return allGoalsIDs;
    }

    public List<string> GetListOfGoalsAndTheirCancelledGoalsThatHaveNotBeenAccomplishedByPlayer(List<string> goalsIDs, Player player)
    {
        List<string> allValidGoalsIDs = new List<string>();

        foreach (string gID in goalsIDs)
        {
            if (!allValidGoalsIDs.Contains(gID) && !player.HasAchievedOrCancelledGoal(gID))
            {
                allValidGoalsIDs.Add(gID);
            }

            // The cancelled goals are gathered even when gID itself was filtered out as achieved
            // or cancelled. For example, if A is achieved and it cancels an unachieved C, the
            // result is [C].
            List<string> goalsIDsCancelled = GetAllGoalsCancelledByGoal(gID);

            foreach (string gcID in goalsIDsCancelled)
            {
                // Make sure we don't have repetitive goals in the list.
                if (!allValidGoalsIDs.Contains(gcID) && !player.HasAchievedOrCancelledGoal(gcID))
                {
                    allValidGoalsIDs.Add(gcID);
                }
            }
        }

        return allValidGoalsIDs;
    }

    public int GetGoalPrestigeGranted(string goalID, int numberOfTimesGoalWillBeAchievedOneBased)
    {
        return GetGoal(goalID).GetPrestigeGranted(numberOfTimesGoalWillBeAchievedOneBased);
    }

    public List<MissionConfigurationID> GetMsnCnfgsIDsThatAchieveGoal(string goalID, ProgramsManager programsManager)
    {
        // Returns a new list on each call, holding only the configurations whose program
        // ProgramsManager reports as existing. An unknown goal ID logs an error and returns null.
        List<MissionConfigurationID> msnCnfgsIDs = null;

        if (_msnCnfgsIDsPerGoal.TryGetValue(goalID, out msnCnfgsIDs))
        {
            List<MissionConfigurationID> msnCnfgsIDsChecked = new List<MissionConfigurationID>();

            foreach (MissionConfigurationID mcID in msnCnfgsIDs)
            {
                if (programsManager.DoesProgramExist(mcID.PgmCtgID, mcID.PgmID))
                {
                    msnCnfgsIDsChecked.Add(mcID);
                }
            }

            return msnCnfgsIDsChecked;
        }
        else
        {
            UnityEngine.Debug.LogError("Cannot find MsnCnfgIDs per goal for goal " + goalID);
        }

        return null;
    }

    public int GetNumberOfTimesGoalHasBeenAchieved(string goalID)
    {
        int numIsGoalAchieved = 0;
        List<GoalAchievementInfo> gaiList = new List<GoalAchievementInfo>();

        // An unknown goal ID leaves the count at 0, so prestige lookups treat it as a first
        // achievement.
        if (_goalsAchievementInfoLists.TryGetValue(goalID, out gaiList))
        {
            numIsGoalAchieved = gaiList.Count;
        }

        return numIsGoalAchieved;
    }

    public int GetPrestigeGrantedNextTimeGoalGetsAchieved(string goalID)
    {
        // A count of 0 asks for index 1, the first-time prestige. A count of 1 asks for index 2,
        // the second-time prestige.
        return GetGoalPrestigeGranted(goalID, GetNumberOfTimesGoalHasBeenAchieved(goalID) + 1);
    }

    public int AddGoalAccomplishedByPlayer(string goalID, int yearAchieved, int seasonAchieved, SpaceAgencyT spaceAgency)
    {
        int prestigeGranted = 0;
        List<GoalAchievementInfo> gaiLst = new List<GoalAchievementInfo>();

        if (_goalsAchievementInfoLists.TryGetValue(goalID, out gaiLst))
        {
            // Prestige is computed before the new entry is added, so the count reflects earlier
            // achievements only. Swapping these two steps would skip a tier. For an ID with no
            // list, nothing is recorded and 0 is returned.
            prestigeGranted = GetPrestigeGrantedNextTimeGoalGetsAchieved(goalID);

            GoalAchievementInfo gai = new GoalAchievementInfo(goalID, yearAchieved, seasonAchieved, spaceAgency);
            gaiLst.Add(gai);
        }

        return prestigeGranted;
    }

    public System.Xml.XmlElement SaveData(System.Xml.XmlDocument doc)
    {
        System.Xml.XmlElement xmlGoalsManager = doc.CreateElement("GoalsManager");

        // Save Goals achievement info
        System.Xml.XmlElement xmlGoalsAchievementInfoLists = doc.CreateElement("GoalsAchievementInfoLists");

        foreach (KeyValuePair<string, List<GoalAchievementInfo>> pair in _goalsAchievementInfoLists)
        {
            // An element is written for every key, even when its list is empty, so LoadData
            // recreates the key on reload.
            System.Xml.XmlElement xmlGoalAchievementInfoList = doc.CreateElement("GoalAchievementInfoList");
            xmlGoalAchievementInfoList.SetAttribute("GoalID", pair.Key);

            if (pair.Value.Count > 0)
            {
                foreach (GoalAchievementInfo gai in pair.Value)
                {
                    // LoadData reads back only children named GoalAchievementInfo, so the element
                    // gai.SaveData returns must use that name for the entry to round-trip.
                    xmlGoalAchievementInfoList.AppendChild(gai.SaveData(doc));
                }
            }

            xmlGoalsAchievementInfoLists.AppendChild(xmlGoalAchievementInfoList);
        }
        xmlGoalsManager.AppendChild(xmlGoalsAchievementInfoLists);
        // End: Save Goals achievement info

        return xmlGoalsManager;
    }

    public void LoadData(System.Xml.XmlNode xmlNodeGoalsManager)
    {
        // Load Goals achievement info
        _goalsAchievementInfoLists.Clear();

        // Clearing and rebuilding gives each goal present in the save its list. A goal added to
        // the data files after the save was made gets an empty list after the loop below.
        System.Xml.XmlNodeList goalAchievementInfoListNodeList = xmlNodeGoalsManager.SelectNodes("GoalsAchievementInfoLists/GoalAchievementInfoList");

        foreach (System.Xml.XmlNode goalAchievementInfoListNode in goalAchievementInfoListNodeList)
        {
            System.Xml.XmlNodeList goalAchievementInfoNodeList = goalAchievementInfoListNode.SelectNodes("GoalAchievementInfo");
            string goalID = goalAchievementInfoListNode.Attributes["GoalID"].InnerText;

            List<GoalAchievementInfo> gaiList = new List<GoalAchievementInfo>();
            _goalsAchievementInfoLists.Add(goalID, gaiList);

            foreach (System.Xml.XmlNode goalAchievementInfoNode in goalAchievementInfoNodeList)
            {
                GoalAchievementInfo gai = new GoalAchievementInfo();
                // The default constructor builds an empty entry, and its fields come entirely from
                // the saved node.
                gai.LoadData(goalAchievementInfoNode);
                gaiList.Add(gai);
            }
        }

        foreach (KeyValuePair<string, Goal> pair in _goals)
        {
            if (!_goalsAchievementInfoLists.ContainsKey(pair.Key))
            {
                _goalsAchievementInfoLists.Add(pair.Key, new List<GoalAchievementInfo>());
            }
        }
        // End: Load Goals achievement info        
    }
}
