using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Linq;
using System.Globalization;

public class MissionsSimulationsManager : CoreManager // Always from CoreManager
{
    // Mission members
    Mission _mission = null;
    MissionFailures _missionFailuresForMsnCnfgSeason = null;

    // Mission loading parameters
    string _pgmCtgID;
    string _pgmID;
    int _msnCnfgID;
    int _season;
    int _nextMissionStepIndex;

    // Flight controllers and astronauts dictionaries
    // Must be preserved throughout one reset (i.e., play-through)
    Dictionary<string, HashSet<int>> _flightControllersSlotsIDsInUse = new Dictionary<string, HashSet<int>>();
    Dictionary<string, HashSet<int>> _astronautsSlotsIDsInUse = new Dictionary<string, HashSet<int>>();

    public MissionsSimulationsManager()
    {
    }

    public int GetNumFlightControllers(
        string pgmCtgID, string pgmID, int msnCnfgID, int season)
    {
        // Build dictionary key
        string curMissionKey = pgmCtgID + "-" + pgmID + "-" +
            msnCnfgID + "-" + season;

        HashSet<int> flightControllersSlotsIDsInUse = new HashSet<int>();
        // TryGetValue overwrites the local with null when the key is absent, so the HashSet
        // allocated above is never used. The null check below turns an unknown mission into 0.
        _flightControllersSlotsIDsInUse.TryGetValue(curMissionKey, out flightControllersSlotsIDsInUse);
        return (flightControllersSlotsIDsInUse == null? 0: flightControllersSlotsIDsInUse.Count);
    }

    public int GetNumAstronauts(
        string pgmCtgID, string pgmID, int msnCnfgID, int season)
    {
        // Build dictionary key
        string curMissionKey = pgmCtgID + "-" + pgmID + "-" +
            msnCnfgID + "-" + season;

        HashSet<int> astronautsSlotsIDsInUse = new HashSet<int>();
        // Same pattern as for flight controllers: an absent key yields null, which is reported as
        // 0 astronauts.
        _astronautsSlotsIDsInUse.TryGetValue(curMissionKey, out astronautsSlotsIDsInUse);
        return (astronautsSlotsIDsInUse == null? 0: astronautsSlotsIDsInUse.Count);
    }

    public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
    {
        Debug.Log("Missions Simulations Manager initialized.");
    }
    public override void Reset()     // Abstract function
    {
    }

    public void LoadMissionConfiguration(
        string pgmCtgID, string pgmID, int msnCnfgID,
        int season, MissionsConfigurationsManager missionsConfigurationsManager,
        MissionAssignmentsManager missionAssignmentsManager,
        List<string> rocketsForMsnCnfg,
        GoalsManager goalsManager, Player player)
    {
        // Local copy of the used flight controllers and astronauts IDs.
        // These IDs are actually recorded in a couple of dictionaries, in case
        // it is requested to load a new configuration
        HashSet<int> flightControllersSlotsIDsInUse = new HashSet<int>();
        HashSet<int> astronautsSlotsIDsInUse = new HashSet<int>();

        // Call second function
        LoadMissionConfiguration(pgmCtgID, pgmID, msnCnfgID, season, missionsConfigurationsManager, 
            missionAssignmentsManager, rocketsForMsnCnfg,
            goalsManager, player, flightControllersSlotsIDsInUse,
            astronautsSlotsIDsInUse);
    }

    /// <summary>
    /// 1) Mission configuration
    /// 2) Flight controllers slots IDs in use at start of mission: 1..N
    /// 3) astronauts slots IDs in use at start of mission: 0,1,2, depending on hidden random variables
    /// Note that a given configuration of a mission always has the same
    /// flight controllers and astronaut. These are stored in GameWorld::_missionsSimulationsManager.
    /// </summary>
    /// <param name="pgmCtgID"></param>
    /// <param name="pgmID"></param>
    /// <param name="msnCnfgID"></param>
    /// <param name="season"></param>
    /// <param name="missionsConfigurationsManager"></param>
    /// <param name="missionAssignmentsManager"></param>
    /// <param name="rocketsForMsnCnfg"></param>
    /// <param name="goalsManager"></param>
    /// <param name="player"></param>
    /// <param name="flightControllersSlotsIDsInUse"></param>
    /// <param name="astronautsSlotsIDsInUse"></param>
    public void LoadMissionConfiguration(
        string pgmCtgID, string pgmID, int msnCnfgID,
        int season, MissionsConfigurationsManager missionsConfigurationsManager,
        MissionAssignmentsManager missionAssignmentsManager,
        List<string> rocketsForMsnCnfg,
        GoalsManager goalsManager, Player player,
        HashSet<int> flightControllersSlotsIDsInUse,
        HashSet<int> astronautsSlotsIDsInUse)
    {
        // Local copy of mission loading parameters
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _season = season;
        _nextMissionStepIndex = 0;

        // Call sub-functions:
        // 0) Points may be granted to the player based on the current configuration
        // of the mission. They may depend on the run count, and also on whether
        // goals of the goals manager are in their achieved state. But at this stage
        // we only know about run count!
        int[] pointsForMission = new int[3];
        // One value per MissionRunCountT, taken from 0 to 2 by cast. The enum needs at least these
        // three values in this order.
        for (int i = 0; i < 3; i++)
        {
            pointsForMission[i] = missionsConfigurationsManager.GetPrestigeGrantedExcludingGoals(
            pgmCtgID, pgmID, msnCnfgID, (MissionRunCountT) i);
        }
        int pointsDeduced = missionsConfigurationsManager.GetPrestigeDeducted(
            pgmCtgID, pgmID, msnCnfgID);

        // 1) Mission configuration
        _mission = new Mission();
        // The slot sets are filled in place by the step loading, which is why they are passed into
        // this call rather than returned.
        LoadMissionSimulationDataScript(_mission, missionsConfigurationsManager, missionAssignmentsManager,
            rocketsForMsnCnfg, pointsForMission, pointsDeduced,
            flightControllersSlotsIDsInUse, astronautsSlotsIDsInUse); // By ref

        // 5) Mission-specific failures for mission steps
        _missionFailuresForMsnCnfgSeason = new MissionFailures();

        // Localize
        UpdateLanguageChange(_textScriptsManagerScriptRef);
    }

    // Use this function if you need to retrieve the list of flight controllers and/or astronauts
    // associated with this mission in game world, and the maps have not been filled yet.
    public void RetrieveSlotsIDsInUse(
        string pgmCtgID, string pgmID, int msnCnfgID, int season, GameWorld gameWorld, Player player,
        out HashSet<int> flightControllersSlotsIDsInUse,
        out HashSet<int> astronautsSlotsIDsInUse)
    {
        // Passes null for the rockets list, so MissionComponentUsed.Load and MissionStep.Load must
        // accept null when called through this path.
        RetrieveSlotsIDsInUse(pgmCtgID, pgmID, msnCnfgID, season, gameWorld.MissionsConfigurationsManagerRef,
            null, gameWorld.GoalsManagerRef, gameWorld.MissionAssignmentsManagerRef,
            player, out flightControllersSlotsIDsInUse, out astronautsSlotsIDsInUse);
    }
    public void RetrieveSlotsIDsInUse(
        string pgmCtgID, string pgmID, int msnCnfgID, int season,
        MissionsConfigurationsManager missionsConfigurationsManager,
        List<string> rocketsForMsnCnfg,
        GoalsManager goalsManager, MissionAssignmentsManager missionAssignmentsManager,
        Player player,
        out HashSet<int> flightControllersSlotsIDsInUse,
        out HashSet<int> astronautsSlotsIDsInUse)
    {
        // Build dictionary key
        string curMissionKey = pgmCtgID + "-" + pgmID + "-" +
            msnCnfgID + "-" + season;
        // Only the flight controllers map is tested. Both maps are filled together in
        // LoadMissionSimulationDataScript, so a key present in one is present in the other.
        if (!_flightControllersSlotsIDsInUse.ContainsKey(curMissionKey))
        {
            flightControllersSlotsIDsInUse = new HashSet<int>();
            astronautsSlotsIDsInUse = new HashSet<int>();
            // Force a call to LoadMission in order to fill in the flight controllers and astronauts
            // slots IDs in use, but it is wasteful of time
            LoadMissionConfiguration(pgmCtgID, pgmID, msnCnfgID, season, 
                missionsConfigurationsManager, missionAssignmentsManager,
                rocketsForMsnCnfg, goalsManager, player,
                flightControllersSlotsIDsInUse, astronautsSlotsIDsInUse);
        }
        else
        {
            _flightControllersSlotsIDsInUse.TryGetValue(curMissionKey,
            out flightControllersSlotsIDsInUse);
            _astronautsSlotsIDsInUse.TryGetValue(curMissionKey,
            out astronautsSlotsIDsInUse);
        }
    }

    public void LoadMissionSimulationDataScript(
        Mission mission, MissionsConfigurationsManager missionsConfigurationsManager,
        MissionAssignmentsManager missionAssignmentsManager,
        List<string> rocketsForMsnCnfg,
        int[] totalPointsEarnedMission, int totalPointsDeductedMission,
        HashSet<int> flightControllersSlotsIDsInUse, HashSet<int> astronautsSlotsIDsInUse)
    {
        // Local copies of mission simulation data stuff
        string scriptContainerName;
        XmlDocument missionSimulationXmlDocument =
            GetMissionSimulationXmlDocument(_pgmCtgID, _pgmID, _msnCnfgID, _season,
            out scriptContainerName);

        // Local variables
        XmlNode missionNode;
        XmlNodeList missionNodes;

        // Components used
        MissionComponentIDTranslator missionComponentIDTranslator = new MissionComponentIDTranslator();
        // The node selected here is not used afterwards. Components are read from the
        // Mission/MissionComponent elements.
        missionNode = missionSimulationXmlDocument.SelectSingleNode("Mission/MissionComponentsUsed");
        missionNodes = missionSimulationXmlDocument.SelectNodes("Mission/MissionComponent");
        foreach (XmlNode xmlNode in missionNodes)
        {
            MissionComponentUsed missionComponentUsed = new MissionComponentUsed();
            missionComponentUsed.Load(xmlNode, missionComponentIDTranslator, rocketsForMsnCnfg);
            mission.MissionComponentsUsed.Add(missionComponentUsed);
        }

        // On failure
        missionNode = missionSimulationXmlDocument.SelectSingleNode("Mission/OnCancellation");
        // Throws if OnCancellation or either attribute is missing. Parsing uses the invariant
        // culture, so the float value does not depend on the machine's decimal separator.
        mission.PrestigeDeductedOnCancellation = int.Parse(missionNode.Attributes["PrestigeDeductedOnFailure"].InnerText);
        mission.FundsRestoredOnCancellation = float.Parse(missionNode.Attributes["FundsRestored"].InnerText, CultureInfo.InvariantCulture);

        // Steps: Don't initialize steps outcomes here, gets initialized
        // everytime we try a mission after a failed attempt
        missionNodes = missionSimulationXmlDocument.SelectNodes("Mission/MissionSteps/Step");
        foreach (XmlNode xmlNode in missionNodes)
        {
            MissionStep missionStep = new MissionStep();
            missionStep.Load(xmlNode, mission, totalPointsEarnedMission, 
                totalPointsDeductedMission, rocketsForMsnCnfg,
                flightControllersSlotsIDsInUse, astronautsSlotsIDsInUse);
            mission.Steps.Add(missionStep);
        }

        // Add the flight directors of the mission configuration to the
        // flight controllers in use. But first get the flight directors slots IDs,
        // which call be different from the ones given in the mission! (in case of so-called virtual slots)
        string missionControlLayoutInstanceID = missionsConfigurationsManager.GetMissionConfigurationMissionControlLayoutID(
            _pgmCtgID, _pgmID, _msnCnfgID);
        // For fully-randomized mission control layouts, if first season, all slots are filled
        if (_season == 1)
        {
            int numSlots = missionAssignmentsManager.GetNumSlots(missionControlLayoutInstanceID);
            for (int virtualSlotID = 0; virtualSlotID < numSlots; virtualSlotID++)
            {
                if (!flightControllersSlotsIDsInUse.Contains(virtualSlotID))
                {
                    flightControllersSlotsIDsInUse.Add(virtualSlotID);
                }
            }
        }
        // For layouts with at least one non-virtual slot
        HashSet<int> flightDirectorsSlotsIndices = missionAssignmentsManager.GetFlightDirectorsSlotsIndices(
            missionControlLayoutInstanceID);
        // Flight directors are always added, in every season, on top of whatever the steps and the
        // season-1 fill produced.
        flightControllersSlotsIDsInUse.UnionWith(flightDirectorsSlotsIndices);

        // Add to maps
        string curMissionKey = _pgmCtgID + "-" + _pgmID + "-" +
            _msnCnfgID + "-" + _season;
        // Only the first load of a given key is recorded. Later loads of the same category,
        // program, configuration and season keep the original slot sets, so the slots stay stable
        // for the whole play-through. The maps store copies, so later changes by the caller to the
        // passed sets do not reach them.
        if (!_flightControllersSlotsIDsInUse.ContainsKey(curMissionKey))
        {
            _flightControllersSlotsIDsInUse.Add(curMissionKey,
            new HashSet<int>(flightControllersSlotsIDsInUse));
            _astronautsSlotsIDsInUse.Add(curMissionKey,
            new HashSet<int>(astronautsSlotsIDsInUse));
        }
    }

    public void LoadMissionFailures(MissionFailures missionFailuresForMsnCnfgSeason, 
        string pgmCtgID, string pgmID, int msnCnfgID, int season)
    {
        // 1) Load everything
        for (int depthLevel = 1; depthLevel <= 5; depthLevel++)
        {
            // String keys: We need to keep this to ensure we load only failures for mission configuration this season
            string failuresStringKeyPrefix = GetStringsFileStringKeyPrefix(pgmCtgID, pgmID, msnCnfgID, _season, depthLevel);
            string scriptContainerName;
            XmlDocument missionFailuresXmlDocument =
                GetMissionFailuresXmlDocument(pgmCtgID, pgmID, msnCnfgID, season, depthLevel, out scriptContainerName);
            missionFailuresForMsnCnfgSeason.Load(missionFailuresXmlDocument,
                missionFailuresForMsnCnfgSeason.AllMissionFailuresForAllMissionSteps, failuresStringKeyPrefix);
        }

        PrintAllFailures();
    }

    void PrintAllFailures()
    {
    }

    // Get string key translation prefix for mission-specific failures for mission steps, depending on the depth level
    string GetStringsFileStringKeyPrefix(
        string pgmCtgID, string pgmID, int msnCnfgID, int season, int depthLevel)
    {
        string stringsFileStringKeyPrefix = string.Empty;

        // Example: category "A", program "B", configuration 3, season 1. Depth 1 gives A-B-03-01,
        // depth 2 gives A-B-03, depth 3 gives A-B, depth 4 gives A, and depth 5 gives Common.
        // Depths outside 1 to 5 fall through to depth 4's A only when they are below 5; anything
        // above 5 gives A-B-03-01 as well.
        if (depthLevel == 5)
        {
            stringsFileStringKeyPrefix = "Common";
        }
        else
        {
            if (depthLevel <= 4)
            {
                stringsFileStringKeyPrefix += pgmCtgID;
            }
            if (depthLevel <= 3)
            {
                stringsFileStringKeyPrefix += "-" + pgmID;
            }
            if (depthLevel <= 2)
            {
                stringsFileStringKeyPrefix += "-" + String.Format("{0:00}", msnCnfgID);
            }
            if (depthLevel <= 1)
            {
                stringsFileStringKeyPrefix += "-" + String.Format("{0:00}", season);
            }
        }
        return (stringsFileStringKeyPrefix);
    }

    // In our context, the difficulty factor for a given mission (pgmID, season and msnCnfg) is
    // equal to the sum of the difficulty factors of its mission steps.
    // This is to give more weight to missions with multiple steps.
    public void GetMissionStepsSumOfDifficultyFactors(
        string pgmCtgID, string pgmID, int msnCnfgID, int season, out float difficultyFactor, out int numSteps)
    {
        // Local copies of mission simulation data stuff
        string scriptContainerName;
        XmlDocument missionSimulationXmlDocument =
            GetMissionSimulationXmlDocument(pgmCtgID, pgmID, msnCnfgID, season,
            out scriptContainerName);

        // Steps: Don't initialize steps outcomes here, gets initialized
        // everytime we try a mission after a failed attempt
        XmlNodeList missionNodes = missionSimulationXmlDocument.SelectNodes("Mission/MissionSteps/Step");
        difficultyFactor = 0;
        foreach (XmlNode xmlNode in missionNodes)
        {
            XmlElement xmlNodeElem = xmlNode as XmlElement;
            // A step without a DifficultyFactor attribute counts as 1. For example, steps with no
            // attribute, 2.5 and 0.5 give a factor of 4 over 3 steps.
            difficultyFactor += (xmlNodeElem.HasAttribute("DifficultyFactor")?
                float.Parse(xmlNodeElem.Attributes["DifficultyFactor"].InnerText, CultureInfo.InvariantCulture): 1.0f);
        }
        numSteps = missionNodes.Count;
    }

    // This function is typically called through the message center
    public override void UpdateLanguageChange(object sender)
    {
        Debug.Log("Calling MissionsSimulationsManager::UpdateLanguageChange.");
        // Any sender other than TextScriptsManager is ignored. Failure descriptions are not
        // refreshed here; only step names are.
        if (sender is TextScriptsManager)
        {
            TextScriptsManager textScriptsManager = (TextScriptsManager)sender;
            UpdateLanguageChangeMissionData(textScriptsManager);
            PrintAllFailures();
        }
    }
    void UpdateLanguageChangeMissionData(TextScriptsManager textScriptsManager)
    {
        string missionSimulationTextScriptContainerName = GetMissionSimulationTextScriptContainerName(_pgmCtgID);
        string missionSimulationTextScriptFileName =
            GetMissionSimulationTextScriptFileName(_pgmCtgID, _pgmID, _msnCnfgID, _season);
        string missionSimulationLocalCommonTextScriptFileName =
            GetMissionSimulationLocalCommonTextScriptFileName(_pgmCtgID);
        TextScriptLoader textScriptLoader = new TextScriptLoader(
                textScriptsManager.GetScript(missionSimulationTextScriptContainerName, missionSimulationTextScriptFileName,
                ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
                textScriptsManager.GetScript(missionSimulationTextScriptContainerName, missionSimulationLocalCommonTextScriptFileName,
                ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
                textScriptsManager.GetScript("General Container", "MsnSimCommonStrings",
                ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
                missionSimulationTextScriptFileName,
                missionSimulationLocalCommonTextScriptFileName, "MsnSimCommonStrings");
        int i = 0;
        // Throws if no mission has been loaded yet, since _mission is null until
        // LoadMissionConfiguration runs.
        foreach (MissionStep missionStep in _mission.Steps)
        {
            missionStep.Name = textScriptLoader.GetString(missionStep.NameStringID);
            Debug.Log(i + " - " + missionStep.Name);
            i++;
        }
    }

    void UpdateLanguageChangeMissionFailuresData(TextScriptsManager textScriptsManager)
    {
        // One script per depth, ordered from most specific to Common. The loader receives them in
        // that order.
        List<string> scriptStrings = new List<string>();
        for (int depthLevel = 1; depthLevel <= 5; depthLevel++)
        {
            string missionFailuresTextScriptContainerName = GetMissionFailuresTextScriptContainerName(_pgmCtgID, depthLevel);
            string missionFailuresTextScriptFileName =
                GetMissionFailuresTextScriptFileName(_pgmCtgID, _pgmID, _msnCnfgID, _season, depthLevel);
            scriptStrings.Add(textScriptsManager.GetScript(missionFailuresTextScriptContainerName, missionFailuresTextScriptFileName,
                ScriptsManager.ScriptLocationType.ApplicationDataPathFolder));
        }
        TextScriptsSetLoader textScriptsSetLoader = new TextScriptsSetLoader(scriptStrings);
        foreach (KeyValuePair<string, AllMissionFailuresForMissionStep> allMissionFailuresForMissionStep
            in _missionFailuresForMsnCnfgSeason.AllMissionFailuresForAllMissionSteps)
        {
            foreach (KeyValuePair<MissionStepOutcome.MissionStepOutcomeT, List<MissionFailure>> missionFailuresForMissionStep
            in allMissionFailuresForMissionStep.Value.MissionFailuresForMissionStep)
            {
                foreach (MissionFailure missionFailure in missionFailuresForMissionStep.Value)
                {
                    missionFailure.Description = textScriptsSetLoader.GetString(missionFailure.DescriptionStringID);
                }
            }
        }
    }

    XmlDocument GetMissionSimulationXmlDocument(
        string pgmCtgID, string pgmID, int msnCnfgID, int season, out string scriptContainerName)
    {
        scriptContainerName = GetMissionSimulationDataScriptContainerName(pgmCtgID);
        string dataScriptFileName =
            GetMissionSimulationDataScriptFileName(pgmCtgID, pgmID, msnCnfgID, season);
        string dataScript =
            _dataScriptsManagerScriptRef.GetScript(scriptContainerName, dataScriptFileName, ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);

        // Open the document
        XmlDocument xmlDocument = new XmlDocument();
        // An invalid script is only logged. The document returned is then empty, and the
        // SelectSingleNode calls made by the callers return null.
        try
        {
            xmlDocument.LoadXml(dataScript);
        }
        catch (XmlException e)
        {
            Debug.LogError("File " + dataScriptFileName + " is invalid: " + e.Message);
        }

        return (xmlDocument);
    }

    string GetMissionSimulationDataScriptContainerName(string pgmCtgID)
    {
        return ("Mission Simulations Container/Program Category " + pgmCtgID + " Container");
    }

    string GetMissionSimulationDataScriptFileName(string pgmCtgID, string pgmID, int msnCnfgID, int season)
    {
        // Configuration and season are padded to two digits. For example, A, B, 3, 1 gives
        // MsnSimA-B-03-01.
        return ("MsnSim" + pgmCtgID + "-" + pgmID + "-" + String.Format("{0:00}", msnCnfgID) + "-" + String.Format("{0:00}", season));
    }

    string GetMissionSimulationTextScriptContainerName(string pgmCtgID)
    {
        return ("Mission Simulations Container/Program Category " + pgmCtgID + " Container");
    }

    string GetMissionSimulationTextScriptFileName(string pgmCtgID, string pgmID, int msnCnfgID, int season)
    {
        // The strings file is the data file name with "Strings" appended, with no underscore,
        // unlike the failures strings, which add "_Strings".
        return (GetMissionSimulationDataScriptFileName(pgmCtgID, pgmID, msnCnfgID, season) + "Strings");
    }

    string GetMissionSimulationLocalCommonTextScriptFileName(string pgmCtgID)
    {
        return ("MsnSim" + pgmCtgID + "CommonStrings");
    }

    XmlDocument GetMissionFailuresXmlDocument(
        string pgmCtgID, string pgmID, int msnCnfgID, int season, int depthLevel, out string scriptContainerName)
    {
        scriptContainerName = GetMissionFailuresDataScriptContainerName(pgmCtgID, depthLevel);
        string dataScriptFileName =
            GetMissionFailuresDataScriptFileName(pgmCtgID, pgmID, msnCnfgID, season, depthLevel);
        string dataScript =
            _dataScriptsManagerScriptRef.GetScript(scriptContainerName, dataScriptFileName, ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);

        // Open the document
        XmlDocument xmlDocument = new XmlDocument();
        try
        {
            xmlDocument.LoadXml(dataScript);
        }
        catch (XmlException e)
        {
            Debug.LogError("File " + dataScriptFileName + " is invalid: " + e.Message);
        }

        return (xmlDocument);
    }

    string GetMissionFailuresDataScriptContainerName(string pgmCtgID, int depthLevel)
    {
        string missionFailuresDataScriptContainerName = "Mission Failures Container/";
        // Depth 5 lives directly in "Mission Failures Container/". Every other depth lives in that
        // category's subfolder.
        if (depthLevel <= 4)
        {
            missionFailuresDataScriptContainerName += "Program Category " + pgmCtgID + " Container";
        }
        return (missionFailuresDataScriptContainerName);
    }

    string GetMissionFailuresDataScriptFileName(string pgmCtgID, string pgmID, int msnCnfgID, int season, int depthLevel)
    {
        string missionFailuresDataScriptFileName =
            "MsnFailures";
        // Uses the same depth scheme as the string-key prefix, with "MsnFailures" in front. For
        // example, depth 2 gives MsnFailuresA-B-03.
        if (depthLevel == 5)
        {
            missionFailuresDataScriptFileName += "Common";
        }
        else
        {
            if (depthLevel <= 4)
            {
                missionFailuresDataScriptFileName += pgmCtgID;
            }
            if (depthLevel <= 3)
            {
                missionFailuresDataScriptFileName += "-" + pgmID;
            }
            if (depthLevel <= 2)
            {
                missionFailuresDataScriptFileName += "-" + String.Format("{0:00}", msnCnfgID);
            }
            if (depthLevel <= 1)
            {
                missionFailuresDataScriptFileName += "-" + String.Format("{0:00}", season);
            }
        }
        return (missionFailuresDataScriptFileName);
    }

    string GetMissionFailuresTextScriptContainerName(string pgmCtgID, int depthLevel)
    {
        string missionFailuresTextScriptContainerName = "Mission Failures Container/";
        if (depthLevel <= 4)
        {
            missionFailuresTextScriptContainerName += "Program Category " + pgmCtgID + " Container";
        }
        return (missionFailuresTextScriptContainerName);
    }

    string GetMissionFailuresTextScriptFileName(string pgmCtgID, string pgmID, int msnCnfgID, int season, int depthLevel)
    {
        return (GetMissionFailuresDataScriptFileName(pgmCtgID, pgmID, msnCnfgID, season, depthLevel) + "_Strings");
    }

    // Accessors
    public List<MissionStep> GetMissionSteps ()
    {
        return(_mission.Steps);
    }

    public int GetMissionStepsCount()
    {
        return (_mission.Steps.Count);
    }
    public List<MissionComponentUsed> GetMissionComponentsUsed()
    {
        return(_mission.MissionComponentsUsed);
    }
    public string GetMissionStepName(int msnStepID)
    {
        // Step IDs are 1-based here: ID 1 maps to Steps[0]. ID 0 or an ID above Count throws.
        return (_mission.Steps[msnStepID - 1].Name);
    }
    
    // Missions simulations manager handles a flag for the performance of each mission component we use,
    // which can be uphold or downgraded in case of mission failure
    public MissionComponentUsedPerformanceT GetMissionComponentUsedPerformance(string msnCmpID)
    {
        // Matching is by exact, case-sensitive ID. Components that are not listed report NEUTRAL.
        int missionComponentUsedIndex = 
            _mission.MissionComponentsUsed.FindIndex(item => item.MsnCmpID.Equals(msnCmpID));
        if (missionComponentUsedIndex != -1)
        {
            return (_mission.MissionComponentsUsed[missionComponentUsedIndex].MsnCmpUsedPerformance);
        }
        else
        {
            return (MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_NEUTRAL);
        }
    }

    // Update once per mission attempt
    public void  SetMissionComponentUsedPerformance(string msnCmpID, MissionComponentUsedPerformanceT missionComponentUsedPerformance,
        float involvementInFailedPerformance)
    {
        int missionComponentUsedIndex =
            _mission.MissionComponentsUsed.FindIndex(item => item.MsnCmpID.Equals(msnCmpID));
        if (missionComponentUsedIndex != -1)
        {
            MissionComponentUsed missionComponentUsed = _mission.MissionComponentsUsed[missionComponentUsedIndex];
            missionComponentUsed.MsnCmpUsedPerformance = missionComponentUsedPerformance;
            // Involvement is stored only on a failure. Any other performance keeps the previous
            // involvement value.
            if (missionComponentUsedPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_FAILURE)
            {
                missionComponentUsed.InvolvementInFailedPerformance = involvementInFailedPerformance;
            }
        }
    }

    public int GetPointsDeductedOnCancellation()
    {
        return(_mission.PrestigeDeductedOnCancellation);
    }

    public float GetFundsRestoredOnCancellation()
    {
        return(_mission.FundsRestoredOnCancellation);
    }

    public bool HasMoreSteps()
    {
        return(_nextMissionStepIndex < _mission.Steps.Count);
    }

    // Should be used sequentially, where the result tells us the next msn step index to use
    // in SimulateNextMissionStep
    public MissionStep GetNextMissionStep(Player player, out int retrievedMsnStepIndex)
    {
        // Check if some step can be skipped
        while (_nextMissionStepIndex < _mission.Steps.Count &&
            player.IsTaskAchieved(_mission.Steps[_nextMissionStepIndex].DoNotExecuteIfTaskAchievedID))
        {
            _nextMissionStepIndex++;
        }
        retrievedMsnStepIndex = _nextMissionStepIndex;
        if (_nextMissionStepIndex >= _mission.Steps.Count)
        {
            return (null);
        }
        // Hands out a copy so that outcomes simulated on it do not touch the loaded step. The
        // outcome is recorded only through SetLastMissionStepOutcome.
        MissionStep missionStep = new MissionStep(_mission.Steps[_nextMissionStepIndex]);
        // After this increment the index points one past the returned step.
        // SetLastMissionStepOutcome relies on that and writes to index - 1.
        _nextMissionStepIndex++;
        return (missionStep);
    }

    public MissionStep GetMissionStep(int missionStepID)
    {
        MissionStep missionStep = null;
        // Rewinds the sequential cursor so that it ends one past the matching step, leaving
        // GetNextMissionStep and SetLastMissionStepOutcome consistent. If no ID matches, the
        // cursor ends at Steps.Count, null is returned, and HasMoreSteps becomes false.
        _nextMissionStepIndex = 0;  // Sanity
        foreach (MissionStep aMissionStep in _mission.Steps)
        {
            if (aMissionStep.ID == missionStepID)
            {
                missionStep = new MissionStep(aMissionStep);
                _nextMissionStepIndex++;
                break;
            }
            _nextMissionStepIndex++;
        }
        return (missionStep);
    }

    public void SetLastMissionStepOutcome(MissionStepOutcome.MissionStepOutcomeT MissionStepOutcome)
    {
        // Writes to the step last handed out by GetNextMissionStep or GetMissionStep. Calling this
        // before either of them gives index -1.
        _mission.Steps[_nextMissionStepIndex - 1].MissionStepOutcome = MissionStepOutcome;
    }
}
