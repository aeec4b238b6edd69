/*
 * Holds one mission component's fixed data (costs, mass, payload per destination, R&D caps) and
 * its changing state (reliability, usage counts, four slots of assigned SET employee IDs), and
 * writes only the changing state to XML attributes and reads it back. Reliability has three linked
 * values: the CurrReliability setter raises a high-water mark, MaxRDReliability reports the larger
 * of that mark and the R&D cap, and ModifyCurrReliability clamps at
 * InitialReliabilityWithRelTransfer. LoadData restores only the saved attributes, so the fixed
 * fields, including _initialReliability used as a fallback, are expected to be set on the instance
 * before it runs. The smaller classes are plain records: a reliability before/after snapshot, a
 * component's part in a launch, and a list of upgrade result entries saved as child elements.
 */
using System.Collections.Generic;
using System;
using System.Xml;

/// <summary>
/// Instances are built either empty (all SET slots set to -1) or as a copy of another instance
/// through the copy constructor.
/// </summary>
public class MissionComponent
{
		// Constants.
	public enum RDAssignmentStateT
	{
		/// <summary>
		/// Being 0, this is the default value of _RDassignmentState, so a new component starts
		/// unassigned until a SET employee is assigned.
		/// </summary>
		RD_STATE_UNASSIGNED = 0,
		RD_STATE_ASSIGNED
	}

	public enum RocketTypeT
	{
		/// <summary>
		/// NA is -1, so Light, Medium and Heavy take the values 0, 1 and 2.
		/// </summary>
		NA = -1,
		Light,
		Medium,
		Heavy
	}

	/// <summary>
	/// Sizes _assignedSETEmployeesIDs, so valid slot indices are 0 to 3; RemoveSETEmployee also
	/// uses this value to mean that no slot matched.
	/// </summary>
	public const int AssignedSETEmployeesNumSlots = 4;



		// Parameters.
	private string _ID;
	private ProgramCategoryGroupIDT _programCategoryGroupID;
	private string _nameStringID;
	private string _name;
	private string _descriptionStringID;
	private string _description;
	private string _historicFact;
	private float _creationCost;
	private float _maintenanceCost;
	private float _unitCost;
	private SETEmployee.SETEmployeeSkillT _associatedSETSkill;
	private float _initialReliability;
	/// <summary>
	/// Floor for ModifyCurrReliability: any change that would leave the current reliability at or
	/// below this value is clamped to it.
	/// </summary>
	private float _initialReliabilityWithRelTransfer;
	private float _currReliability;
	private float _maxReliability;		// Capped by technology level.
	private float _maxRDReliability;	// Capped by manual setting.
	/// <summary>
	/// High-water mark raised only by the CurrReliability setter; MaxRDReliability never reports
	/// less than this.
	/// </summary>
	private float _maxReliabilityReached;
	private bool _isActive;				// Can be set active or inactive by the player.
	private float _rdDifficultyFactor;
	private SpaceAgencyT _spaceAgency;
	/// <summary>
	/// One maximum amount per R&amp;D level, indexed by the integer value of
	/// MissionComponentRDLevelT; an index outside 0 to 3 throws IndexOutOfRangeException.
	/// </summary>
	private float[] _RDLevelMaxAmount = new float[4];
	private RocketTypeT _rocketType;
	private float _mass;
	private float _payloadToSubOrbital;
	private float _payloadToLEO;
	private float _payloadToTLI;
	private float _payloadToTPI;
	private int _numberOfTimesUsed;
	private int _numberOfTimesUsedSuccess;
	private int _numberOfTimesUsedMinorGlitch;
	private int _numberOfTimesNeutral;
	private int _numberOfTimesUsedFailed;
	private int _numberOfTimesPurchased;
	/// <summary>
	/// -1 marks an empty slot; every other value is taken as an assigned SET employee ID.
	/// </summary>
	private int[] _assignedSETEmployeesIDs = new int[AssignedSETEmployeesNumSlots];
	/// <summary>
	/// Set to ASSIGNED by AssignSETEmployeeID and recomputed from the slots by
	/// RemoveSETEmployeeFromSlot.
	/// </summary>
	private RDAssignmentStateT _RDassignmentState;



		// Members.
	// Constructors.
	public MissionComponent()
	{
		// No SET employee assigned at first.
		for(int assignedSETEmployeesIDIndex = 0; assignedSETEmployeesIDIndex < _assignedSETEmployeesIDs.Length; assignedSETEmployeesIDIndex++)
			_assignedSETEmployeesIDs[assignedSETEmployeesIDIndex] = -1;
	}

	/// <summary>
	/// Copies the source field by field; both arrays are copied element by element so the new
	/// instance never shares an array with the source.
	/// </summary>
	public MissionComponent(MissionComponent missionComponent)
	{
		_ID = missionComponent._ID;
		_programCategoryGroupID = missionComponent._programCategoryGroupID;
		_nameStringID = missionComponent._nameStringID;
		_name = missionComponent._name;
		_descriptionStringID = missionComponent._descriptionStringID;
		_description = missionComponent._description;
		_creationCost = missionComponent._creationCost;
		_maintenanceCost = missionComponent._maintenanceCost;
		_unitCost = missionComponent._unitCost;
		_associatedSETSkill = missionComponent._associatedSETSkill;
		_initialReliability = missionComponent._initialReliability;
		_initialReliabilityWithRelTransfer = missionComponent._initialReliabilityWithRelTransfer;
		_currReliability = missionComponent._currReliability;
		_maxReliability = missionComponent._maxReliability;
		_maxRDReliability = missionComponent._maxRDReliability;
		_maxReliabilityReached = missionComponent._maxReliabilityReached;
		_isActive = missionComponent._isActive;
		_rdDifficultyFactor = missionComponent._rdDifficultyFactor;
		_spaceAgency = missionComponent._spaceAgency;

		// Copying element by element instead of assigning the array keeps later
		// SetRDLevelMaxAmount calls on one instance from changing the other.
		for(int rdLevelIndex = 0; rdLevelIndex < _RDLevelMaxAmount.Length; rdLevelIndex++)
			_RDLevelMaxAmount[rdLevelIndex] = missionComponent._RDLevelMaxAmount[rdLevelIndex];

		_rocketType = missionComponent._rocketType;
		_mass = missionComponent._mass;
		_payloadToSubOrbital = missionComponent._payloadToSubOrbital;
		_payloadToLEO = missionComponent._payloadToLEO;
		_payloadToTLI = missionComponent._payloadToTLI;
		_payloadToTPI = missionComponent._payloadToTPI;
		_numberOfTimesUsed = missionComponent._numberOfTimesUsed;
		_numberOfTimesUsedSuccess = missionComponent._numberOfTimesUsedSuccess;
		_numberOfTimesUsedMinorGlitch = missionComponent._numberOfTimesUsedMinorGlitch;
		_numberOfTimesNeutral = missionComponent._numberOfTimesNeutral;
		_numberOfTimesUsedFailed = missionComponent._numberOfTimesUsedFailed;
		_numberOfTimesPurchased = missionComponent._numberOfTimesPurchased;

		for(int assignedSETEmployeesIDIndex = 0; assignedSETEmployeesIDIndex < _assignedSETEmployeesIDs.Length; assignedSETEmployeesIDIndex++)
			_assignedSETEmployeesIDs[assignedSETEmployeesIDIndex] = missionComponent._assignedSETEmployeesIDs[assignedSETEmployeesIDIndex];

		_RDassignmentState = missionComponent._RDassignmentState;
	}


	// Getters and Setters.
    // ID.
    public string ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    // programCategoryID.
    public ProgramCategoryGroupIDT ProgramCategoryGroupID
    {
        get { return _programCategoryGroupID; }
        set { _programCategoryGroupID = value; }
    }

    // nameStringID.
    public string NameStringID
    {
        get { return _nameStringID; }
        set { _nameStringID = value; }
    }

    // name.
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    // descriptionStringID.
    public string DescriptionStringID
    {
        get { return _descriptionStringID; }
        set { _descriptionStringID = value; }
    }

    // description.
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    // historicFact.
    public string HistoricFact
    {
        get { return _historicFact; }
        set { _historicFact = value; }
    }

    // CreationCost.
    public float CreationCost
    {
        get { return _creationCost; }
        set { _creationCost = value; }
    }

    // MaintenanceCost.
    public float MaintenanceCost
    {
        get { return _maintenanceCost; }
        set { _maintenanceCost = value; }
    }

    // UnitCost.
    public float UnitCost
    {
        get { return _unitCost; }
        set { _unitCost = value; }
    }

    // AssociatedSETSkill.
    public SETEmployee.SETEmployeeSkillT AssociatedSETSkill
    {
        get { return _associatedSETSkill; }
        set { _associatedSETSkill = value; }
    }

    // InitialReliability.
    public float InitialReliability
    {
        get { return _initialReliability; }
        set { _initialReliability = value; }
    }

    // InitialReliabilityWithRelTransfer.
    public float InitialReliabilityWithRelTransfer
    {
        get { return _initialReliabilityWithRelTransfer; }
        set { _initialReliabilityWithRelTransfer = value; }
    }

    // CurrReliability.
    public float CurrReliability
    {
		get { return _currReliability; }
		// The setter never lowers the high-water mark: with a mark of 0.8, setting 0.7 leaves it
		// at 0.8, while setting 0.9 raises it to 0.9.
		set 
		{ 
			_currReliability = value;

			// Keep track of max reliability reached up to that point.
			if(_currReliability > _maxReliabilityReached)
				_maxReliabilityReached = _currReliability;
		}
    }

	// Modify the current reliability by applying to it a given delta in reliability.
	// If modifying the current reliability causes the latter to go below the corresponding minimum initial reliability,
	// the latter is raised to that minimum.
	// Returns the actual applied delta in reliability.
	public float ModifyCurrReliability(float reliabilityDelta)
	{
		// Apply the change in reliability.
		float reliabilityDeltaApplied = reliabilityDelta;
		// Kept so the applied delta can be worked out from the starting value when the result has
		// to be clamped.
		float initialCurrReliability = _currReliability;
		// Writes the field directly, not through the CurrReliability setter, so an increase made
		// here does not raise _maxReliabilityReached.
		_currReliability += reliabilityDelta;

		// Verify that the resulting current reliability is above the minimum initial reliability. 
		// If not, restrict it to that minimum.
		if(_currReliability <= _initialReliabilityWithRelTransfer)
		{
			// Example: current 0.6, floor 0.5, delta -0.3 gives 0.3, which is at or below 0.5, so
			// the applied delta becomes -(0.6 - 0.5) = -0.1 and current becomes 0.5. If current
			// already starts below the floor, say 0.4 with delta +0.05, the result 0.45 is still
			// clamped and the applied delta is +0.1.
			reliabilityDeltaApplied = -(initialCurrReliability - _initialReliabilityWithRelTransfer);
			_currReliability = _initialReliabilityWithRelTransfer; 
		}

		// Callers can compare this with the requested delta to see how much of the change was
		// actually made.
		return reliabilityDeltaApplied; 
	}

    // MaxReliability.
    public float MaxReliability
    {
        get { return _maxReliability; }
		set { _maxReliability = value; }
    }

	// This function returns the max reliability capped by the max reliability set by the R and D activity 
	// and the max reliability reached by the current reliability.
    public float MaxRDReliability
    {
		// Example: a cap of 0.7 and a reached mark of 0.85 return 0.85, so reading the value after
		// setting it can give more than was set.
		get { return Math.Max(_maxRDReliability, _maxReliabilityReached); }
		set { _maxRDReliability = value; }
	}

	// This function returns the max reliability reached by the current reliability.
	public float MaxReliabilityReached
	{
		get { return _maxReliabilityReached; }
		set { _maxReliabilityReached = value; }
	}

    // IsActive.
    public bool IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    // RDDifficultyFactor.
    public float RDDifficultyFactor
    {
        get { return _rdDifficultyFactor; }
        set { _rdDifficultyFactor = value; }
    }

    // spaceAgency.
    public SpaceAgencyT SpaceAgency
    {
        get { return _spaceAgency; }
        set { _spaceAgency = value; }
    }

	// RDLevelMaxAmount.
	public float GetRDLevelMaxAmount(MissionComponentRDLevelT MsnCmpRDLevel)
	{
		// The enum value is cast straight to an index, with no range check beyond the array's own
		// bounds.
		return _RDLevelMaxAmount[(int)MsnCmpRDLevel];
	}

	public void SetRDLevelMaxAmount(MissionComponentRDLevelT MsnCmpRDLevel, float Amount)
	{
		_RDLevelMaxAmount[(int)MsnCmpRDLevel] = Amount;
	}

	// RocketType.
	public RocketTypeT RocketType
	{
		get { return _rocketType; }
		set { _rocketType = value; }
	}

    // Mass.
    public float Mass
    {
        get { return _mass; }
        set { _mass = value; }
    }

    // PayloadToSubOrbital.
    public float PayloadToSubOrbital
    {
        get { return _payloadToSubOrbital; }
        set { _payloadToSubOrbital = value; }
    }

    // PayloadToLEO.
    public float PayloadToLEO
    {
        get { return _payloadToLEO; }
        set { _payloadToLEO = value; }
    }

    // Payload to TLI.
    public float PayloadToTLI
    {
        get { return _payloadToTLI; }
        set { _payloadToTLI = value; }
    }

    // PayloadToTPI.
    public float PayloadToTPI
    {
        get { return _payloadToTPI; }
        set { _payloadToTPI = value; }
    }

	// GetMaxPayloadSupported() - Retrieve the maximum payload supported by this mission
	// component on a given launch.
	public float GetMaxPayloadSupported(LaunchInformation.LaunchTypeT launchType)
	{
		// Stays 0 for INVALID and NA, and for high-reliability launches the component cannot
		// support.
		float maxPayloadSupported = 0.0f;
		
		// Verify that high reliability launches are supported for that particular 
		// mission component.
		bool isSuperfluousLaunchType = true;
		// Only classifies the launch type: the four _HR values count as high-reliability, every
		// other value does not.
		switch(launchType)
		{
		case LaunchInformation.LaunchTypeT.SUBORBITAL_HR:	
		case LaunchInformation.LaunchTypeT.LEO_HR: 			
		case LaunchInformation.LaunchTypeT.TLI_HR:  			
		case LaunchInformation.LaunchTypeT.TPI_HR: 			
			isSuperfluousLaunchType = true;
			break;
		default:
			isSuperfluousLaunchType = false;
			break;
		}

		// A component whose associated SET skill is NONE supports no payload on any
		// high-reliability launch; for example, LEO_HR then returns 0 even if PayloadToLEO is 500.
		if(isSuperfluousLaunchType && (_associatedSETSkill == SETEmployee.SETEmployeeSkillT.NONE))
		{
			maxPayloadSupported = 0.0f;
		}

		else
		{	
			// Each high-reliability type reads the same payload field as its base type, so TLI and
			// TLI_HR both return PayloadToTLI; INVALID matches no case and keeps 0.
			switch(launchType)
			{
				case LaunchInformation.LaunchTypeT.NA:				maxPayloadSupported = 0.0f;				break;
				case LaunchInformation.LaunchTypeT.SUBORBITAL:		
				case LaunchInformation.LaunchTypeT.SUBORBITAL_HR:	maxPayloadSupported = PayloadToSubOrbital; break;
				case LaunchInformation.LaunchTypeT.LEO:
				case LaunchInformation.LaunchTypeT.LEO_HR: 			maxPayloadSupported = PayloadToLEO; 		break;
				case LaunchInformation.LaunchTypeT.TLI:
				case LaunchInformation.LaunchTypeT.TLI_HR:  		maxPayloadSupported = PayloadToTLI; 		break;
				case LaunchInformation.LaunchTypeT.TPI:
				case LaunchInformation.LaunchTypeT.TPI_HR: 			maxPayloadSupported = PayloadToTPI; 		break;
			}
		}

		return maxPayloadSupported;
	}

    // NumberOfTimesUsed & NumberOfTimesUsedSuccess & NumberOfTimesUsedMinorGlitch & NumberOfTimesUsedFailed.
    public int NumberOfTimesUsed
    {
        get { return _numberOfTimesUsed; }
        set { _numberOfTimesUsed = value; }
    }
    public int NumberOfTimesUsedSuccess
    {
        get { return _numberOfTimesUsedSuccess; }
        set { _numberOfTimesUsedSuccess = value; }
    }
    public int NumberOfTimesUsedMinorGlitch
    {
        get { return _numberOfTimesUsedMinorGlitch; }
        set { _numberOfTimesUsedMinorGlitch = value; }
    }
	public int NumberOfTimesNeutral
	{
		get { return _numberOfTimesNeutral; }
		set { _numberOfTimesNeutral = value; }
	}
    public int NumberOfTimesUsedFailed
    {
        get { return _numberOfTimesUsedFailed; }
        set { _numberOfTimesUsedFailed = value; }
    }
    public int NumberOfTimesPurchased
    {
        get { return _numberOfTimesPurchased; }
        set { _numberOfTimesPurchased = value; }
    }

	// Assigned SET employee.
	public void AssignSETEmployeeID(int slot, int SETEmployeeID)
	{
		// Overwrites whatever ID the slot held and marks the component ASSIGNED whatever ID is
		// passed, including -1.
		_assignedSETEmployeesIDs[slot] = SETEmployeeID;
		_RDassignmentState = RDAssignmentStateT.RD_STATE_ASSIGNED;
	}

	public void RemoveSETEmployeeFromSlot(int slot)
	{
		// Clearing the slot before the scan below makes sure it does not count as still assigned.
		_assignedSETEmployeesIDs[slot] = -1;

		// Starts from UNASSIGNED and switches to ASSIGNED as soon as any slot holds an ID other
		// than -1, so the state matches the slots after every removal.
		_RDassignmentState = RDAssignmentStateT.RD_STATE_UNASSIGNED;
		foreach(int assignedSETEmployeeID in _assignedSETEmployeesIDs)
		{
			if(assignedSETEmployeeID != -1)
			{
				_RDassignmentState = RDAssignmentStateT.RD_STATE_ASSIGNED;
				break;
			}		
		}
	}

	public void RemoveSETEmployee(int SETEmployeeID)
	{
		// Linear search over the slots; a loop ending at AssignedSETEmployeesNumSlots means no
		// slot held the ID, and then nothing changes. When the ID appears in more than one slot,
		// only the first one is cleared.
		int slotRemoved = 0;

		// Find the slot to remove.
		for(; slotRemoved < AssignedSETEmployeesNumSlots; slotRemoved++)
		{
			if(_assignedSETEmployeesIDs[slotRemoved] == SETEmployeeID)
				break;
		}

		// Remove the given SET employee.
		if(slotRemoved != AssignedSETEmployeesNumSlots)
			RemoveSETEmployeeFromSlot(slotRemoved);
	}

	public int GetAssignedSETEmployeeID(int slot)
	{
		// Returns -1 for an empty slot; a slot outside 0 to 3 throws IndexOutOfRangeException.
		return _assignedSETEmployeesIDs[slot];
	}

	public int GetNumAssignedSETEmployees()
	{
		// Counted from the slots themselves, not from _RDassignmentState.
		int numSETEmployeesAssigned = 0;

		for(int assignedSETEmployeesIDIndex = 0; assignedSETEmployeesIDIndex < AssignedSETEmployeesNumSlots; assignedSETEmployeesIDIndex++)
		{
			if(_assignedSETEmployeesIDs[assignedSETEmployeesIDIndex] != -1)
				numSETEmployeesAssigned++;
		}

		return numSETEmployeesAssigned;
	}

	// RDAssignmentState.
	public RDAssignmentStateT RDAssignmentState
	{
		get { return _RDassignmentState; }
		set { _RDassignmentState = value; }
	}

    // toString Method.
    public override string ToString()
    {
        // Text for display or logging, one labelled field per line and a blank line at the end.
        string toReturn = "ID: " + _ID + "\n";
        toReturn += "Name: " + _name + "\n";
        toReturn += "Description: " + _description + "\n";
        toReturn += "Category group kind: " + _programCategoryGroupID + "\n";
        toReturn += "RD Assignment state: " + _RDassignmentState.ToString() + "\n";
        toReturn += "\n";

        return toReturn;
    }

    // Save/Load.
    public XmlElement SaveData(XmlDocument doc)
    {
        // Only the changing state is written; name, costs, mass, payloads and R&D caps are left
        // out and must come from elsewhere when loading.
        XmlElement xmlElMissionComponent = doc.CreateElement("MissionComponent");
        xmlElMissionComponent.SetAttribute("ID", _ID);
        xmlElMissionComponent.SetAttribute("InitialReliabilityWithRelTransfer", _initialReliabilityWithRelTransfer.ToString());
        xmlElMissionComponent.SetAttribute("CurrReliability", _currReliability.ToString());
        xmlElMissionComponent.SetAttribute("MaxReliabilityReached", _maxReliabilityReached.ToString());
        xmlElMissionComponent.SetAttribute("IsActive", _isActive.ToString());
        xmlElMissionComponent.SetAttribute("NumberOfTimesUsed", _numberOfTimesUsed.ToString());
        xmlElMissionComponent.SetAttribute("NumberOfTimesUsedSuccess", _numberOfTimesUsedSuccess.ToString());
        xmlElMissionComponent.SetAttribute("NumberOfTimesUsedMinorGlitch", _numberOfTimesUsedMinorGlitch.ToString());
		xmlElMissionComponent.SetAttribute("NumberOfTimesUsedNeutral", _numberOfTimesNeutral.ToString());
        xmlElMissionComponent.SetAttribute("NumberOfTimesUsedFailed", _numberOfTimesUsedFailed.ToString());
        xmlElMissionComponent.SetAttribute("NumberOfTimesPurchased", _numberOfTimesPurchased.ToString());

		// Writes one attribute per slot, AssignedSETEmployee0 to AssignedSETEmployee3, empty slots
		// as -1; LoadData reads the same names.
		for(int assignedSETEmployeesIDIndex = 0; assignedSETEmployeesIDIndex < _assignedSETEmployeesIDs.Length; assignedSETEmployeesIDIndex++)
		{
			string assignedSETEmployeesAttributeName = "AssignedSETEmployee" + assignedSETEmployeesIDIndex.ToString();
			xmlElMissionComponent.SetAttribute(assignedSETEmployeesAttributeName, _assignedSETEmployeesIDs[assignedSETEmployeesIDIndex].ToString());		
		}

        xmlElMissionComponent.SetAttribute("RDAssignmentState", _RDassignmentState.ToString());
        
        return xmlElMissionComponent;
    }
    public void LoadData(XmlNode xmlNode)
    {
        // The as cast gives null for a node that is not an element, and the HasAttribute calls
        // below would then throw NullReferenceException.
        XmlElement xmlElMissionComponent = xmlNode as XmlElement;
        _ID = xmlNode.Attributes["ID"].InnerText;

		// When the attribute is missing the floor falls back to _initialReliability, so that field
		// has to be set before LoadData is called.
		if(xmlElMissionComponent.HasAttribute("InitialReliabilityWithRelTransfer"))
			_initialReliabilityWithRelTransfer = float.Parse(xmlNode.Attributes["InitialReliabilityWithRelTransfer"].InnerText);
		else
			_initialReliabilityWithRelTransfer = _initialReliability;

		// Required attribute: when it is missing, Attributes returns null and reading InnerText
		// throws; the counts and slot attributes below behave the same way.
		_currReliability = float.Parse(xmlNode.Attributes["CurrReliability"].InnerText);

		// Without a saved mark, the loaded current reliability becomes the high-water mark.
		if(xmlElMissionComponent.HasAttribute("MaxReliabilityReached"))
			_maxReliabilityReached = float.Parse(xmlNode.Attributes["MaxReliabilityReached"].InnerText);
		else
			_maxReliabilityReached = _currReliability;

		// Components with no saved flag load as active.
		if(xmlElMissionComponent.HasAttribute("IsActive"))
			_isActive = bool.Parse(xmlNode.Attributes["IsActive"].InnerText);
		else
			_isActive = true;

        _numberOfTimesUsed = int.Parse(xmlNode.Attributes["NumberOfTimesUsed"].InnerText);
        _numberOfTimesUsedSuccess = int.Parse(xmlNode.Attributes["NumberOfTimesUsedSuccess"].InnerText);
        _numberOfTimesUsedMinorGlitch = int.Parse(xmlNode.Attributes["NumberOfTimesUsedMinorGlitch"].InnerText);
        _numberOfTimesNeutral = int.Parse(xmlNode.Attributes["NumberOfTimesUsedNeutral"].InnerText);
        _numberOfTimesUsedFailed = int.Parse(xmlNode.Attributes["NumberOfTimesUsedFailed"].InnerText);
        _numberOfTimesPurchased = int.Parse(xmlNode.Attributes["NumberOfTimesPurchased"].InnerText);

		// Reads the same four slot attributes SaveData writes; a save with fewer slots fails on
		// the first missing one.
		for(int assignedSETEmployeesIDIndex = 0; assignedSETEmployeesIDIndex < _assignedSETEmployeesIDs.Length; assignedSETEmployeesIDIndex++)
		{
			string assignedSETEmployeesAttributeName = "AssignedSETEmployee" + assignedSETEmployeesIDIndex.ToString();
			_assignedSETEmployeesIDs[assignedSETEmployeesIDIndex] = int.Parse(xmlNode.Attributes[assignedSETEmployeesAttributeName].InnerText);		
		}

		// Parses the enum name written by ToString in SaveData; an unknown name throws
		// ArgumentException.
		_RDassignmentState = (RDAssignmentStateT)Enum.Parse(typeof(RDAssignmentStateT), xmlNode.Attributes["RDAssignmentState"].InnerText);
    }
    
    /// <summary>
    /// Compares against the raw R&amp;D cap, not the MaxRDReliability property, so the high-water
    /// mark does not count here; a reliability equal to the cap returns false.
    /// </summary>
    public bool CanBeRDed()
    {
        return (_currReliability < _maxRDReliability);
    }
}

/// <summary>
/// Pairs a mission component ID with an amount; a plain data holder with no checks on either value.
/// </summary>
public class MissionComponentInvolvedInGoalDependency
{

    // Members.
    private string _msnCmpID;
    private int _amount;

    // Constructors.
    public MissionComponentInvolvedInGoalDependency() { }


    // Getters and Setters.
    // MsnCmpID.
    public string MsnCmpID
    {
        get { return _msnCmpID; }
        set { _msnCmpID = value; }
    }

    // Amount.
    public int Amount
    {
        get { return _amount; }
        set { _amount = value; }
    }

    // toString Method.
    public override string ToString()
    {
        string toReturn = "Mission component ID: " + _msnCmpID + "\n";
        toReturn += "Amount of involvement: " + _amount + "\n";
        return toReturn;
    }
}

/// <summary>
/// Snapshot of one component's reliability change: the new and previous values plus two flags for
/// reaching the R&amp;D cap and the overall maximum.
/// </summary>
public class MissionComponentUpdated
{

    private string _msnCmpID;

    private float _currReliability;
    private float _previousReliability;

    private bool _maxRDReliabilityReached;
    private bool _maxRelibilityReached;

    // Constructors.
    public MissionComponentUpdated() { }


    // Getters and Setters.
    // MsnCmpID.
    public string MsnCmpID
    {
        get { return _msnCmpID; }
        set { _msnCmpID = value; }
    }

    // CurrReliability.
    public float CurrReliability
    {
        get { return _currReliability; }
        set { _currReliability = value; }
    }

    // PreviousReliability.
    public float PreviousReliability
    {
        get { return _previousReliability; }
        set { _previousReliability = value; }
    }

    // MaxRDReliabilityReached.
    public bool MaxRDReliabilityReached
    {
        get { return _maxRDReliabilityReached; }
        set { _maxRDReliabilityReached = value; }
    }

    // MaxReliabilityReached.
    public bool MaxReliabilityReached
    {
        get { return _maxRelibilityReached; }
        set { _maxRelibilityReached = value; }
    }

    // Save/Load.
    public XmlElement SaveData(XmlDocument doc)
    {
        // The ID is saved under the attribute name ID, which LoadData reads back.
        XmlElement xmlElMissionComponentUpdated = doc.CreateElement("MissionComponentUpdated");
        xmlElMissionComponentUpdated.SetAttribute("ID", _msnCmpID);
        xmlElMissionComponentUpdated.SetAttribute("CurrReliability", _currReliability.ToString());
        xmlElMissionComponentUpdated.SetAttribute("PreviousReliability", _previousReliability.ToString());
        xmlElMissionComponentUpdated.SetAttribute("MaxRDReliabilityReached", _maxRDReliabilityReached.ToString());
        xmlElMissionComponentUpdated.SetAttribute("MaxReliabilityReached", _maxRelibilityReached.ToString());

        return xmlElMissionComponentUpdated;
    }
    /// <summary>
    /// All five attributes are required; any missing one throws, and bool.Parse accepts only True
    /// or False text, as written by SaveData.
    /// </summary>
    public void LoadData(XmlNode xmlNode)
    {
        _msnCmpID = xmlNode.Attributes["ID"].InnerText;
        _currReliability = float.Parse(xmlNode.Attributes["CurrReliability"].InnerText);
        _previousReliability = float.Parse(xmlNode.Attributes["PreviousReliability"].InnerText);
        _maxRDReliabilityReached = bool.Parse(xmlNode.Attributes["MaxRDReliabilityReached"].InnerText);
        _maxRelibilityReached = bool.Parse(xmlNode.Attributes["MaxReliabilityReached"].InnerText);
    }
}


/// <summary>
/// Records a mission component's part in a launch: its ID, its performance result and its share in
/// a failed performance.
/// </summary>
public class MissionComponentUsed
{
    // Members.
	private string _msnCmpID;
    private MissionComponentUsedPerformanceT _msnCmpUsedPerformance;
	private float _involvementInFailedPerformance;

    // Constructors.
    public MissionComponentUsed() { }
	/// <summary>
	/// Copies through the properties; all three values are a string, an enum and a float, so
	/// nothing is shared with the source.
	/// </summary>
	public MissionComponentUsed(MissionComponentUsed missionComponentUsed)
	{
		MsnCmpID = missionComponentUsed.MsnCmpID;
		MsnCmpUsedPerformance = missionComponentUsed.MsnCmpUsedPerformance;
		InvolvementInFailedPerformance = missionComponentUsed.InvolvementInFailedPerformance;
	}


    // Getters and Setters.
    // MsnCmpID.
    public string MsnCmpID
    {
        get { return _msnCmpID; }
        set { _msnCmpID = value; }
    }

    // MsnCmpUsedPerformance.
    public MissionComponentUsedPerformanceT MsnCmpUsedPerformance
    {
        get { return _msnCmpUsedPerformance; }
        set { _msnCmpUsedPerformance = value; }
    }

	// InvolvementInFailedPerformance.
	public float InvolvementInFailedPerformance
	{
		get { return _involvementInFailedPerformance; }
		set { _involvementInFailedPerformance = value; }
	}

    // Load.
    public void Load(XmlNode xmlMissionComponent, MissionComponentIDTranslator missionComponentIDTranslator, List<string> rocketsForMsnCnfg)
    {
        // Only the ID comes from the XML, translated from a generic rocket ID using the rockets of
        // the mission configuration; performance restarts at UNINITIALIZED and involvement at 0.
        MsnCmpID = missionComponentIDTranslator.ConvertMissionComponentIDFromGenericRocketToMsnCmpID(xmlMissionComponent.Attributes["ID"].InnerText, rocketsForMsnCnfg);
        MsnCmpUsedPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_UNINITIALIZED;
		InvolvementInFailedPerformance = 0.0f;
    }
}

public class MissionComponentsUpdateResults
{
	// Member variables.
	private List<MissionComponentsUpdateResultsEntry> _results = new List<MissionComponentsUpdateResultsEntry>();


	// Getters and Setters.
	public List<MissionComponentsUpdateResultsEntry> Results
	{
		get { return _results; }
	}


	// Methods.
	// GetResultsForMissionComponentID.
	public MissionComponentsUpdateResultsEntry GetResultsForMissionComponentID(string missionComponentID)
	{
		// List.Find returns the first entry whose ID matches, or null when none does; an entry
		// with a null ID throws when it is compared.
		return _results.Find(o => o.MsnCmpID.Equals(missionComponentID));
	}

	// Save/Load.
	public XmlElement SaveData(XmlDocument doc)
	{
		// Each entry is added as a child element, in list order.
		XmlElement xmlElMissionComponentUpdateResults = doc.CreateElement("MissionComponentsUpdateResults");
		
		foreach(MissionComponentsUpdateResultsEntry missionComponentUpdateResultsEntry in _results)
		{
			xmlElMissionComponentUpdateResults.AppendChild(missionComponentUpdateResultsEntry.SaveData(doc));			
		}
		
		return xmlElMissionComponentUpdateResults;
	}

	public void LoadData(XmlNode xmlNode)
	{
		if(xmlNode != null)
		{
			// The path is relative, so xmlNode must be the parent of the
			// MissionComponentsUpdateResults element that SaveData returns, not that element
			// itself. Loaded entries are added to the existing list without clearing it, so
			// loading twice duplicates them.
			XmlNodeList xmlMissionComponentUpdateResultsEntryNodes = xmlNode.SelectNodes("MissionComponentsUpdateResults/MissionComponentsUpdateResultsEntry");
			
			foreach(XmlNode xmlMissionComponentUpdateResultsEntryNode in xmlMissionComponentUpdateResultsEntryNodes)
			{
				MissionComponentsUpdateResultsEntry missionComponentUpdateResultsEntry = new MissionComponentsUpdateResultsEntry();
				missionComponentUpdateResultsEntry.LoadData(xmlMissionComponentUpdateResultsEntryNode);
				_results.Add(missionComponentUpdateResultsEntry);
			}			
		}
	}
}

/// <summary>
/// One component's upgrade outcome: upgrade factor, reliability before the update and distance to
/// the maximum reliability.
/// </summary>
public class MissionComponentsUpdateResultsEntry
{
	// Member variables.
	private string _msnCmpID;
	private float _upgradeFactor;
	private float _previousReliability;
	private float _distanceToMaxReliability;

	// Constuctors.
	public MissionComponentsUpdateResultsEntry() {}

	public MissionComponentsUpdateResultsEntry(string msnCmpID, float upgradeFactor, float previousReliability, float distanceToMaxReliability)
	{
		_msnCmpID = msnCmpID;
		_upgradeFactor = upgradeFactor;
		_previousReliability = previousReliability;
		_distanceToMaxReliability = distanceToMaxReliability;
	}


	// Getters and Setters.
    // MsnCmpID.
    public string MsnCmpID
    {
        get { return _msnCmpID; }
        set { _msnCmpID = value; }
    }

	// UpgradeFactor.
	public float UpgradeFactor
	{
		get { return _upgradeFactor; }
		set { _upgradeFactor = value; }
	}

	// PreviousReliability.
	public float PreviousReliability
	{
		get { return _previousReliability; }
		set { _previousReliability = value; }
	}

	// DistanceToMaxReliability.
	public float DistanceToMaxReliability
	{
		get { return _distanceToMaxReliability; }
		set { _distanceToMaxReliability = value; }
	}



	// Methods.
	// Save/Load.
	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlMissionComponentsUpdateResultsEntry = doc.CreateElement("MissionComponentsUpdateResultsEntry");
		// Calling ToString on a null ID throws NullReferenceException.
		xmlMissionComponentsUpdateResultsEntry.SetAttribute("MsnCmpID", _msnCmpID.ToString());
		xmlMissionComponentsUpdateResultsEntry.SetAttribute("UpgradeFactor", _upgradeFactor.ToString());
		xmlMissionComponentsUpdateResultsEntry.SetAttribute("PreviousReliability", _previousReliability.ToString());
		// The distance is saved under the attribute name DistanceToMaxOrInitialReliability, and
		// LoadData reads that same name.
		xmlMissionComponentsUpdateResultsEntry.SetAttribute("DistanceToMaxOrInitialReliability", _distanceToMaxReliability.ToString());
		
		return xmlMissionComponentsUpdateResultsEntry;
	}

	public void LoadData(XmlNode xmlNode)
	{
		_msnCmpID = xmlNode.Attributes["MsnCmpID"].InnerText;
		_upgradeFactor = float.Parse(xmlNode.Attributes["UpgradeFactor"].InnerText);
		_previousReliability = float.Parse(xmlNode.Attributes["PreviousReliability"].InnerText);

  		// The distance attribute is optional and loads as 0 when missing; the other three
  		// attributes are required and throw when absent.
  		XmlElement xmlElMissionComponentsUpdateResultsEntry = xmlNode as XmlElement;
		if(xmlElMissionComponentsUpdateResultsEntry.HasAttribute("DistanceToMaxOrInitialReliability"))
			_distanceToMaxReliability = float.Parse(xmlNode.Attributes["DistanceToMaxOrInitialReliability"].InnerText);
		else
			_distanceToMaxReliability = 0.0f;

	}
}
