/*
 * Loads per-building tables for the space complex from an XML data script, answers lookups against
 * them, and builds localized description and upgrade-benefit text for the UI. Initialize parses
 * the XML into a capacity table and three list tables (build/upgrade seasons, build/upgrade costs,
 * maintenance per season), then fills a hard-coded table of maximum state indices. Getters return
 * 0 for buildings missing from a table, so they depend on Initialize having run first. The text
 * builders are static and look up capacities through the instance they are passed, so they only
 * give real numbers after that instance is initialized.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class SpaceComplexDataManager : CoreManager {
	/// <summary>
	/// Invalid is -1 and the rest count up from 0, so VehicleAssemblyBuilding is 13; Enum.Parse in
	/// the loaders matches the XML BuildingType text against these names.
	/// </summary>
	public enum SpaceCenterBuildingsType {Invalid = -1, Airport = 0, AstronautCenter, Farground, Foreground, ForegroundA, ForegroundB, ForegroundC, Headquarters, MissionControl, Museum, Observatory, PAO, SETCenter, VehicleAssemblyBuilding}
	
	/// <summary>
	/// Building states run from 0 to 4; this sizes the capacity array, so any state index passed to
	/// GetMaxCapacityForSpaceComplexBuilding must be below 5.
	/// </summary>
	public const int SpaceCenterBuildingNumStates = 5;
	
	
	// The capacity limits for each building, per each state/level...
	private class SpaceComplexBuildingCapacityPerState 
	{
		// State 0 is unused...
		public int[] Values = new int[SpaceCenterBuildingNumStates];	
	};

	/// <summary>
	/// Filled by InitializeSpaceComplexData with one entry per SpaceComplexBuildingLimit element,
	/// using Add, so the XML must not name a building twice.
	/// </summary>
	private Dictionary<SpaceCenterBuildingsType, SpaceComplexBuildingCapacityPerState> _maxCapacityPerSpaceComplexBuilding =
		new Dictionary<SpaceCenterBuildingsType, SpaceComplexBuildingCapacityPerState>();

	// Number of seasons required for constructing and upgrading buildings...
	private Dictionary<SpaceCenterBuildingsType, List<int>> _numSeasonsConstructingAndUpgrading =
		new Dictionary<SpaceCenterBuildingsType, List<int>>();

	// Costs for constructing and upgrading buildings...
	private Dictionary<SpaceCenterBuildingsType, List<int>> _constructionAndUpgradeCosts =
		new Dictionary<SpaceCenterBuildingsType, List<int>>();

	// Maintenance costs per season, per each building, per each level...
	private Dictionary<SpaceCenterBuildingsType, List<int>> _maintenanceCosts =
		new Dictionary<SpaceCenterBuildingsType, List<int>>();

	// Contains the max state index number for each building 
	private Dictionary<SpaceCenterBuildingsType, int> _maxStateIndexNumbers =
		new Dictionary<SpaceCenterBuildingsType, int>();


	/// <summary>
	/// Eleven buildings; Farground and ForegroundC appear only in this list.
	/// </summary>
	public static SpaceCenterBuildingsType[] SpaceCenterBuildingsNASA =
		new SpaceCenterBuildingsType[] {
			SpaceCenterBuildingsType.AstronautCenter,
			SpaceCenterBuildingsType.Farground,
			SpaceCenterBuildingsType.ForegroundA,
			SpaceCenterBuildingsType.ForegroundB,
			SpaceCenterBuildingsType.ForegroundC,
			SpaceCenterBuildingsType.Headquarters,
			SpaceCenterBuildingsType.MissionControl,
			SpaceCenterBuildingsType.Museum,
			SpaceCenterBuildingsType.PAO,
			SpaceCenterBuildingsType.SETCenter,
			SpaceCenterBuildingsType.VehicleAssemblyBuilding };

	/// <summary>
	/// Ten buildings; Airport, Foreground and Observatory appear only in this list.
	/// </summary>
	public static SpaceCenterBuildingsType[] SpaceCenterBuildingsGSA =
		new SpaceCenterBuildingsType[] {
			SpaceCenterBuildingsType.Airport,
			SpaceCenterBuildingsType.AstronautCenter,
			SpaceCenterBuildingsType.Foreground,
			SpaceCenterBuildingsType.Headquarters,
			SpaceCenterBuildingsType.MissionControl,
			SpaceCenterBuildingsType.Museum,
			SpaceCenterBuildingsType.Observatory,
			SpaceCenterBuildingsType.PAO,
			SpaceCenterBuildingsType.SETCenter,
			SpaceCenterBuildingsType.VehicleAssemblyBuilding };
	
	/// <summary>
	/// Nine buildings, the smallest of the three lists.
	/// </summary>
	public static SpaceCenterBuildingsType[] SpaceCenterBuildingsSoviet =
		new SpaceCenterBuildingsType[] {
			SpaceCenterBuildingsType.AstronautCenter,
			SpaceCenterBuildingsType.ForegroundA,
			SpaceCenterBuildingsType.ForegroundB,
			SpaceCenterBuildingsType.Headquarters,
			SpaceCenterBuildingsType.MissionControl,
			SpaceCenterBuildingsType.Museum,
			SpaceCenterBuildingsType.PAO,
			SpaceCenterBuildingsType.SETCenter,
			SpaceCenterBuildingsType.VehicleAssemblyBuilding };

	/// <summary>
	/// Shape shared by the four benefit builders below; each gets a starting message and returns it
	/// unchanged for buildings it has no text for.
	/// </summary>
	private delegate string SpaceCenterDescriptionOrUpgradeBenefits(string message, SpaceCenterBuildingsType spaceCenterBuildingType, 
		SpaceComplexDataManager spaceComplexDataManager, GameWorld gameWorld);
	/// <summary>
	/// The position in this array is the current state index used by
	/// GetSpaceCenterDescriptionAndConstructionOrUpgradeBenefits, so it accepts only 0 to 3; entry
	/// 0 describes the level-1 capacity and entries 1 to 3 describe upgrading to the next level.
	/// </summary>
	private static SpaceCenterDescriptionOrUpgradeBenefits[] _spaceCenterDescriptionOrUpgradeBenefitsInner =  new SpaceCenterDescriptionOrUpgradeBenefits[] {
		new SpaceCenterDescriptionOrUpgradeBenefits(GetSpaceCenterConstructionOrUpgradeBenefitsIndex0),
		new SpaceCenterDescriptionOrUpgradeBenefits(GetSpaceCenterConstructionOrUpgradeBenefitsIndex1),
		new SpaceCenterDescriptionOrUpgradeBenefits(GetSpaceCenterConstructionOrUpgradeBenefitsIndex2),
		new SpaceCenterDescriptionOrUpgradeBenefits(GetSpaceCenterConstructionOrUpgradeBenefitsIndex3)
	};

	public SpaceComplexDataManager ()
	{
	}

	/// <summary>
	/// Order matters: the XML tables are loaded before the state table, and the language hook runs
	/// last so any text work sees loaded data. The script and text managers used here are
	/// base-class fields and must already be set.
	/// </summary>
	override public void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel) 
	{
		InitializeSpaceComplexData();

		InitializeMaxStateIndexNumbers();

		UpdateLanguageChange(_textScriptsManagerScriptRef);
	}

	/// <summary>
	/// Clears only the capacity table; this is required before calling Initialize again, because
	/// that table is filled with Add and a repeated key throws. The other tables are cleared by
	/// their own fill methods.
	/// </summary>
	override public void Reset() 
	{
		_maxCapacityPerSpaceComplexBuilding.Clear();
	}

	override public void UpdateLanguageChange(System.Object sender) 
	{
		Debug.Log("Calling SpaceComplexDataManager::UpdateLanguageChange.");

		if (sender is TextScriptsManager)
		{
		}
	}

	private void InitializeSpaceComplexData()
	{
		// The whole XML script is fetched as one string; a malformed document makes LoadXml throw
		// and leaves every table empty.
		string spaceComplexDataString = _dataScriptsManagerScriptRef.GetScript("General Container", "SpaceComplexData",
			ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(spaceComplexDataString);

		XmlNodeList spaceComplexBuildingsLimitNodes = xmlDoc.SelectNodes("SpaceComplexData/SpaceComplexBuildingsLimits/SpaceComplexBuildingLimit");
		foreach(XmlNode spaceComplexBuildingsLimitNode in spaceComplexBuildingsLimitNodes)
		{
			// The XPath selects only elements, so this cast yields an XmlElement for each node.
			XmlElement spaceComplexBuildingsLimitElement = spaceComplexBuildingsLimitNode as XmlElement;

			SpaceComplexBuildingCapacityPerState maxCapacityPerSpaceComplexBuildingPerState = new SpaceComplexBuildingCapacityPerState();

			// A missing BuildingType attribute makes the indexer return null and throws here; an
			// unknown or differently cased name makes Enum.Parse throw.
			string buildingTypeNodeText = spaceComplexBuildingsLimitElement.Attributes["BuildingType"].InnerText;
			SpaceCenterBuildingsType spaceCenterBuildingsType = (SpaceCenterBuildingsType)Enum.Parse(typeof(SpaceCenterBuildingsType), buildingTypeNodeText);

			// Slot 0 is kept at 0, so asking for state 0 always yields zero capacity.
			maxCapacityPerSpaceComplexBuildingPerState.Values[0] = 0;	// Not used...
			// Reads State1 to State4; an absent attribute leaves that state's capacity at 0. For
			// example State1="2" State3="6" gives Values [0, 2, 0, 6, 0].
			for (int stateIndex = 1; stateIndex < SpaceCenterBuildingNumStates; ++stateIndex)
			{
				string stateName = "State" + stateIndex;
				if (spaceComplexBuildingsLimitElement.HasAttribute(stateName))
				{
					maxCapacityPerSpaceComplexBuildingPerState.Values[stateIndex] = int.Parse(spaceComplexBuildingsLimitElement.Attributes[stateName].InnerText);
				}
				else
				{
					maxCapacityPerSpaceComplexBuildingPerState.Values[stateIndex] = 0;
				}
			}

			// Add throws if the XML lists the same building twice, or if this runs again without
			// Reset.
			_maxCapacityPerSpaceComplexBuilding.Add(spaceCenterBuildingsType, 
				maxCapacityPerSpaceComplexBuildingPerState);
		}

		// All three list tables share one parser; only the XPath differs.
		PopulateBuildingConstantsDataStructureFromXmlNode(xmlDoc, _numSeasonsConstructingAndUpgrading,
			"SpaceComplexData/NumSeasonsConstructingAndUpgradingForBuildings/NumSeasonsConstructingAndUpgradingForBuilding");	

		PopulateBuildingConstantsDataStructureFromXmlNode(xmlDoc, _constructionAndUpgradeCosts,
			"SpaceComplexData/ConstructionAndUpgradeCostsForBuildings/ConstructionAndUpgradeCostsForBuilding");	

		PopulateBuildingConstantsDataStructureFromXmlNode(xmlDoc, _maintenanceCosts,
			"SpaceComplexData/MaintenanceCostsForBuildings/MaintenanceCostForBuilding");
	}

	/// <summary>
	/// Buildings set to 0 here have no upgrade states beyond the base one; a building left out
	/// would read as 0 from GetMaxStateIndexNumber.
	/// </summary>
	private void InitializeMaxStateIndexNumbers()
	{
		_maxStateIndexNumbers.Clear();

		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Airport, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.AstronautCenter, 4);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Farground, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Foreground, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.ForegroundA, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.ForegroundB, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.ForegroundC, 0);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Headquarters, 4);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.MissionControl, 4);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Museum, 2);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.Observatory, 1);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.PAO, 2);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.SETCenter, 4);
		_maxStateIndexNumbers.Add (SpaceCenterBuildingsType.VehicleAssemblyBuilding, 3);
	}

	private void PopulateBuildingConstantsDataStructureFromXmlNode(XmlDocument xmlDoc, 
		Dictionary<SpaceCenterBuildingsType, List<int>> dataStructureToPopulate, string xmlNodesPath)
	{
		// Clearing first means a repeated Initialize rebuilds the list instead of appending to it.
		dataStructureToPopulate.Clear();

		XmlNodeList xmlNodes = xmlDoc.SelectNodes(xmlNodesPath);
		foreach(XmlNode xmlNode in xmlNodes)
		{
			XmlElement xmlElement = xmlNode as XmlElement;

			string buildingTypeNodeText = xmlNode.Attributes["BuildingType"].InnerText;
			SpaceCenterBuildingsType spaceCenterBuildingsType = (SpaceCenterBuildingsType)Enum.Parse(typeof(SpaceCenterBuildingsType), buildingTypeNodeText);

			List<int> values;
			// Reuses the list if a building appears again, so a second element for the same
			// building appends its values after the first one's.
			if (!dataStructureToPopulate.TryGetValue(spaceCenterBuildingsType, out values))
			{
				values = new List<int>();
				dataStructureToPopulate.Add(spaceCenterBuildingsType, values);
			}

			// Attributes are read as Value1, Value2, ... and the loop stops at the first missing
			// number. For example Value1="2" Value2="3" Value4="5" yields [2, 3]; Value4 is never
			// reached.
			int index = 1;
			while (true)
			{
				string valueString = "Value" + index.ToString();
				if (xmlElement.HasAttribute(valueString))
				{
					// int.Parse throws on text that is not a whole number, which aborts the whole
					// load.
					int value = int.Parse(xmlNode.Attributes[valueString].InnerText);
					values.Add (value);
				}
				else
				{
					break;
				}
				++index;
			}
		}
	}

	/// <summary>
	/// Returns 0 for a negative state or for a building with no limits entry. A state of 5 or more
	/// passes the check and makes the array index throw.
	/// </summary>
	public int GetMaxCapacityForSpaceComplexBuilding(SpaceCenterBuildingsType spaceCenterBuildingType, int buildingState)
	{
		SpaceComplexBuildingCapacityPerState maxCapacityPerSpaceComplexBuildingPerState;
		if (buildingState >= 0 &&
			_maxCapacityPerSpaceComplexBuilding.TryGetValue(spaceCenterBuildingType, out maxCapacityPerSpaceComplexBuildingPerState))
		{
			return maxCapacityPerSpaceComplexBuildingPerState.Values[buildingState];
		}

		return 0;
	}

	/// <summary>
	/// States 0 to 3 map to NA, Light, Medium and Heavy. Any other value, such as 4 or -1, matches
	/// no case and keeps the Light default.
	/// </summary>
	public MissionComponent.RocketTypeT GetMaxRocketTypeSupportedByVAB(int vabBuildingState)
	{
		MissionComponent.RocketTypeT rocketTypeSupported = MissionComponent.RocketTypeT.Light;
		
		switch (vabBuildingState)
		{
		case 0:
			rocketTypeSupported = MissionComponent.RocketTypeT.NA;
			break;
			
		case 1:
			rocketTypeSupported = MissionComponent.RocketTypeT.Light;
			break;
			
		case 2:
			rocketTypeSupported = MissionComponent.RocketTypeT.Medium;
			break;
			
		case 3:
			rocketTypeSupported = MissionComponent.RocketTypeT.Heavy;
			break;
		}
		return rocketTypeSupported;		
	}

	/// <summary>
	/// Only AstronautCenter, MissionControl and SETCenter map to staff types; every other building
	/// returns INVALID.
	/// </summary>
	public static PersonnelManager.EmployeeTypeT SpaceCenterBuildingToEmployeeType(SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		PersonnelManager.EmployeeTypeT employeeType = PersonnelManager.EmployeeTypeT.INVALID;
		
		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			employeeType = PersonnelManager.EmployeeTypeT.ASTRONAUTS;
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			employeeType = PersonnelManager.EmployeeTypeT.MISSIONCONTROL;			
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			employeeType = PersonnelManager.EmployeeTypeT.SET;			
			break;
		}

		return employeeType;
	}

	// Get the UI text associated with a particular space center building type...
	public static string SpaceCenterBuildingTypeToString(GameWorld gameWorld, SpaceAgencyT spaceAgency, SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		string spaceCenterBuildingTypeString = string.Empty;

		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			// The text key includes the agency name, so the astronaut center's label can differ
			// between agencies.
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT_CENTER-" + spaceAgency.ToString());
			break;

		case SpaceCenterBuildingsType.Headquarters:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("HQ");
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("MISSION_CONTROL_CENTER");
			break;
			
		case SpaceCenterBuildingsType.Museum:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("MUSEUM");
			break;
			
		case SpaceCenterBuildingsType.Observatory:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("OBSERVATORY");
			break;
			
		case SpaceCenterBuildingsType.PAO:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("PUBLIC_AFFAIRS_OFFICE");
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("SET_CENTER");
			break;

		case SpaceCenterBuildingsType.VehicleAssemblyBuilding:
			spaceCenterBuildingTypeString = gameWorld.GetCommonGameWorldOrUIString("VEHICLE_ASSEMBLY_BUILDING");
			break;
		}
		// Airport, Farground and all Foreground types have no case, so they return an empty
		// string.
		return spaceCenterBuildingTypeString;		
	}

	/// <summary>
	/// The list is indexed by the current state, so state 0 reads Value1 from the XML. An index at
	/// or past the list's length throws ArgumentOutOfRangeException instead of returning 0.
	/// </summary>
	public int GetNumSeasonsForConstructionAndUpgrading(SpaceCenterBuildingsType spaceCenterBuildingType, int currentStateIndexNumber)
	{
		List<int> numSeasonsForConstructionOrUpgradeOfBuilding;
		if (_numSeasonsConstructingAndUpgrading.TryGetValue(spaceCenterBuildingType, out numSeasonsForConstructionOrUpgradeOfBuilding))
		{
			return numSeasonsForConstructionOrUpgradeOfBuilding[currentStateIndexNumber];
		}

		Debug.LogError("Cannot find the number of seasons for construction and upgrade for building: " + spaceCenterBuildingType.ToString());

		return 0;
	}

	/// <summary>
	/// Same indexing as the seasons lookup: state 0 reads Value1, and an index past the list's
	/// length throws.
	/// </summary>
	public int GetConstructionAndUpgradeCosts(SpaceCenterBuildingsType spaceCenterBuildingType, int currentStateIndexNumber)
	{
		List<int> constructionAndUpgradeCostForBuilding;
		if (_constructionAndUpgradeCosts.TryGetValue(spaceCenterBuildingType, out constructionAndUpgradeCostForBuilding))
		{
			return constructionAndUpgradeCostForBuilding[currentStateIndexNumber];
		}
		
		Debug.LogError("Cannot find the cost for construction and upgrade for building: " + spaceCenterBuildingType.ToString());
		
		return 0;
	}

	/// <summary>
	/// Unlike the two lookups above, a missing building returns 0 without logging an error.
	/// </summary>
	public int GetMaintenanceCosts(SpaceCenterBuildingsType spaceCenterBuildingType, int currentStateIndexNumber)
	{
		List<int> maintenanceCostForBuilding;
		if (_maintenanceCosts.TryGetValue(spaceCenterBuildingType, out maintenanceCostForBuilding))
		{
			return maintenanceCostForBuilding[currentStateIndexNumber];
		}

		return 0;
	}

	/// <summary>
	/// TryGetValue sets the output to 0 when the key is absent, so an unknown building reports a
	/// maximum state index of 0.
	/// </summary>
	public int GetMaxStateIndexNumber(SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		int maxStateIndexNumber;
		_maxStateIndexNumbers.TryGetValue(spaceCenterBuildingType, out maxStateIndexNumber);

		return maxStateIndexNumber;
	}

	/// <summary>
	/// The description always comes first, followed by the benefit text for the current state. The
	/// builder receives an empty starting message, so buildings it has no case for add nothing
	/// after the description's newline. A state index of 4 or more throws here.
	/// </summary>
	public static string GetSpaceCenterDescriptionAndConstructionOrUpgradeBenefits(GameWorld gameWorld, SpaceCenterBuildingsType spaceCenterBuildingType,
		int currentStateIndexNumber, SpaceComplexDataManager spaceComplexDataManager, SpaceAgencyT spaceAgency)
	{
		string message = GetSpaceCenterDescription(gameWorld, spaceAgency, spaceCenterBuildingType);
		message += _spaceCenterDescriptionOrUpgradeBenefitsInner[currentStateIndexNumber](string.Empty, spaceCenterBuildingType, spaceComplexDataManager, gameWorld);

		return message;
	}

	/// <summary>
	/// Airport, Farground and the Foreground types have no case, so for them this returns just the
	/// newline.
	/// </summary>
	private static string GetSpaceCenterDescription(GameWorld gameWorld, SpaceAgencyT spaceAgency, SpaceCenterBuildingsType spaceCenterBuildingType)
	{
		string message = string.Empty;

		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:			
			// Puts the agency-specific building name in quotes between two other localized pieces.
			message = gameWorld.GetCommonGameWorldOrUIString("THE") + " '" + gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT_CENTER-" + spaceAgency.ToString()) + "' " + 
				gameWorld.GetCommonGameWorldOrUIString("ASTRO_CENTER_DESCR");
			break;

		case SpaceCenterBuildingsType.Headquarters:
			message = gameWorld.GetCommonGameWorldOrUIString("HQ_DESCR");
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			message = gameWorld.GetCommonGameWorldOrUIString("MCC_DESCR");
			break;
			
		case SpaceCenterBuildingsType.Museum:
			message = gameWorld.GetCommonGameWorldOrUIString("MUSEUM_DESCR");
			break;
			
		case SpaceCenterBuildingsType.Observatory:
			message = gameWorld.GetCommonGameWorldOrUIString("OBSERVATORY_DESCR");
			break;
			
		case SpaceCenterBuildingsType.PAO:
			message = gameWorld.GetCommonGameWorldOrUIString("PAO_CENTER");
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("SET_CENTER_DESCR");
			break;
			
		case SpaceCenterBuildingsType.VehicleAssemblyBuilding:
			message = gameWorld.GetCommonGameWorldOrUIString("VAB_DESCR");
			break;
		}
		
		// The newline is added in every case and separates the description from the benefit text.
		return message + "\n";
	}

	// Benefits at existing level
	private static string GetSpaceCenterConstructionOrUpgradeBenefitsIndex0(string message, SpaceCenterBuildingsType spaceCenterBuildingType, SpaceComplexDataManager spaceComplexDataManager, GameWorld gameWorld)
	{
		// At state 0 the text quotes the state-1 capacity for the three buildings that have a
		// case; the others return the empty message they were given.
		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("ASTRO_CENTER_UPGR_DESCR_0") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 1).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("ASTRO_CENTER_UPGR_DESCR_0B");
			break;

		case SpaceCenterBuildingsType.Headquarters:
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			message = gameWorld.GetCommonGameWorldOrUIString("MCC_UPGR_DESCR_0") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 1).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("MCC_UPGR_DESCR_0B");
			break;
			
		case SpaceCenterBuildingsType.Museum:
		case SpaceCenterBuildingsType.Observatory:
		case SpaceCenterBuildingsType.PAO:
		case SpaceCenterBuildingsType.SETCenter:
			break;
			
		case SpaceCenterBuildingsType.VehicleAssemblyBuilding:
			message = gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESCR_0") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 1).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESCR_0B");
			break;
		}

		return message;
	}

	// Benefits for constructing / upgrading to Level 1
	private static string GetSpaceCenterConstructionOrUpgradeBenefitsIndex1(string message, SpaceCenterBuildingsType spaceCenterBuildingType, SpaceComplexDataManager spaceComplexDataManager, GameWorld gameWorld)
	{
		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			// The agency in this key comes from the player on the game world, not from the agency
			// passed to the outer method, which is not handed to the builders.
			message = gameWorld.GetCommonGameWorldOrUIString("UPGRADING_THE") + " '" + gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT_CENTER-" + gameWorld.GamePlayerScriptRef.Player.SpaceAgency.ToString()) + "' " +
				gameWorld.GetCommonGameWorldOrUIString("TO_LEVEL_2_WILL_ALLOW_YOU") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 2).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;

		case SpaceCenterBuildingsType.Headquarters:
			// Quotes both the state-1 and the state-2 capacity, showing the current limit next to
			// the upgraded one.
			message = gameWorld.GetCommonGameWorldOrUIString("BASIC_HQ_SUPPORTS") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 1).ToString() + " " +
				gameWorld.GetCommonGameWorldOrUIString("CONCURRENT_PGMS_UPGRADING_IT") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 2).ToString() + " " +
				gameWorld.GetCommonGameWorldOrUIString("CONCURRENT_PGMS") + ".";
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			message = gameWorld.GetCommonGameWorldOrUIString("MCC_UPGR_DESCR_1") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 2).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("MEMBERS") + ".";
			break;
			
		case SpaceCenterBuildingsType.Museum:
		case SpaceCenterBuildingsType.Observatory:
		case SpaceCenterBuildingsType.PAO:
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			// Like the headquarters text, this quotes both the state-1 and the state-2 capacity.
			message = gameWorld.GetCommonGameWorldOrUIString("SET_UPGR_DESCR_1") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 1).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("SET_UPGR_DESCR_1B") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 2).ToString() + " " + gameWorld.GetCommonGameWorldOrUIString("SET_UPGR_DESCR_1C") + ".";
			break;
		
		case SpaceCenterBuildingsType.VehicleAssemblyBuilding:
			message = gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESCR_1") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 2).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESCR_1B") + ".";
			break;
		}
		
		return message;
	}

	// Benefits for constructing / upgrading to Level 2
	private static string GetSpaceCenterConstructionOrUpgradeBenefitsIndex2(string message, SpaceCenterBuildingsType spaceCenterBuildingType, SpaceComplexDataManager spaceComplexDataManager, GameWorld gameWorld)
	{
		// Each case quotes the state-3 capacity, the limit after the upgrade from state 2.
		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("ASTRO_CENTER_UPGR_DESCR_2") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 3).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;

		case SpaceCenterBuildingsType.Headquarters:
			message = gameWorld.GetCommonGameWorldOrUIString("HQ_UPGR_DESCR_2") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 3).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("HQ_UPGR_DESCR_2B") + ".";
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			message = gameWorld.GetCommonGameWorldOrUIString("MCC_UPGR_DESCR_2") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 3).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;
			
		case SpaceCenterBuildingsType.Museum:
		case SpaceCenterBuildingsType.Observatory:
		case SpaceCenterBuildingsType.PAO:
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("SET_UPGR_DESCR_2") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 3).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;
		
		case SpaceCenterBuildingsType.VehicleAssemblyBuilding:
			// Reuses the closing text key from the state-1 builder.
			message = gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESC_2") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 3).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("VAB_UPGR_DESCR_1B") + ".";
			break;
		}
		
		return message;
	}

	// Benefits for constructing / upgrading to Level 3
	private static string GetSpaceCenterConstructionOrUpgradeBenefitsIndex3(string message, SpaceCenterBuildingsType spaceCenterBuildingType, SpaceComplexDataManager spaceComplexDataManager, GameWorld gameWorld)
	{
		// Only four buildings have text at this state, each quoting the state-4 capacity; any
		// other building, including the vehicle assembly building, returns the empty message.
		switch (spaceCenterBuildingType)
		{
		case SpaceCenterBuildingsType.AstronautCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("ASTRO_CENTER_UPGR_DESCR_3") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 4).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;
			
		case SpaceCenterBuildingsType.Headquarters:
			// Reuses the closing text key from the state-2 headquarters text.
			message = gameWorld.GetCommonGameWorldOrUIString("HQ_UPGR_DESCR_3") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 4).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("HQ_UPGR_DESCR_2B") + ".";
			break;
			
		case SpaceCenterBuildingsType.MissionControl:
			message = gameWorld.GetCommonGameWorldOrUIString("MCC_UPGR_DESCR_3") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 4).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;
			
		case SpaceCenterBuildingsType.SETCenter:
			message = gameWorld.GetCommonGameWorldOrUIString("SET_UPGR_DESCR_3") + " " + spaceComplexDataManager.GetMaxCapacityForSpaceComplexBuilding(spaceCenterBuildingType, 4).ToString() + " " + 
				gameWorld.GetCommonGameWorldOrUIString("EMPLOYEES_LOWERCASE") + ".";
			break;
		}
		
		return message;
	}
}
