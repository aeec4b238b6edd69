using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class MissionComponentsManager : CoreManager
{
    /// <summary>
    /// One related component and the share of its current reliability passed on to a target.
    /// </summary>
    private class ReliabilityTransferSource
    {
        public string	MissionComponentID;
        public float	ReliabilityTransferPercentage;
    }

    /// <summary>
    /// A component that gains reliability from sources, with the total capped at
    /// MaxReliabilityTransfer.
    /// </summary>
    private class ReliabilityTransferTarget
    {
        public string													MissionComponentID;
        public float													MaxReliabilityTransfer;
        public List<MissionComponentsManager.ReliabilityTransferSource>	ReliabilityTransferSources = new List<MissionComponentsManager.ReliabilityTransferSource>();
    }

    /// <summary>
    /// Compares by max payload only, so sorting orders rockets by payload.
    /// </summary>
    private class RocketMaxPayloadInfo : IComparable<MissionComponentsManager.RocketMaxPayloadInfo>
    {
        public string	RocketMissionComponentID;
        private float	MaxPayload;

        public				RocketMaxPayloadInfo(string rocketMissionComponentID, float maxPayload)
        {
            RocketMissionComponentID	= rocketMissionComponentID;
            MaxPayload					= maxPayload;
        }

        public int			CompareTo(MissionComponentsManager.RocketMaxPayloadInfo other)
        {
            if (MaxPayload > other.MaxPayload)
            {
                return 1;
            }
            else if (MaxPayload < other.MaxPayload)
            {
                return -1;
            }

            return 0;
        }
    }

    // ---------------
    // Constants
    // ---------------
    private float						_creationCostMultiplier;
    private float						_maintenanceCostMultiplier;
    private float						_unitCostMultiplier;
    private float						_relInitialMultiplier;
    private float						_relMaxRDMultiplier;
    private float						_relMaxMultiplier;
    private float						_maxReliabilityTransferMultiplier;
    private float						_maxReliabilityTransferPercentageMultiplier;
    private float[]						_maxRDDifficultyFactorPerSETSkill;
    private PairFloat					_upgrAfterSuccessPerfRange			= new PairFloat();
    private PairFloat					_upgrAfterMinorGlitchPerfRange		= new PairFloat();
    private PairFloat					_downgrAfterFailedPerfRange			= new PairFloat();

    // ----------------
    // Dynamic Content
    // ----------------
    private Dictionary<string, MissionComponent>										_missionComponents				= new Dictionary<string, MissionComponent>();
    private Dictionary<string, MissionComponentsManager.ReliabilityTransferTarget>		_reliabilityTransferTargets		= new Dictionary<string, MissionComponentsManager.ReliabilityTransferTarget>();

    /// <summary>
    /// Initializes a new instance of the <see cref="MissionComponentsManager"/> class.
    /// </summary>
    public												MissionComponentsManager()
    {
    }

    /// <summary>
    /// Initialize the behavior.
    /// </summary>
    /// <param name="spmRandom">SPM random class to provide random numbers.</param>
    /// <param name="playerSpaceAgency">The player space agency.</param>
    public override void								Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
    {
        // Constants must load first, since component loading multiplies by them; transfers then
        // check IDs against the loaded components.
        InitializeConstants(difficultyLevel);
        InitializeMissionComponents(playerSpaceAgency);
        InitializeReliabilityTransfers(playerSpaceAgency);
        UpdateLanguageChange(_textScriptsManagerScriptRef);
    }

    /// <summary>
    /// Initializes the constants.
    /// </summary>
    private void										InitializeConstants(DifficultyLevelT difficultyLevel)
    {
        // With an Undefined difficulty nothing is read and all multipliers and ranges keep their
        // defaults.
        if (difficultyLevel != DifficultyLevelT.Undefined)
        {
            string	script = _dataScriptsManagerScriptRef.GetScript("General Container", "MsnCmpsManagerConstants", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
            XmlDocument	doc = new XmlDocument();
            doc.LoadXml(script);

            // Difficulty is matched in the XML by its integer value as a string.
            string		difficultyLevelAsString = ((int)difficultyLevel).ToString();
            
            XmlNode		constantsNode	= doc.SelectSingleNode("MsnCmpsManagerConstants");
            XmlNode		node			= constantsNode.SelectSingleNode("UpgrAfterSuccessPerfRange");
            _upgrAfterSuccessPerfRange.FillBasedOnXmlNode(node, difficultyLevelAsString);

            node = constantsNode.SelectSingleNode("UpgrAfterMinorGlitchPerfRange");
            _upgrAfterMinorGlitchPerfRange.FillBasedOnXmlNode(node, difficultyLevelAsString);

            node = constantsNode.SelectSingleNode("DowngrAfterFailedPerfRange");
            _downgrAfterFailedPerfRange.FillBasedOnXmlNode(node, difficultyLevelAsString);

            XmlNode		constantsMultipliersNode = constantsNode.SelectSingleNode("ConstantsMultipliers");
            node = constantsMultipliersNode.SelectSingleNode("CreationCostMultiplier");
            _creationCostMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("MaintenanceCostMultiplier");
            _maintenanceCostMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("UnitCostMultiplier");
            _unitCostMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("RelInitialMultiplier");
            _relInitialMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("RelMaxRDMultiplier");
            _relMaxRDMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("RelMaxMultiplier");
            _relMaxMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("MaxReliabilityTransferMultiplier");
            _maxReliabilityTransferMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);

            node = constantsMultipliersNode.SelectSingleNode("MaxReliabilityTransferPercentageMultiplier");
            _maxReliabilityTransferPercentageMultiplier = GetFloatValueFromAttribute(node as XmlElement, difficultyLevel);
        }
    }

    /// <summary>
    /// Initializes the mission components.
    /// </summary>
    private void										InitializeMissionComponents(SpaceAgencyT playerSpaceAgency)
    {
        string		script = _dataScriptsManagerScriptRef.GetScript("General Container", "MissionComponents", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
        XmlDocument	doc = new XmlDocument();
        doc.LoadXml(script);

        // One slot per SET skill; the skill enum values are used as indexes, so they must stay
        // within 0..4.
        _maxRDDifficultyFactorPerSETSkill = new float[5];
        for (int i = 0; i < _maxRDDifficultyFactorPerSETSkill.Length; i++)
        {
            // Starting at negative infinity lets the first component of each skill set the
            // maximum; a skill with no component keeps it, which makes the relative difficulty for
            // that skill come out as a negative zero or NaN.
            _maxRDDifficultyFactorPerSETSkill[i] = float.NegativeInfinity;
        }

        XmlNodeList		nodes = doc.GetElementsByTagName("MissionComponent");
        foreach (XmlNode xmlNode in nodes)
        {
            MissionComponent	missionComponent = new MissionComponent();
            missionComponent.ID							= xmlNode.Attributes["ID"].InnerText;
            missionComponent.NameStringID				= missionComponent.ID + "-Name";
            missionComponent.DescriptionStringID		= missionComponent.ID + "-Description";

            // Cost multipliers come from InitializeConstants; with an Undefined difficulty they
            // stay 0 and every cost and reliability read here becomes 0.
            missionComponent.CreationCost				= float.Parse(xmlNode.Attributes["CreationCost"].InnerText) * _creationCostMultiplier;
            missionComponent.MaintenanceCost			= float.Parse(xmlNode.Attributes["MaintenanceCost"].InnerText) * _maintenanceCostMultiplier;
            missionComponent.UnitCost					= float.Parse(xmlNode.Attributes["UnitCost"].InnerText) * _unitCostMultiplier;
            missionComponent.AssociatedSETSkill			= (SETEmployee.SETEmployeeSkillT)Enum.Parse(typeof(SETEmployee.SETEmployeeSkillT), xmlNode.Attributes["AssociatedSETSkill"].InnerText);
            missionComponent.ProgramCategoryGroupID		= (ProgramCategoryGroupIDT)int.Parse(xmlNode.Attributes["ProgramCategoryGroupID"].InnerText);
            missionComponent.RDDifficultyFactor			= float.Parse(xmlNode.Attributes["RDDifficultyFactor"].InnerText);
            missionComponent.SpaceAgency				= (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), xmlNode.Attributes["SpaceAgency"].InnerText);

            // The maximum is taken over all components in the file, before the agency filter, so
            // relative difficulty is measured against every agency's components.
            if (missionComponent.RDDifficultyFactor > _maxRDDifficultyFactorPerSETSkill[(int)missionComponent.AssociatedSETSkill])
            {
                _maxRDDifficultyFactorPerSETSkill[(int)missionComponent.AssociatedSETSkill] = missionComponent.RDDifficultyFactor;
            }

            XmlNodeList childNodes = xmlNode.ChildNodes;
            foreach (XmlNode childNode in childNodes)
            {
                if (childNode.Name == "Reliability")
                {
                    // Current reliability and the reliability floor both begin at the scaled
                    // initial value; the floor is what mission failures cannot drop below.
                    missionComponent.CurrReliability	= missionComponent.InitialReliability = missionComponent.InitialReliabilityWithRelTransfer = float.Parse(childNode.Attributes["Initial"].InnerText) * _relInitialMultiplier;
                    // Caps are clamped to 100 after scaling, since reliability is a percentage.
                    missionComponent.MaxReliability		= Mathf.Min(float.Parse(childNode.Attributes["Max"].InnerText) * _relMaxMultiplier, 100);
                    missionComponent.MaxRDReliability	= Mathf.Min(float.Parse(childNode.Attributes["MaxRD"].InnerText) * _relMaxRDMultiplier, 100);
                }
                else if (childNode.Name == "RDLevelMaxAmount")
                {
                    // XML attributes L1..L4 map to R&D levels 0..3.
                    for (int i = 1; i <= 4; i++)
                    {
                        missionComponent.SetRDLevelMaxAmount((MissionComponentRDLevelT)(i - 1), float.Parse(childNode.Attributes["L" + i].InnerText));
                    }
                }
                else if (childNode.Name == "MassAndCapacity")
                {
                    missionComponent.RocketType				= (MissionComponent.RocketTypeT)Enum.Parse(typeof(MissionComponent.RocketTypeT), childNode.Attributes["RocketType"].InnerText);
                    missionComponent.Mass					= float.Parse(childNode.Attributes["Mass"].InnerText);
                    missionComponent.PayloadToSubOrbital	= float.Parse(childNode.Attributes["PayloadToSubOrbital"].InnerText);
                    missionComponent.PayloadToLEO			= float.Parse(childNode.Attributes["PayloadToLEO"].InnerText);
                    missionComponent.PayloadToTLI			= float.Parse(childNode.Attributes["PayloadToTLI"].InnerText);
                    missionComponent.PayloadToTPI			= float.Parse(childNode.Attributes["PayloadToTPI"].InnerText);
                }
            }

            // Only components for the player's agency are kept; a duplicate ID among kept
            // components makes Add throw.
            if (ElementPassesSpaceAgencyTest(playerSpaceAgency, missionComponent.SpaceAgency))
            {
                _missionComponents.Add(missionComponent.ID, missionComponent);
            }
        }
    }

    /// <summary>
    /// Initializes the mission components reliability transfers.
    /// </summary>
    private void										InitializeReliabilityTransfers(SpaceAgencyT playerSpaceAgency)
    {
        // Transfers are read from a file per agency, so the name must match the SpaceAgencyT
        // value.
        string		script = _dataScriptsManagerScriptRef.GetScript("General Container", "ReliabilityTransfers-" + playerSpaceAgency.ToString(), ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
        XmlDocument	doc = new XmlDocument();
        doc.LoadXml(script);

        XmlNodeList		xmlNodes = doc.GetElementsByTagName("ReliabilityTransferTarget");
        foreach (XmlNode xmlNode in xmlNodes)
        {
            MissionComponentsManager.ReliabilityTransferTarget	relTransferTarget		= new MissionComponentsManager.ReliabilityTransferTarget();
            relTransferTarget.MissionComponentID = xmlNode.Attributes["MissionComponentID"].InnerText;

            // Targets or sources not loaded for this agency are skipped with an error rather than
            // failing the whole load.
            if (_missionComponents.ContainsKey(relTransferTarget.MissionComponentID) == false)
            {
                Debug.LogError("Ignoring reliability transfer target with mission component ID: " + relTransferTarget.MissionComponentID);
                continue;
            }
            else
            {
                // The total transfer to a target is capped at 100 after scaling; each source's
                // percentage is capped separately.
                relTransferTarget.MaxReliabilityTransfer	= Mathf.Min(100.0f, float.Parse(xmlNode.Attributes["MaxReliabilityTransfer"].InnerText) * _maxReliabilityTransferMultiplier);

                XmlElement	xmlElement		= xmlNode as XmlElement;
                XmlNodeList sourceXmlNodes	= xmlElement.GetElementsByTagName("ReliabilityTransferSource");
                foreach (XmlNode relTransferXmlNode in sourceXmlNodes)
                {
                    MissionComponentsManager.ReliabilityTransferSource relTransferSource = new MissionComponentsManager.ReliabilityTransferSource();
                    relTransferSource.MissionComponentID = relTransferXmlNode.Attributes["MissionComponentID"].InnerText;

                    if (_missionComponents.ContainsKey(relTransferSource.MissionComponentID) == false)
                    {
                        Debug.LogError("Ignoring reliability transfer source with mission component ID: " + relTransferSource.MissionComponentID);
                        continue;
                    }
                    else
                    {
                        relTransferSource.ReliabilityTransferPercentage = Mathf.Min(float.Parse(relTransferXmlNode.Attributes["ReliabilityTransferPercentage"].InnerText) * _maxReliabilityTransferPercentageMultiplier, 100);

                        relTransferTarget.ReliabilityTransferSources.Add(relTransferSource);
                    }
                }

                // A target ID listed twice makes Add throw.
                _reliabilityTransferTargets.Add(relTransferTarget.MissionComponentID, relTransferTarget);
            }
        }
    }

    /// <summary>
    /// Resets this behavior.
    /// </summary>
    public override void									Reset()
    {
        _missionComponents.Clear();
        _reliabilityTransferTargets.Clear();
    }

    /// <summary>
    /// Updates the language change.
    /// </summary>
    public override void UpdateLanguageChange(object sender)
    {
        Debug.Log("Calling MissionComponentsManager::UpdateLanguageChange.");
        if (sender is TextScriptsManager)
        {
            TextScriptsManager	txtScriptsManager = sender as TextScriptsManager;
            TextScriptLoaderNumKey			textScriptLoaderNumKey		= new TextScriptLoaderNumKey(txtScriptsManager.GetScript("General Container", "MissionComponentsStrings", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder), "MissionComponentsStrings");
            TextScriptLoaderAlphaNumKey		textScriptLoaderAlphaNumKey	= new TextScriptLoaderAlphaNumKey(txtScriptsManager.GetScript("General Container", "MissionComponentsHistoricFactsStrings", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder), "MissionComponentsHistoricFactsStrings");
            foreach (KeyValuePair<string, MissionComponent> kvp in _missionComponents)
            {
                kvp.Value.Name							= textScriptLoaderNumKey.GetString(kvp.Value.NameStringID);
                kvp.Value.Description					= textScriptLoaderNumKey.GetString(kvp.Value.DescriptionStringID);
                // Historic facts are keyed by the component ID itself, while name and description
                // use the derived string IDs.
                kvp.Value.HistoricFact					= textScriptLoaderAlphaNumKey.GetString(kvp.Key);
            }

            PrintAllMissionComponents();
        }
    }

    private void										PrintAllMissionComponents()
    {
    }

    /// <summary>
    /// Gets the total number of mission components.
    /// </summary>
    /// <returns>Total number of msn cmps.</returns>
    public int											GetTotalNumberOfMsnCmps()
    {
        return _missionComponents.Count;
    }

    /// <summary>
    /// Gets the ids of all mission components.
    /// </summary>
    /// <returns>All msn cmps ids.</returns>
    public List<string>									GetAllMissionComponentsIDs()
    {
        List<string> result = new List<string>();
        foreach (KeyValuePair<string, MissionComponent> kvp in _missionComponents)
        {
            result.Add(kvp.Key);
        }

        return result;
    }

    /// <summary>
    /// Gets all rockets.
    /// </summary>
    /// <returns>The all rockets.</returns>
    public List<string>									GetAllRockets()
    {
        SETEmployee.SETEmployeeSkillT[]	associatedSETSkills = new SETEmployee.SETEmployeeSkillT[2] {SETEmployee.SETEmployeeSkillT.ROCKETS, SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS};
        return GetAllMissionComponentsWithAnAssociatedSETSkill(associatedSETSkills);
    }

    /// <summary>
    /// Gets the all rockets having a payload supported greater or equal to the one specified by the input parameter.
    /// </summary>
    /// <returns>The all rockets.</returns>
    /// <param name="launchType">Launch type.</param>
    /// <param name="minRequiredPayload">Minimum required payload.</param>
    public List<string>									GetAllRockets(LaunchInformation.LaunchTypeT launchType, float minRequiredPayload)
    {
        List<string> allRockets					= GetAllRockets();
        List<string> allRocketsWithMinRequiredPayload	= new List<string>();
        foreach (string msnCmpID in allRockets)
        {
            MissionComponent	msnCmp			= GetMissionComponent(msnCmpID);
            if (msnCmp.GetMaxPayloadSupported(launchType) >= minRequiredPayload)
            {
                allRocketsWithMinRequiredPayload.Add(msnCmpID);
            }
        }

        return allRocketsWithMinRequiredPayload;
    }

	/// <summary>
	/// Gets all rockets that the player does not have and all rockets the player has, but the player does not have them active.
	/// </summary>
	/// <returns>The all rockets not owned by player or owned and inactive.</returns>
	/// <param name="player">Player.</param>
	public List<string>									GetAllRocketsNotOwnedByPlayerOrOwnedAndInactive(Player player)
    {
        SETEmployee.SETEmployeeSkillT[]	associatedSETSkills = new SETEmployee.SETEmployeeSkillT[2] {SETEmployee.SETEmployeeSkillT.ROCKETS, SETEmployee.SETEmployeeSkillT.HUMAN_RATED_ROCKETS};
        List<string>					allRockets			= GetAllMissionComponentsWithAnAssociatedSETSkill(associatedSETSkills);
        List<string>					result				= new List<string>();
        foreach (string msnCmpID in allRockets)
        {
            bool	hasRocket = player.HasMissionComponent(msnCmpID);
            // Rockets the player lacks or owns but has inactive are both offered.
            if ((hasRocket == false) || ((hasRocket == true) && (player.GetMissionComponent(msnCmpID).IsActive == false)))
            {
                result.Add(msnCmpID);
            }
        }

        return result;
    }

	/// <summary>
	/// Gets all rockets with max paylod supported at least equal to the one specified that the player does not have and all rockets with max payload supported at least equal to the one specified that the player has, but the player does not have them active.
	/// </summary>
	/// <returns>The all rockets not owned by player or owned and inactive.</returns>
	/// <param name="player">Player.</param>
	/// <param name="launchType">Launch type.</param>
	/// <param name="minRequiredPayload">Minimum required payload.</param>
	public List<string>									GetAllRocketsNotOwnedByPlayerOrOwnedAndInactive(Player player, LaunchInformation.LaunchTypeT launchType, float minRequiredPayload)
    {
        List<string> allRocketsNotOwnedByPlayOrOwnedAndInactive		= GetAllRocketsNotOwnedByPlayerOrOwnedAndInactive(player);
        List<string> allRocketsNotOwnedByPlayOrOwnedAndInactiveWithMinRequiredPayload	= new List<string>();
        foreach (string msnCmpID in allRocketsNotOwnedByPlayOrOwnedAndInactive)
        {
            MissionComponent	msnCmp			= GetMissionComponent(msnCmpID);

            float msnCmpMaxPayload = msnCmp.GetMaxPayloadSupported(launchType);
            if (msnCmpMaxPayload >= minRequiredPayload)
            {
                allRocketsNotOwnedByPlayOrOwnedAndInactiveWithMinRequiredPayload.Add(msnCmpID);
            }
        }

        return allRocketsNotOwnedByPlayOrOwnedAndInactiveWithMinRequiredPayload;
    }

    /// <summary>
    /// Gets all mission components that have an associated SET skill.
    /// </summary>
    /// <returns>All mission components that have the associated SETskill specified by input parameter.</returns>
    /// <param name="associatedSETSkills">List of associated SETskills.</param>
    private List<string>								GetAllMissionComponentsWithAnAssociatedSETSkill(SETEmployee.SETEmployeeSkillT[] associatedSETSkills)
    {
        List<string>	result	= new List<string>();
        foreach (KeyValuePair<string, MissionComponent> kvp in _missionComponents)
        {
            SETEmployee.SETEmployeeSkillT	msnCmpAssociatedSETSkills = kvp.Value.AssociatedSETSkill;
            foreach (SETEmployee.SETEmployeeSkillT  associatedSETSkill in associatedSETSkills)
            {
                if (msnCmpAssociatedSETSkills == associatedSETSkill)
                {
                    result.Add(kvp.Key);
                    break;
                }
            }
        }

        return result;
    }

	/// <summary>
	/// Sorts the specified rockets by their max payload supported, in ascending order.
	/// </summary>
	/// <returns>The rockets IDs sorted by max payload supported.</returns>
	/// <param name="rocketsIDs">Rockets IDs.</param>
	/// <param name="launchType">Launch type.</param>
	public List<string>									GetRocketsIDsSortedByMaxPayload(List<string> rocketsIDs, LaunchInformation.LaunchTypeT launchType)
    {
        List<MissionComponentsManager.RocketMaxPayloadInfo>	rockets = new List<RocketMaxPayloadInfo>();
        foreach (string rocketID in rocketsIDs)
        {
            MissionComponentsManager.RocketMaxPayloadInfo	rocket	= new MissionComponentsManager.RocketMaxPayloadInfo(rocketID, GetMissionComponent(rocketID).GetMaxPayloadSupported(launchType));
            rockets.Add(rocket);
        }

        // Sorted ascending by payload through CompareTo; equal payloads may come out in any order,
        // as List.Sort is not stable.
        rockets.Sort();

        List<string>	result = new List<string>();
        foreach (MissionComponentsManager.RocketMaxPayloadInfo rocket in rockets)
        {
            result.Add(rocket.RocketMissionComponentID);
        }

        return result;
    }

    /// <summary>
    /// Retrieves a particular mission component based on mission component ID.
    /// </summary>
    /// <returns>The mission component.</returns>
    /// <param name="missionComponentID">Mission component ID.</param>
    public MissionComponent								GetMissionComponent(string missionComponentID)
    {
        MissionComponent	missionComponent;
        // A missing ID is logged and returns null, so callers that read members from the result
        // throw on unknown IDs.
        bool				hadMissionComponent = _missionComponents.TryGetValue(missionComponentID, out missionComponent);
        if (hadMissionComponent == false)
        {
            Debug.LogError("Cannot find mission component: " + missionComponentID);
        }

        return missionComponent;
    }

    /// <summary>
    /// Gets the ID of the mission component specified in the parameter.
    /// </summary>
    /// <returns>The mission component ID.</returns>
    /// <param name="msnCmpName">Name of the mission component.</param>
    public string										GetMissionComponentID(string msnCmpName)
    {
        foreach (KeyValuePair<string, MissionComponent> kvp in _missionComponents)
        {
            // Matches the localized name, so the result depends on the current language; an
            // unknown name returns an empty string.
            if (kvp.Value.Name.Equals(msnCmpName))
            {
                return kvp.Key;
            }
        }

        Debug.LogError("Mission component " + msnCmpName + " not found!");

        return string.Empty;
    }

    /// <summary>
    /// Gets a mission component program category group ID based on mission component ID.
    /// </summary>
    /// <returns>The program category group ID.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public ProgramCategoryGroupIDT					GetMissionComponentProgramCategoryGroupID(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).ProgramCategoryGroupID;
    }

    /// <summary>
    /// Gets a mission component name based on mission component ID.
    /// </summary>
    /// <returns>The mission component name.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public string										GetMissionComponentName(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).Name;
    }

    /// <summary>
    /// Gets a mission component description based on mission component ID.
    /// </summary>
    /// <returns>The mission component description.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public string										GetMissionComponentDescription(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).Description;
    }

    /// <summary>
    /// Gets a mission component historic fact based on mission component ID.
    /// </summary>
    /// <returns>The mission component historic fact.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public string										GetMissionComponentHistoricFact(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).HistoricFact;
    }

    /// <summary>
    /// Gets a mission component initial reliability based on mission component ID.
    /// </summary>
    /// <returns>The mission component initial reliability.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentInitialReliability(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).InitialReliability;
    }

    /// <summary>
    /// Gets the mission component initial reliability with rel transfer multiplier.
    /// </summary>
    /// <returns>The mission component initial reliability with rel transfer multiplier.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentInitialReliabilityInclRelTransfer(string msnCmpID, Player player)
    {
        // Initial reliability plus what the player's current source components would transfer now;
        // this is not the stored InitialReliabilityWithRelTransfer.
        return GetMissionComponent(msnCmpID).InitialReliability + ComputeReliabilityTransferForMissionComponent(msnCmpID, player);
    }

    /// <summary>
    /// Gets a mission component max reliability based on mission component ID.
    /// </summary>
    /// <returns>The mission component max reliability.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentMaxReliability(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).MaxReliability;
    }

    /// <summary>
    /// Gets a mission component max R and D reliability based on mission component ID.
    /// </summary>
    /// <returns>The mission component max R D reliability.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentMaxRDReliability(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).MaxRDReliability;
    }

    /// <summary>
    /// Gets a mission component relative R and D difficulty factor based on mission component ID., expressed as value between 0 and 100.
    /// </summary>
    /// <returns>The mission component R D difficulty factor.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentRelativeRDDifficultyFactor(string msnCmpID)
    {
        MissionComponent	msnCmp = GetMissionComponent(msnCmpID);

        // Gives 0..100 relative to the hardest component of the same skill. Example: factor 3
        // where the skill's maximum is 6 gives 50.
        return 100.0f * msnCmp.RDDifficultyFactor / _maxRDDifficultyFactorPerSETSkill[(int)msnCmp.AssociatedSETSkill];
    }

    /// <summary>
    /// Gets a mission component unit cost based on mission component ID.
    /// </summary>
    /// <returns>The mission component unit cost.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentUnitCost(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).UnitCost;
    }

    /// <summary>
    /// Gets a mission component associated SET skill based on mission component ID.
    /// </summary>
    /// <returns>The mission component associated SET skill.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public SETEmployee.SETEmployeeSkillT				GetAssociatedSETSkill(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).AssociatedSETSkill;
    }

    /// <summary>
    /// Gets a mission component creation cost based on mission component ID.
    /// </summary>
    /// <returns>The mission component create cost.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentCreationCost(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).CreationCost;
    }

    /// <summary>
    /// Gets a mission component maintenance cost based on mission component ID.
    /// </summary>
    /// <returns>The mission component maintenance cost.</returns>
    /// <param name="msnCmpID">Mission component ID.</param>
    public float										GetMissionComponentMaintenanceCost(string msnCmpID)
    {
        return GetMissionComponent(msnCmpID).MaintenanceCost;
    }

    /// <summary>
    /// Retrieves the sum of mission components creation cost based on provided program category group ID.
    /// </summary>
    /// <returns>The sum of mission components in the specified parameter.</returns>
    /// <param name="missionComponents">Mission components.</param>
    /// <param name="programCategoryGroupID">Program category group ID.</param>
    public float										GetSumOfMissionComponentsCreationCost(List<MissionComponent> missionComponents, ProgramCategoryGroupIDT programCategoryGroupID)
    {
        float result = 0;

        foreach (MissionComponent msnCmp in missionComponents)
        {
            // If the player selected RoboticAndCrewed or the programCategoryGroupId is the same as the mission component one, consider it.
            if ((programCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed) || ((programCategoryGroupID != ProgramCategoryGroupIDT.RoboticAndCrewed) && (msnCmp.ProgramCategoryGroupID == programCategoryGroupID)))
            {
                result += msnCmp.CreationCost;
            }
        }

        return result;
    }

    /// <summary>
    /// Retrieves the sum of mission components unit cost based on list of mission components IDs provided as input parameter.
    /// </summary>
    /// <returns>The sum of mission components unit cost.</returns>
    /// <param name="missionComponentsIDs">List of mission comppnents IDs.</param>
    public float										GetSumOfMissionComponentsUnitCost(List<string> missionComponentsIDs)
    {
        if (missionComponentsIDs != null)
        {
            float result = 0;

            foreach (string msnCmpID in missionComponentsIDs)
            {
                // An empty ID marks an unchosen slot; the sum becomes NaN so callers can tell the
                // total is incomplete. A null list also gives NaN, an empty list 0.
                if (msnCmpID.Equals(string.Empty) == false)
                {
                    result += GetMissionComponentUnitCost(msnCmpID);
                }
                else
                {
                    result = float.NaN;
                    break;
                }
            }

            return result;
        }

        return float.NaN;
    }

    /// <summary>
    /// Performs the R and D process on the player mission components that the player wants to R and D.
    /// </summary>
    /// <param name="player">Player.</param>
    public static void									PerformRDProcessOnPlayerMsnCmps(Player player, List<float> previousReliabilities, List<float> reliabilitiesRawImprovements, List<float> reliabilitiesAdjustedImprovements, List<MissionComponent> rdedMissionComponents, SPMRandom spmRandom)
    {
        List<string> msnCmpsToRDIDs = player.GetMissionComponentsToRDIDs();
	    foreach (string msnCmpToRDID in msnCmpsToRDIDs)
        {
            float				previousReliability, reliabilityRawImprovement, reliabilityAdjustedImprovement;
            MissionComponent	rdedMissionComponent;
            // A null spmRandom here would throw, since it is only skipped when projecting.
            PerformRDProcessOnPlayerMsnCmp(player, msnCmpToRDID, out previousReliability, out reliabilityRawImprovement, out reliabilityAdjustedImprovement, out rdedMissionComponent, spmRandom, false);
            // Any result list may be null to skip collecting that value; filled lists stay aligned
            // by index.
            if (previousReliabilities != null)
            {
                previousReliabilities.Add(previousReliability);
            }
            if (reliabilitiesRawImprovements != null)
            {
                reliabilitiesRawImprovements.Add(reliabilityRawImprovement);
            }
            if (reliabilitiesAdjustedImprovements != null)
            {
                reliabilitiesAdjustedImprovements.Add(reliabilityAdjustedImprovement);
            }
            if (rdedMissionComponents != null)
            {
                rdedMissionComponents.Add(rdedMissionComponent);
            }
        }
    }

    /// <summary>
    /// Computes the projected mission component improvement isolated.
    /// </summary>
    /// <param name="player">Player.</param>
    /// <param name="msnCmpToRDID">Msn cmp to rdid.</param>
    public static void									ComputeProjectedImprovementForMsnCmp(Player player, string msnCmpToRDID, out float reliabilityAdjustedImprovement)
    {
        float				previousReliability, reliabilityRawImprovement;
        MissionComponent	rdedMissionComponent;
        PerformRDProcessOnPlayerMsnCmp(player, msnCmpToRDID, out previousReliability, out reliabilityRawImprovement, out reliabilityAdjustedImprovement, out rdedMissionComponent, null, true);
    }

    /// <summary>
    /// Performs the R and D process on a particular mission component that the player selected in the R and D screen.
    /// </summary>
    /// <param name="player">Player.</param>
    /// <param name="msnCmpToRDID">Mission component to R D ID.</param>
    /// <param name="previousReliability">Previous reliability.</param>
    /// <param name="reliabilityRawImprovement">Reliability raw improvement.</param>
    /// <param name="reliabilityAdjustedImprovement">Reliability adjusted improvement due to hitting max supported by mission component.</param>
    public static void									PerformRDProcessOnPlayerMsnCmp(Player player, string msnCmpToRDID, out float previousReliability, out float reliabilityRawImprovement, out float reliabilityAdjustedImprovement, out MissionComponent rdedMissionComponent, SPMRandom spmRandom, bool computeProjectedImprovement)
    {
        reliabilityRawImprovement		= 0.0f;
        PeriodRecord		lastPd		= player.GetLastPeriodRecord();
        MissionComponent	msnCmpObj	= player.GetMissionComponent(msnCmpToRDID);
        SETEmployee.SETEmployeeSkillT	associatedSETSkill = msnCmpObj.AssociatedSETSkill;
        // Headroom to the R&D ceiling as a fraction (0..1); each assigned employee's gain scales
        // with it, so progress slows near the ceiling. Example: MaxRD 80, current 60 gives 0.2.
        float				maxPossibleReliabilityImprovement		= (msnCmpObj.MaxRDReliability - msnCmpObj.CurrReliability) / 100.0f;
        float				maxPossibleReliabilityImprovementRaw	= msnCmpObj.MaxRDReliability - msnCmpObj.CurrReliability;
        for (int msnCmpLvl = 0; msnCmpLvl < 4; msnCmpLvl++)
        {
            int assignedSETEmployeeID = msnCmpObj.GetAssignedSETEmployeeID(msnCmpLvl);
            if (assignedSETEmployeeID == -1)
            {
                continue;
            }
            SETEmployee		setEmployee					= player.GetActiveEmployee(PersonnelManager.EmployeeTypeT.SET, assignedSETEmployeeID) as SETEmployee;
            float			setEmployeeSkillCompetency	= setEmployee.GetSkillCompetency((int)associatedSETSkill);
            // Slot 0 pairs with the highest R&D level and slot 3 with the lowest; the secondary
            // level one below gives the lower bound of the random draw, and 0 for the lowest
            // level.
            MissionComponentRDLevelT	primaryRDLevel		= (MissionComponentRDLevelT)(4 - msnCmpLvl - 1);
            MissionComponentRDLevelT	secondaryRDLevel;
            if ((int)primaryRDLevel > 0)
            {
                secondaryRDLevel = primaryRDLevel - 1;
            }
            else
            {
                secondaryRDLevel = MissionComponentRDLevelT.MSN_CMP_RD_LEVEL_NONE;
            }
		
            float			primaryMaxImprovement	= msnCmpObj.GetRDLevelMaxAmount(primaryRDLevel);
		
            float			secondaryMaxImprovement;
            if (secondaryRDLevel != MissionComponentRDLevelT.MSN_CMP_RD_LEVEL_NONE)
            {
                secondaryMaxImprovement = msnCmpObj.GetRDLevelMaxAmount(secondaryRDLevel);
            }
            else
            {
                secondaryMaxImprovement	= 0;
            }

            float			reliabilityImprovementFactor;
            if (computeProjectedImprovement)
            {
                // A projection uses the rounded-up midpoint of the range instead of a random draw,
                // so it needs no random source. Example: levels 3 and 6 give Ceil(4.5) = 5.
                reliabilityImprovementFactor = Mathf.Ceil((primaryMaxImprovement + secondaryMaxImprovement) / 2);
            }
            else
            {
                reliabilityImprovementFactor = spmRandom.RandomNext(secondaryMaxImprovement, primaryMaxImprovement);
            }

            // Example: factor 5, headroom 0.2, competency 80 gives 5 * 0.2 * 80 / 100 = 0.8
            // reliability points from this employee.
            reliabilityRawImprovement += reliabilityImprovementFactor * maxPossibleReliabilityImprovement * setEmployeeSkillCompetency / 100.0f;
        }
        reliabilityRawImprovement *= player.GetRDResultsMultiplierFactor();

        // When under 0.1 points remain, any positive gain jumps straight to the ceiling so
        // reliability does not creep toward it forever.
        if ((maxPossibleReliabilityImprovementRaw < 0.1f) && (reliabilityRawImprovement > 0))
        {
            reliabilityRawImprovement = msnCmpObj.MaxRDReliability - msnCmpObj.CurrReliability;
        }

        previousReliability = msnCmpObj.CurrReliability;
        float currReliability = msnCmpObj.CurrReliability;
        // Components already at or above the ceiling are not raised, but outside a projection the
        // player is still updated so the SET employees are freed.
        if (currReliability < msnCmpObj.MaxRDReliability)
        {
            currReliability += reliabilityRawImprovement;
            if (currReliability > msnCmpObj.MaxRDReliability)
            {
                currReliability = msnCmpObj.MaxRDReliability;
            }

            // Projections leave the component and player untouched; only the out values are
            // filled.
            if (computeProjectedImprovement == false)
            {
                msnCmpObj.CurrReliability = currReliability;
                player.UpdateMissionComponentAndMakeSETEmployeesAvailableBackAgain(msnCmpObj.ID, msnCmpObj.CurrReliability, previousReliability);
            }
        }
        else if (computeProjectedImprovement == false)
        {
            player.UpdateMissionComponentAndMakeSETEmployeesAvailableBackAgain(msnCmpObj.ID, msnCmpObj.CurrReliability, previousReliability);
        }

        reliabilityAdjustedImprovement = currReliability - previousReliability;
        // A copy is returned so later changes to the player's component do not alter what was
        // reported for this R&D step.
        rdedMissionComponent = new MissionComponent(msnCmpObj);
    }

    /// <summary>
    /// Updates the player's mission components based on missions outcome.
    /// </summary>
    /// <param name="player">Player.</param>
    /// <param name="missionComponentsUsed">Mission components used.</param>
    /// <param name="spmRandom">SPM random number generator.</param>
    public MissionComponentsUpdateResults				UpdatePlayersMissionComponentAfterMission(Player player, List<MissionComponentUsed> missionComponentsUsed, SPMRandom spmRandom)
    {
        float	reliabilityChange;
        float	reliabilityChangeFactor, previousReliability, maxPossibleReliabilityImprovement;
        MissionComponentsUpdateResults		missionComponentsUpdateResults = new MissionComponentsUpdateResults();
        foreach (MissionComponentUsed msnCmpUsed in missionComponentsUsed)
        {
            Debug.Log("Updating mission component: " + msnCmpUsed.MsnCmpID);
            MissionComponent	msnCmp			= player.GetMissionComponent(msnCmpUsed.MsnCmpID);
            msnCmp.NumberOfTimesUsed			+= 1;
            Debug.LogWarning("Updating mission component " + msnCmpUsed.MsnCmpID + ". Performance: " + msnCmpUsed.MsnCmpUsedPerformance.ToString());

            reliabilityChangeFactor = reliabilityChange = 0.0f;
            if (msnCmpUsed.MsnCmpUsedPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_SUCCESS)
            {
                reliabilityChangeFactor	= spmRandom.RandomNext(_upgrAfterSuccessPerfRange.Value1, _upgrAfterSuccessPerfRange.Value2);
                msnCmp.NumberOfTimesUsedSuccess			+= 1;
            }
            else if (msnCmpUsed.MsnCmpUsedPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_MINOR_GLITCH)
            {
                // The minor glitch range is drawn from UnityEngine.Random, not spmRandom, so this
                // draw does not follow the spmRandom sequence the other outcomes use.
                reliabilityChangeFactor	= UnityEngine.Random.Range(_upgrAfterMinorGlitchPerfRange.Value1, _upgrAfterMinorGlitchPerfRange.Value2);
                msnCmp.NumberOfTimesUsedMinorGlitch		+= 1;
            }
            else if (msnCmpUsed.MsnCmpUsedPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_FAILURE)
            {
                float involveInFailedPerfCoeff	= msnCmpUsed.InvolvementInFailedPerformance / 100.0f;
                // A failure lowers reliability; the drop is scaled by how much this component was
                // involved, so InvolvementInFailedPerformance 50 halves a factor of 0.2 to -0.1.
                reliabilityChangeFactor	= -spmRandom.RandomNext(_downgrAfterFailedPerfRange.Value1, _downgrAfterFailedPerfRange.Value2) * involveInFailedPerfCoeff;
                msnCmp.NumberOfTimesUsedFailed			+= 1;
            }
            else if (msnCmpUsed.MsnCmpUsedPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_NEUTRAL)
            {
                msnCmp.NumberOfTimesNeutral	+= 1;
                reliabilityChangeFactor = 0.0f;
            }
            
            // Headroom is taken after the outcome is drawn but before the change is applied, and
            // is stored in the result entry as it was before this mission.
            previousReliability				= msnCmp.CurrReliability;
            maxPossibleReliabilityImprovement = msnCmp.MaxReliability - msnCmp.CurrReliability;
            // The change is a fraction of the remaining headroom to MaxReliability, so gains
            // shrink as reliability nears the cap. Example: current 60, max 90, factor 0.1 gives
            // +3; on failure the same headroom scales the loss, so a component already at max
            // loses nothing.
            reliabilityChange = maxPossibleReliabilityImprovement * reliabilityChangeFactor;
            
            msnCmp.CurrReliability += reliabilityChange;

            // Reaching the R&D ceiling ends R&D on this component, so its SET staff are released;
            // only mission use can lift it further, up to MaxReliability.
            if (msnCmp.CurrReliability >= msnCmp.MaxRDReliability)
            {
                if (msnCmp.CurrReliability > msnCmp.MaxReliability)
                {
                    reliabilityChange			= msnCmp.MaxReliability - previousReliability;
                    msnCmp.CurrReliability	= msnCmp.MaxReliability;
                }

                player.UnassignAllSETPersonnelFromMissionComponent(msnCmp, true);
            }
            else if (msnCmp.CurrReliability < msnCmp.InitialReliabilityWithRelTransfer)
            {
                reliabilityChange				= msnCmp.InitialReliabilityWithRelTransfer - previousReliability;
                msnCmp.CurrReliability		= msnCmp.InitialReliabilityWithRelTransfer;
            }

            MissionComponentsUpdateResultsEntry missionComponentsUpdateResultsEntry = new MissionComponentsUpdateResultsEntry(msnCmpUsed.MsnCmpID, reliabilityChange, previousReliability, maxPossibleReliabilityImprovement);
            missionComponentsUpdateResults.Results.Add(missionComponentsUpdateResultsEntry);
        }

        return missionComponentsUpdateResults;
    }

    /// <summary>
    /// Computes the reliability transfer amount for the specified mission component. This amount will be used to enhance the reliability after a new ddevelopment project has been initiated.
    /// </summary>
    /// <param name="missionComponentID">Mission component ID.</param>
    /// <param name="player">Human player.</param>
    /// <returns>The reliability transfer for mission component.</returns>
    public float										ComputeReliabilityTransferForMissionComponent(string missionComponentID, Player player)
    {
        float								relTransfer						= 0.0f;
        MissionComponentsManager.ReliabilityTransferTarget	relTransferTarget;
        // Components with no transfer entry get 0.
        if (_reliabilityTransferTargets.TryGetValue(missionComponentID, out relTransferTarget))
        {
            foreach (MissionComponentsManager.ReliabilityTransferSource relTransferSource in relTransferTarget.ReliabilityTransferSources)
            {
                // Each source adds its share of the player's current reliability. Example: source
                // at 80 with 25 percent adds 20, then the total is capped at the target's maximum.
                relTransfer += player.GetMissionComponentCurrReliability(relTransferSource.MissionComponentID) * relTransferSource.ReliabilityTransferPercentage / 100.0f;
            }

            if (relTransfer > relTransferTarget.MaxReliabilityTransfer)
            {
                relTransfer = relTransferTarget.MaxReliabilityTransfer;
            }
        }

        return relTransfer;
    }
}
