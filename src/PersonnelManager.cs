/*
 * Supplies the pool of hireable candidates for the three employee types and raises employee skills
 * after missions. Initialize reads tuning constants and candidate profile sets from one XML
 * script. It then loads each type's candidates from a per-agency script and shuffles a list of
 * their global IDs. GetNextBatchOfCandidates hands out the next run of IDs from that shuffled
 * order and gives each not-yet-generated candidate random skills, morale, learning potential, age
 * and salary, shaped by a profile set chosen from the group's average morale.
 * AcknowledgeCurrentBatchOfCandidates then advances past the batch. The shuffled order, batch
 * start indices and generated candidates are saved to and restored from XML.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Xml;
using System.Collections.Generic;

public class PersonnelManager : CoreManager {

    // Constants.
    public const int HiringBatchSize = 10;
    /// <summary>
    /// FillCandidateAttributes draws and shuffles exactly this many skill indices, and it also
    /// splits a general-skill gain into this many parts.
    /// </summary>
    public const int NumSkillsCompetencies = 5;
    // Years before the retirement age from which the employee is about to retire.
    public const int RetirementAgeThresholdInYears = 3;

    // Enums.
    public enum EmployeeTypeT {
        INVALID = -1,
        ASTRONAUTS = 0,
        MISSIONCONTROL,
        SET,
        /// <summary>
        /// Count sentinel, not a real type. Arrays indexed by employee type are sized with it and
        /// loops run up to it, so valid indices are 0 to 2.
        /// </summary>
        NUM_PERSONNEL_TYPE
    }

    // Declarations.
    private int _advancedTrainingCost;
    private float _maxSkillCompetencyValue;
    // Public accessors.
    public int RetirementAge(EmployeeTypeT employeeType) { return _retirementAge[(int)employeeType]; }
    public PairFloat AdvancedTrainingImprovementRange = new PairFloat();
    public PairFloat SETSkillImprovementRange = new PairFloat();
    /// <summary>
    /// The flight crew and flight controller ranges give a random ratio that is multiplied by the
    /// remaining room up to MaxSkillCompetencyValue, not a fixed number of points.
    /// </summary>
    public PairFloat FlightCrewSkillImprovementRange = new PairFloat();
    public PairFloat FlightControllersSkillImprovementRange = new PairFloat();

    // Public accessors.
    public int AdvancedTrainingCost { get { return _advancedTrainingCost; } }
    public float MaxSkillCompetencyValue { get { return _maxSkillCompetencyValue; } }

    private PairInt _disgruntledEmployeeMoraleRange = new PairInt();
    public int DisgruntledMoraleMinThreshold { get { return _disgruntledEmployeeMoraleRange.Value1; } }
    public int DisgruntledMoraleMaxThreshold { get { return _disgruntledEmployeeMoraleRange.Value2; } }

    private int[] _retirementAge = new int[(int)EmployeeTypeT.NUM_PERSONNEL_TYPE];

    /// <summary>
    /// Looked up by the candidate's SkillsetT value. The morale and learning potential arrays below
    /// are looked up by MoraleT and LearningPotentialT, and each holds three entries.
    /// </summary>
    private PairInt[] _skillsetRanges = new PairInt[NumSkillsCompetencies];
    private PairInt[] _moraleRanges = new PairInt[3];
    private PairInt[] _learningPotentialRanges = new PairInt[3];
    private PairInt _verySkilledInTwoAreasSkillsetRange = new PairInt();
    private PairInt _specialistSkillsetRange = new PairInt();
    private PairInt _ageRange = new PairInt();
    private PairInt _salaryRange = new PairInt();

    // Candidates for astronauts, MCT and SET employees.
    private List<List<PersonnelCandidate>> _candidates = new List<List<PersonnelCandidate>>();
    /// <summary>
    /// Per type, the candidates generated since the last AcknowledgeCurrentBatchOfCandidates call;
    /// only these candidates are written by SaveData.
    /// </summary>
    private List<List<PersonnelCandidate>> _randomizedCandidates = new List<List<PersonnelCandidate>>();
    /// <summary>
    /// Per type, every candidate GlobalID in shuffled order; batches are consecutive slices of this
    /// list.
    /// </summary>
    private List<List<int>> _candidatesSelectionOrderLists = new List<List<int>>();

    /// <summary>
    /// Per type, the position in the selection order list where the next batch begins.
    /// </summary>
    private int[] _candidatesNextBatchStartIndex = new int[(int)EmployeeTypeT.NUM_PERSONNEL_TYPE];
    /// <summary>
    /// Indexed by the EmployeeTypeT integer value, so the entries must stay in the order
    /// astronauts, mission control, SET. The agency name is appended to form the script name.
    /// </summary>
    private string[] _scriptFilenames = { 
                                        "AstronautCandidates", 
                                        "MissionControlCandidates", 
                                        "SETCandidates"  
                                        }; 

    /// <summary>
    /// Filled in XML order, and that order decides which set is chosen for a given morale.
    /// </summary>
    private List<CandidatesProfilesSet> _candidatesProfilesSets = new List<CandidatesProfilesSet>();

    /* The CandidatesProfilesSets hold sets of candidates with dependencies that are defined by the "group morale average" for a given 
     * class of employees (ie astronauts).   The MoraleUpperLimit describes that max morale value that the group morale has to be in 
     * order for that particular CandidateProfile to be selected.   
     */
    private class CandidatesProfilesSet
    {
        public float MoraleUpperLimit;
        public List<CandidateProfile> CandidateProfiles = new List<CandidateProfile>(); // The index represents the profile for which the ratio is represented.
    }

    /* A Profile is a particular "core",  where what is already defined is the mix of skillsets, singular or double specialtieis, morale and learning, but not the actual values,
     * which is to be determined by the remaining "non core" attributes (overall skills within a banded range, etc).  This allows us to define a "core mix" of candidates
     * that fits when a group morale is within in/out of a good/bad metric.  For example, if the Astronaut corps morale is very low, the ratio of low-morale candidates should 
     * be higher in the space of candidates that become available to be recruited.
     */ 
    private class CandidateProfile
    {
        /// <summary>
        /// Fraction of the batch that gets this profile. It is multiplied by the batch size and
        /// truncated, so 0.25 of 10 gives 2 candidates.
        /// </summary>
        public float Ratio;
        public PersonnelCandidateAttributes Attributes;

        public CandidateProfile(float ratio, PersonnelCandidateAttributes.SkillsetT skillset, PersonnelCandidateAttributes.SpecializationT specialization, PersonnelCandidateAttributes.MoraleT morale, 
            PersonnelCandidateAttributes.LearningPotentialT learningPotential)
        {
            Ratio = ratio;
            Attributes = new PersonnelCandidateAttributes(skillset, specialization, morale, learningPotential);
        }
    }


    /// <summary>
    /// Returns each real employee type once, from ASTRONAUTS up to but not including
    /// NUM_PERSONNEL_TYPE, in an order shuffled with the given generator.
    /// </summary>
    public static List<EmployeeTypeT> GetShuffledListOfEmployeeTypes(SPMRandom spmRandom)
    {
        List<EmployeeTypeT> employeeTypes = new List<EmployeeTypeT>();
        for (int i = 0; i < (int)EmployeeTypeT.NUM_PERSONNEL_TYPE; i++)
        {
            employeeTypes.Add((EmployeeTypeT)i);
        }
        ListExtensions.Shuffle(employeeTypes, spmRandom);
        return employeeTypes;
    }


    /// <summary>
    /// Maps each real type to its building; INVALID and the count sentinel fall through to Invalid.
    /// </summary>
    public static SpaceComplexDataManager.SpaceCenterBuildingsType EmployeeTypeToSpaceCenterBuildingType(EmployeeTypeT employeeType)
    {
        switch (employeeType)
        {
            case EmployeeTypeT.ASTRONAUTS:
                return SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter;
            case EmployeeTypeT.MISSIONCONTROL:
                return SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl;
            case EmployeeTypeT.SET:
                return SpaceComplexDataManager.SpaceCenterBuildingsType.SETCenter;
            default:
                return SpaceComplexDataManager.SpaceCenterBuildingsType.Invalid;
        }
    }


    /// <summary>
    /// The astronaut corps text is looked up per agency by appending the agency name to the key.
    /// Types without a case return an empty string.
    /// </summary>
    public static string GetEmployeeGroupTypeAsString(EmployeeTypeT employeeType, GameWorld gameWorld, SpaceAgencyT spaceAgency)
    {
        string employeeGroupType = string.Empty;
        switch (employeeType)
        {
            case EmployeeTypeT.ASTRONAUTS:
                employeeGroupType = gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT_CORPS-" + spaceAgency.ToString());
                break;
            case EmployeeTypeT.MISSIONCONTROL:
                employeeGroupType = gameWorld.GetCommonGameWorldOrUIString("MISSION_CONTROL_PERSONNEL_GROUP");
                break;
            case EmployeeTypeT.SET:
                employeeGroupType = gameWorld.GetCommonGameWorldOrUIString("SET_PERSONNEL_GROUP");
                break;
        }
        return employeeGroupType;
    }


    /// <summary>
    /// Writes the shuffled selection order per type, the next batch start per type, and the
    /// generated candidates per type. Candidates that have not been generated are not written.
    /// </summary>
    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement personnelManagerElement = doc.CreateElement("PersonnelManager");

        XmlElement selectionOrderListsElement = doc.CreateElement("CandidatesSelectionOrderLists");
        for (int i = 0; i < _candidatesSelectionOrderLists.Count; i++)
        {
            XmlElement selectionOrderListElement = doc.CreateElement("CandidatesSelectionOrderList");
            // The ID attribute records the type index, but LoadData rebuilds the lists in document
            // order without reading it.
            selectionOrderListElement.SetAttribute("ID", i.ToString());
            for (int j = 0; j < _candidatesSelectionOrderLists[i].Count; j++)
            {
                XmlElement globalIDElement = doc.CreateElement("CandidateGlobalID");
                globalIDElement.InnerText = _candidatesSelectionOrderLists[i][j].ToString();
                selectionOrderListElement.AppendChild(globalIDElement);
            }
            selectionOrderListsElement.AppendChild(selectionOrderListElement);
        }
        personnelManagerElement.AppendChild(selectionOrderListsElement);

        XmlElement nextBatchStartIndexElement = doc.CreateElement("CandidatesNextBatchStartIndex");
        nextBatchStartIndexElement.SetAttribute("Astronauts", _candidatesNextBatchStartIndex[(int)EmployeeTypeT.ASTRONAUTS].ToString());
        nextBatchStartIndexElement.SetAttribute("MissionControl", _candidatesNextBatchStartIndex[(int)EmployeeTypeT.MISSIONCONTROL].ToString());
        nextBatchStartIndexElement.SetAttribute("SET", _candidatesNextBatchStartIndex[(int)EmployeeTypeT.SET].ToString());
        personnelManagerElement.AppendChild(nextBatchStartIndexElement);

        for (int i = 0; i < _randomizedCandidates.Count; i++)
        {
            // Types with no generated candidates get no RandomizedCandidates element at all.
            if (_randomizedCandidates[i].Count > 0)
            {
                XmlElement randomizedCandidatesElement = doc.CreateElement("RandomizedCandidates");
                // Index holds the employee type, so LoadData can put candidates back in the right
                // per-type lists even when earlier types were skipped.
                randomizedCandidatesElement.SetAttribute("Index", i.ToString());
                for (int j = 0; j < _randomizedCandidates[i].Count; j++)
                {
                    randomizedCandidatesElement.AppendChild(_randomizedCandidates[i][j].SaveData(doc));
                }
                personnelManagerElement.AppendChild(randomizedCandidatesElement);
            }
        }

        return personnelManagerElement;
    }


    /// <summary>
    /// Expects InitializeCandidates to have run already. The selection order lists are replaced
    /// wholesale, but the randomized and candidate lists must already exist at each saved Index.
    /// </summary>
    public void LoadData(XmlNode xmlNodePersonnelManager)
    {
        // Replaced rather than cleared, so the lists from initialization are discarded and the
        // saved lists, in document order, become types 0, 1 and 2.
        _candidatesSelectionOrderLists = new List<List<int>>();

        XmlNodeList selectionOrderListNodes = xmlNodePersonnelManager.SelectNodes("CandidatesSelectionOrderLists/CandidatesSelectionOrderList");
        foreach (XmlNode selectionOrderListNode in selectionOrderListNodes)
        {
            List<int> selectionOrderList = new List<int>();
            _candidatesSelectionOrderLists.Add(selectionOrderList);
            XmlNodeList globalIDNodes = selectionOrderListNode.SelectNodes("CandidateGlobalID");
            foreach (XmlNode globalIDNode in globalIDNodes)
            {
                selectionOrderList.Add(Int32.Parse(globalIDNode.InnerText));
            }
        }

        XmlNode nextBatchStartIndexNode = xmlNodePersonnelManager.SelectSingleNode("CandidatesNextBatchStartIndex");
        _candidatesNextBatchStartIndex[(int)EmployeeTypeT.ASTRONAUTS] = Int32.Parse(nextBatchStartIndexNode.Attributes["Astronauts"].InnerText);
        _candidatesNextBatchStartIndex[(int)EmployeeTypeT.MISSIONCONTROL] = Int32.Parse(nextBatchStartIndexNode.Attributes["MissionControl"].InnerText);
        _candidatesNextBatchStartIndex[(int)EmployeeTypeT.SET] = Int32.Parse(nextBatchStartIndexNode.Attributes["SET"].InnerText);

        XmlNodeList randomizedCandidatesNodes = xmlNodePersonnelManager.SelectNodes("RandomizedCandidates");
        foreach (XmlNode randomizedCandidatesNode in randomizedCandidatesNodes)
        {
            int index = Int32.Parse(randomizedCandidatesNode.Attributes["Index"].InnerText);
            XmlNodeList candidateNodes = randomizedCandidatesNode.SelectNodes("PersonnelCandidate");
            foreach (XmlNode candidateNode in candidateNodes)
            {
                PersonnelCandidate candidate = new PersonnelCandidate();
                candidate.LoadData(candidateNode);
                // Appended without clearing, so any candidates already in this randomized list
                // stay ahead of the loaded ones.
                _randomizedCandidates[index].Add(candidate);
                // Replaces the script-built candidate at the position equal to its GlobalID,
                // restoring its generated attributes.
                _candidates[index][candidate.GlobalID] = candidate;
            }
        }
    }


    /// <summary>
    /// Reads every tuning value from the PersonnelManagerConstants script. A missing element or
    /// attribute makes the lookup or parse fail, so the script must supply each one.
    /// </summary>
    private void InitializeConstants()
    {
        string personnelManagerConstantsScript = _dataScriptsManagerScriptRef.GetScript("General Container", "PersonnelManagerConstants", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
        XmlDocument personnelManagerConstantsDoc = new XmlDocument();
        personnelManagerConstantsDoc.LoadXml(personnelManagerConstantsScript);

        var personnelManagerConstantsNode = personnelManagerConstantsDoc.SelectSingleNode("PersonnelManagerConstants");

        //Retirement ages
        XmlNode retirementAgeXmlNode = personnelManagerConstantsNode.SelectSingleNode("RetirementAge");
        for (int i=0; i < (int) EmployeeTypeT.NUM_PERSONNEL_TYPE; i++)
        {
            // Attribute names are the enum member names, so the RetirementAge element carries
            // ASTRONAUTS, MISSIONCONTROL and SET attributes.
            _retirementAge[i] = Int32.Parse(retirementAgeXmlNode.Attributes[((EmployeeTypeT)i).ToString()].InnerText);
        }

        //AdvancedTrainingCost
        _advancedTrainingCost = Int32.Parse(personnelManagerConstantsNode.SelectSingleNode("AdvancedTrainingCost").InnerText);

        // MaxSkillCompetencyValue
        _maxSkillCompetencyValue = float.Parse(personnelManagerConstantsNode.SelectSingleNode("MaxSkillCompetencyValue").InnerText);

        // AdvancedTrainingSkillCompetencyImprovementRange 
        XmlNode personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("AdvancedTrainingSkillImprovementRange");
        AdvancedTrainingImprovementRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        // SETSkillCompetencyImprovementRange
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("SETSkillImprovementsPerSeason");
        SETSkillImprovementRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        //FlightCrewSkillImprovementRange
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("FlightCrewSkillImprovementPerMission");
        FlightCrewSkillImprovementRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        //FlightControllersSkillImprovementRange
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("FlightControllersSkillImprovementPerMission");
        FlightControllersSkillImprovementRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        //Misc other ranges
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("DisgruntedEmployeesMoraleRange");
        _disgruntledEmployeeMoraleRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        XmlNodeList personnelManagerXmlNodeListOfInterest;

        personnelManagerXmlNodeListOfInterest = personnelManagerConstantsNode.SelectNodes("SkillsetRanges/SkillsetRange");
        PairInt.FillPairIntArray(personnelManagerXmlNodeListOfInterest, _skillsetRanges);
        personnelManagerXmlNodeListOfInterest = personnelManagerConstantsNode.SelectNodes("MoraleRanges/MoraleRange");
        PairInt.FillPairIntArray(personnelManagerXmlNodeListOfInterest, _moraleRanges);
        personnelManagerXmlNodeListOfInterest = personnelManagerConstantsNode.SelectNodes("LearningPotentialRanges/LearningPotentialRange");
        PairInt.FillPairIntArray(personnelManagerXmlNodeListOfInterest, _learningPotentialRanges);

        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("VerySkilledInTwoAreasSkillsetRange");
        _verySkilledInTwoAreasSkillsetRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("SpecialistSkillsetRange");
        _specialistSkillsetRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);

        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("AgeRange");
        _ageRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);
        personnelManagerXmlNodeOfInterest = personnelManagerConstantsNode.SelectSingleNode("SalaryRange");
        _salaryRange.FillBasedOnXmlNode(personnelManagerXmlNodeOfInterest);
        
        FillCandidatesProfilesSet(personnelManagerConstantsNode);
    }


    private void FillCandidatesProfilesSet(XmlNode personnelManagerConstants)
    {
        XmlNodeList candidatesProfilesSetNodes = personnelManagerConstants.SelectNodes("CandidatesProfilesSets/CandidatesProfilesSet");

        foreach (XmlNode candidatesProfilesSetNode in candidatesProfilesSetNodes)
        {
            var candidatesProfilesSet = new PersonnelManager.CandidatesProfilesSet();
            // Upper bound on group morale for this set. When several sets qualify,
            // GetPersonnelCandidatesAttributesSetBasedOnGroupMorale keeps the last one in list
            // order.
            candidatesProfilesSet.MoraleUpperLimit = float.Parse(candidatesProfilesSetNode.Attributes["MoraleUpperLimit"].InnerText);

            XmlNodeList candidateProfileNodes = candidatesProfilesSetNode.SelectNodes("CandidateProfile");

            foreach (XmlNode candidateProfileNode in candidateProfileNodes)
            {
				float ratio = float.Parse(candidateProfileNode.Attributes["Ratio"].InnerText);
				// The attribute text must match the enum member names exactly, since Enum.Parse is
				// called without ignoring case.
				PersonnelCandidateAttributes.SkillsetT skillset = (PersonnelCandidateAttributes.SkillsetT) Enum.Parse(typeof(PersonnelCandidateAttributes.SkillsetT), candidateProfileNode.Attributes["SkillSet"].InnerText);
				PersonnelCandidateAttributes.SpecializationT specialization = (PersonnelCandidateAttributes.SpecializationT) Enum.Parse(typeof(PersonnelCandidateAttributes.SpecializationT), candidateProfileNode.Attributes["Specialization"].InnerText);
				PersonnelCandidateAttributes.MoraleT morale = (PersonnelCandidateAttributes.MoraleT)Enum.Parse(typeof(PersonnelCandidateAttributes.MoraleT), candidateProfileNode.Attributes["Morale"].InnerText);
				PersonnelCandidateAttributes.LearningPotentialT learningPotential = (PersonnelCandidateAttributes.LearningPotentialT)Enum.Parse(typeof(PersonnelCandidateAttributes.LearningPotentialT), candidateProfileNode.Attributes["LearningPotential"].InnerText);
                var candidateProfile = new CandidateProfile(ratio, skillset, specialization, morale, learningPotential);
                candidatesProfilesSet.CandidateProfiles.Add(candidateProfile);
            }
            _candidatesProfilesSets.Add(candidatesProfilesSet);
        }

    }


    /// <summary>
    /// Runs constant loading, then candidate loading for the player's agency, then the language
    /// update.
    /// </summary>
    public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
    {
        InitializeConstants();
        InitializeCandidates(spmRandom, playerSpaceAgency);

        UpdateLanguageChange(_textScriptsManagerScriptRef);
    }

    /// <summary>
    /// Appends one list per type, so it relies on the lists starting empty, as after construction
    /// or Reset. Index i of each list then matches employee type i.
    /// </summary>
    private void InitializeCandidates(SPMRandom spmRandom, SpaceAgencyT playerSpaceAgency)
    {
        for (int i = 0; i < (int)EmployeeTypeT.NUM_PERSONNEL_TYPE; i++)
        {
            _candidates.Add(new List<PersonnelCandidate>());
            _randomizedCandidates.Add(new List<PersonnelCandidate>());
            _candidatesSelectionOrderLists.Add(new List<int>());
            // Each type starts its batches at the beginning of its shuffled order.
            _candidatesNextBatchStartIndex[i] = 0;

            string sCandidatesScript = _dataScriptsManagerScriptRef.GetScript("General Container", _scriptFilenames[i] + "-" + playerSpaceAgency.ToString(),
                ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
            XmlDocument selectableEmployeesDoc = new XmlDocument();
            selectableEmployeesDoc.LoadXml(sCandidatesScript);
            XmlNodeList selectableEmployeeNodes = selectableEmployeesDoc.GetElementsByTagName("Candidate");
            foreach (XmlNode selectableEmployeeNode in selectableEmployeeNodes)
            {
                XmlElement xmlElementOfInterest = selectableEmployeeNode as XmlElement;
                PersonnelCandidate candidate = new PersonnelCandidate();

                // GlobalID comes from the script and must equal the candidate's position in the
                // script for the direct indexing elsewhere to reach the right candidate.
                candidate.GlobalID = Int32.Parse(selectableEmployeeNode.Attributes["GlobalID"].InnerText);
                candidate.Name = selectableEmployeeNode.Attributes["Name"].InnerText;
                // Both attributes are optional: HasOwnPortrait defaults to false and Sex to Male
                // when absent.
                candidate.HasOwnPortrait = xmlElementOfInterest.HasAttribute("HasOwnPortrait") ? Boolean.Parse(xmlElementOfInterest.Attributes["HasOwnPortrait"].InnerText) : false;
                candidate.Sex = xmlElementOfInterest.HasAttribute("Sex") ? (Employee.SexT) Enum.Parse(typeof(Employee.SexT), xmlElementOfInterest.Attributes["Sex"].InnerText) : Employee.SexT.Male;
                // Only candidates without their own portrait draw a generic portrait ID. Each such
                // draw advances spmRandom, so changing which candidates have portraits also
                // changes the shuffle that follows.
                if (!candidate.HasOwnPortrait) { candidate.GenericPortraitID = spmRandom.RandomNext(1, 11); }
                else { candidate.GenericPortraitID = 1; }

                _candidates[i].Add(candidate);
                _candidatesSelectionOrderLists[i].Add(candidate.GlobalID);
            }

            // Only the ID list is shuffled, so _candidates stays in script order, which the
            // GlobalID indexing relies on.
            ListExtensions.Shuffle(_candidatesSelectionOrderLists[i], spmRandom);
        }
    }


    /// <summary>
    /// Clears the three candidate lists for InitializeCandidates to rebuild; the batch start
    /// indices stay as they are until InitializeCandidates sets them back to zero.
    /// </summary>
    public override void Reset()
    {
        _candidates.Clear();
        _randomizedCandidates.Clear();
        _candidatesSelectionOrderLists.Clear();
    }


    public override void UpdateLanguageChange(object sender)
    {
        Debug.Log("Calling PersonnelManager::UpdateLanguageChange.");

        PrintAllCandidatesLists();
    }


    private void PrintAllCandidatesLists()
    {
    }


    /// <summary>
    /// Returns the next batchSize global IDs without advancing the start index, so calling again
    /// before AcknowledgeCurrentBatchOfCandidates returns the same IDs.
    /// </summary>
    public List<int> GetNextBatchOfCandidates(EmployeeTypeT personnelType, float personnelGroupAverageMorale, SPMRandom spmRandom, int batchSize = HiringBatchSize)
    {
        List<int> returnList = new List<int>();
        int startIndex = _candidatesNextBatchStartIndex[(int)personnelType];

        List<int> selectionOrderList = _candidatesSelectionOrderLists[(int) personnelType];
        // With 25 IDs and a start of 20, a batch of 10 needs 30 entries, so null is returned even
        // though 5 remain.
        if (selectionOrderList.Count < startIndex + batchSize)
        {
            return null;
        }

        // The selection order list was shuffled in the beginning of the game so we can select a random sample 
        // by selecting the "next" {batchSize}-long set of consecutive elements defined by _candidatesNextBatchStartIndex.
        for (int i = 0; i < batchSize; i++)
        {
            returnList.Add(selectionOrderList[startIndex + i]);
        }

        // Now let's randomize this set of candidates according to the morale of the personnel group.
        RandomizeSkillsOfCandidatesBatch(personnelType, returnList, personnelGroupAverageMorale, spmRandom);

        return returnList;
    }


    /// <summary>
    /// Attribute set i goes to the candidate at batch position i. Candidates already generated, for
    /// example when the same batch is requested again, keep their values and are not added to the
    /// randomized list a second time, though their slot in the attribute list is still passed over.
    /// </summary>
    private void RandomizeSkillsOfCandidatesBatch(EmployeeTypeT personnelType, List<int> candidatesGlobalIDs,
        float personnelGroupAverageMorale, SPMRandom spmRandom)
    {
        int batchSize = candidatesGlobalIDs.Count;
        //We are told what % of each attribute candidate set we should have based on what the personnel group of employees morale.
        List<PersonnelCandidateAttributes> candidateAttributesSet = GetPersonnelCandidatesAttributesSetBasedOnGroupMorale(personnelGroupAverageMorale, batchSize);
        
        for (int currentBatchCandidateIndex = 0; currentBatchCandidateIndex < candidatesGlobalIDs.Count; currentBatchCandidateIndex++)
        {
            // Indexes the list directly by GlobalID rather than searching, unlike
            // GetPersonnelCandidate.
            PersonnelCandidate candidate = _candidates[(int)personnelType][candidatesGlobalIDs[currentBatchCandidateIndex]];
            if (!candidate.AttributesHaveBeenSet)
            {
                FillCandidateAttributes(candidate, candidateAttributesSet[currentBatchCandidateIndex], spmRandom);
                _randomizedCandidates[ (int)personnelType ].Add( candidate );
            }
        }
    }


    /* Builds the list of candidate attribute sets, so that we end up with the requested ratios, which is secured by
     * adding each profile to the list as many times as its ratio of the batch size.
     */
    private List<PersonnelCandidateAttributes> GetPersonnelCandidatesAttributesSetBasedOnGroupMorale(float personnelGroupAverageMorale, int batchSize)
    {
        // Scans the candidates profiles sets to find the one to use, based on the morale of the PersonellGroup.
        int profilesRatingIndex;

        CandidatesProfilesSet candidatesProfilesSetBasedOnGroupMoraleAverage = null;
        // The loop does not stop at the first match; it keeps the last set in list order whose
        // limit is at or above the morale. With limits in the order 100, 50, 20, a morale of 30
        // matches 100 and 50 and keeps 50. In the order 20, 50, 100, the same morale keeps 100.
        for (profilesRatingIndex = 0; profilesRatingIndex < _candidatesProfilesSets.Count; profilesRatingIndex++)
        {
            if (personnelGroupAverageMorale <= _candidatesProfilesSets[profilesRatingIndex].MoraleUpperLimit)
            {    
                candidatesProfilesSetBasedOnGroupMoraleAverage = _candidatesProfilesSets[profilesRatingIndex];
            }       
        }

        List<PersonnelCandidateAttributes> candidateAttributesSet = new List<PersonnelCandidateAttributes>();
        for (int profileIndex = 0; profileIndex < candidatesProfilesSetBasedOnGroupMoraleAverage.CandidateProfiles.Count; profileIndex++)
        {
            // Truncates toward zero. Ratios of 0.25, 0.25 and 0.5 with a batch of 10 give 2, 2 and
            // 5, so the list can be shorter than batchSize.
            int numberOfCandidatesWithThisProfile = (int)(candidatesProfilesSetBasedOnGroupMoraleAverage.CandidateProfiles[profileIndex].Ratio * batchSize);
            for (int copy = 0; copy < numberOfCandidatesWithThisProfile; copy++)
            {
                // Every copy refers to the same attributes object from the profile.
                candidateAttributesSet.Add(candidatesProfilesSetBasedOnGroupMoraleAverage.CandidateProfiles[profileIndex].Attributes);
            }
        }

        return candidateAttributesSet;
    }


    /// <summary>
    /// Draws NumSkillsCompetencies values from the skillset's range to form a skill budget and
    /// assigns individual skills according to the specialization. It then adds or removes single
    /// points until the remaining budget crosses zero. Finally, morale, learning potential, age and
    /// salary are drawn from their ranges.
    /// </summary>
    private void FillCandidateAttributes(PersonnelCandidate personnelCandidate, PersonnelCandidateAttributes personnelCandidateAttributes,
        SPMRandom spmRandom)
    {
        int i;

        float totalBudgetPointsFromSkills = 0;

        //Get random number of skill competencies to generate
        //  Add those to the ones made randomly for this skillset profile
        //  Plus that will eventually balance out so that everyone will end up "middle-of-the-road" for their skillset
        //  Store everything in a list
        List<int> randomizedSkillIndicesList = new List<int>();
        PairInt skillsetRange = _skillsetRanges[(int) personnelCandidateAttributes.SkillSet];
        for (i = 0; i < NumSkillsCompetencies; i++)
        {
            // Initial random values.
            totalBudgetPointsFromSkills += spmRandom.RandomNext(skillsetRange.Value1, skillsetRange.Value2);
            randomizedSkillIndicesList.Add(i);
        }
        // The shuffled order decides which skills receive the specialist or two-area high values,
        // since those values go to the first one or two positions.
        randomizedSkillIndicesList.Shuffle(spmRandom);

        //For NON specialized employees, the total value of skills will drive their maximum skill levels
        float averageSkillValue = totalBudgetPointsFromSkills / NumSkillsCompetencies;

        if (personnelCandidateAttributes.Specialization == PersonnelCandidateAttributes.SpecializationT.None)
        {  // Each skill is set to a random value around the average skill value.
            for (i = 0; i < NumSkillsCompetencies; i++)
            {
                float valueAssigned = spmRandom.RandomNext(averageSkillValue - 10, Math.Min(averageSkillValue + 10, _maxSkillCompetencyValue));
                totalBudgetPointsFromSkills -= valueAssigned;
                personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], valueAssigned);
            }
        }
        else if (personnelCandidateAttributes.Specialization == PersonnelCandidateAttributes.SpecializationT.VerySkilledInTwoAreas)
        { // Chooses two skills to be randomly high and 3 randm between average and what's left so we can reach a total balance.
            for (i = 0; i < 2; i++)
            {
                // The two high values come from their own range, independent of the skillset
                // budget; any overshoot is taken back by the reduction loop below.
                float valueAssigned = spmRandom.RandomNext(_verySkilledInTwoAreasSkillsetRange.Value1, _verySkilledInTwoAreasSkillsetRange.Value2);
                totalBudgetPointsFromSkills -= valueAssigned;
                personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], valueAssigned);
            }

            for (i = 2; i < NumSkillsCompetencies; i++)
            {
                float valueAssigned = spmRandom.RandomNext(averageSkillValue - 10, Math.Min(averageSkillValue + 10, _maxSkillCompetencyValue));
                totalBudgetPointsFromSkills -= valueAssigned;
                personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], valueAssigned);
            }
        }
        else if (personnelCandidateAttributes.Specialization == PersonnelCandidateAttributes.SpecializationT.Specialist)
        { // Chooses a high value for first skills and creates other skills that balances their totals.
            float valueAssigned = spmRandom.RandomNext(_specialistSkillsetRange.Value1, _specialistSkillsetRange.Value2);
            totalBudgetPointsFromSkills -= valueAssigned;
            personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[0], valueAssigned);

            for (i = 1; i < NumSkillsCompetencies; i++)
            {
                valueAssigned = spmRandom.RandomNext(averageSkillValue - 10, Math.Min(averageSkillValue + 10, _maxSkillCompetencyValue));
                totalBudgetPointsFromSkills -= valueAssigned;
                personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], valueAssigned);
            }
        }

        // Let's level out the remaining skill budget.
        if (totalBudgetPointsFromSkills > 0)
        {
            // Adds one point per skill per pass, in shuffled order, skipping skills already at the
            // max value. With 7 points left, one pass gives every skill +1 and a second pass gives
            // the first two skills another point. A fractional remainder such as 0.4 still adds a
            // full point, leaving -0.6.
            while (totalBudgetPointsFromSkills > 0)
            {
                for (i = 0; i < NumSkillsCompetencies && totalBudgetPointsFromSkills > 0; i++)
                {
                    float currentValue = personnelCandidate.GetSkillCompetency(randomizedSkillIndicesList[i]);
                    if (currentValue < _maxSkillCompetencyValue)
                    {
                        personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], currentValue + 1);
                        totalBudgetPointsFromSkills -= 1;
                    }
                }
            }
        }
        else if (totalBudgetPointsFromSkills < 0)
        { // Let's deduct the ones that have been overshot previously.
            // Mirrors the loop above by removing one point per skill per pass in the same shuffled
            // order, including the high specialist skills, and skipping skills at 0 or below.
            while (totalBudgetPointsFromSkills < 0)
            {
                for (i = 0; i < NumSkillsCompetencies && totalBudgetPointsFromSkills < 0; i++)
                {
                    float currentValue = personnelCandidate.GetSkillCompetency(randomizedSkillIndicesList[i]);
                    if (currentValue > 0)
                    {
                        personnelCandidate.SetSkillCompetency(randomizedSkillIndicesList[i], currentValue - 1);
                        totalBudgetPointsFromSkills += 1;
                    }
                }
            }
        }

        // The morale and learning potential ranges are chosen by the profile's enum values, while
        // age and salary use one shared range for every candidate.
        personnelCandidate.Morale = spmRandom.RandomNext(_moraleRanges[ (int)personnelCandidateAttributes.Morale ].Value1, _moraleRanges[ (int)personnelCandidateAttributes.Morale ].Value2);
        personnelCandidate.LearningPotential = spmRandom.RandomNext(_learningPotentialRanges[ (int)personnelCandidateAttributes.LearningPotential ].Value1, _learningPotentialRanges[ (int)personnelCandidateAttributes.LearningPotential ].Value2);
        
        personnelCandidate.Age = spmRandom.RandomNext(_ageRange.Value1, _ageRange.Value2);
        personnelCandidate.Salary = spmRandom.RandomNext(_salaryRange.Value1, _salaryRange.Value2);

        // Marks the candidate so later batch requests keep these values instead of regenerating
        // them.
        personnelCandidate.AttributesHaveBeenSet = true;
    }


    /// <summary>
    /// Called after GetNextBatchOfCandidates with the same batchSize so that the next request
    /// starts after this batch. It also clears the generated list, so SaveData stops writing these
    /// candidates, although the candidate objects keep their attributes.
    /// </summary>
    public void AcknowledgeCurrentBatchOfCandidates(EmployeeTypeT personnelType, int batchSize = HiringBatchSize)
    {
        _candidatesNextBatchStartIndex[(int)personnelType] += batchSize;
        _randomizedCandidates[(int)personnelType].Clear();
    }


    public PersonnelCandidate GetPersonnelCandidate(EmployeeTypeT personnelType, int globalID)
    {
        // Returns null if no candidate with that global ID exists.
        return _candidates[ (int) personnelType ].Find(o => o.GlobalID == globalID);
    }

    /// <summary>
    /// Updates skills in place on the player's active employees and reports each applied change in
    /// the two result objects, one entry per employee.
    /// </summary>
    public void UpdateFlightCrewsAndFlightControllersSkillAfterMission(List<MissionPersonnelAssignmentSlot> assignedFlightCrew, List<MissionPersonnelAssignmentSlot> assignedFlightControllers, MissionOutcome.MissionOutcomeT missionOutcome,
        Player player, SPMRandom spmRandom, out MissionAssignmentsUpdateResults flightCrewAssignmentsUpdateResults, out MissionAssignmentsUpdateResults flightControllersAssignmentsUpdateResults)
    {
        flightCrewAssignmentsUpdateResults = new MissionAssignmentsUpdateResults();
        foreach (MissionPersonnelAssignmentSlot flightCrewAssignmentSlot in assignedFlightCrew)
        { // Crew gets all the skills updated.
            Employee employee = player.GetActiveEmployee(flightCrewAssignmentSlot.EmployeeType, flightCrewAssignmentSlot.EmployeeID);

            MissionAssignmentUpdateResultEntry flightCrewMissionOutcomeEntry = new MissionAssignmentUpdateResultEntry(flightCrewAssignmentSlot.EmployeeType, flightCrewAssignmentSlot.EmployeeID, employee.GlobalID);
            
            float[] skillsCompetenciesArray = employee.GetAllSkillsCompetencies();
            for (int i = 0; i < skillsCompetenciesArray.Length; i++)
            {
                // The gain is a random fraction of the room left below the max. With a max of 100,
                // a skill of 60 and a ratio of 0.1, the gain is 4, so higher skills improve more
                // slowly.
                float availableRoomForImprovement = MaxSkillCompetencyValue - skillsCompetenciesArray[i];
                float valueUpdateRatio = spmRandom.RandomNext(FlightCrewSkillImprovementRange.Value1, FlightCrewSkillImprovementRange.Value2);
                float updateAmount = availableRoomForImprovement * valueUpdateRatio;
                flightCrewMissionOutcomeEntry.SetUpdateResults(i, GetCappedSkillCompetencyUpgrade(skillsCompetenciesArray[i], updateAmount));
                // Applies the capped value stored in the entry, so the employee's change matches
                // the reported result.
                employee.SetSkillCompetency(i, skillsCompetenciesArray[i] + flightCrewMissionOutcomeEntry.UpdateResults[i]);
            }
            
            flightCrewAssignmentsUpdateResults.UpdateResults.Add(flightCrewMissionOutcomeEntry);
        }

        flightControllersAssignmentsUpdateResults = new MissionAssignmentsUpdateResults();
        foreach (MissionPersonnelAssignmentSlot flightControllerAssignmentSlot in assignedFlightControllers)
        {// Flight Controllers only update the area that they work on.
            // Null slots are skipped here; the crew loop above has no such check.
            if (flightControllerAssignmentSlot == null) 
            {
                continue;
            }
            Employee employee = player.GetActiveEmployee(flightControllerAssignmentSlot.EmployeeType, flightControllerAssignmentSlot.EmployeeID);

            MissionAssignmentUpdateResultEntry flightControllerMissionOutcomeEntry = new MissionAssignmentUpdateResultEntry(flightControllerAssignmentSlot.EmployeeType, flightControllerAssignmentSlot.EmployeeID, employee.GlobalID);
            int skillIndex = flightControllerAssignmentSlot.SkillUsedIndex;
            // Read before the branch. For a general-skill index, this value sets the room for
            // improvement that is then split over all five skills.
            float currentSkillValue = employee.GetSkillCompetency(skillIndex);
            float availableRoomForImprovement = MaxSkillCompetencyValue - currentSkillValue;
            float valueUpdateRatio = spmRandom.RandomNext(FlightControllersSkillImprovementRange.Value1, FlightControllersSkillImprovementRange.Value2);
            float updateAmount = availableRoomForImprovement * valueUpdateRatio;

            // Indices 0 to NumSkillsCompetencies-1 are single skills; any larger index takes the
            // general-skill branch.
            if (skillIndex < NumSkillsCompetencies)
            { // If it's not - it's the general skill -.
                updateAmount = GetCappedSkillCompetencyUpgrade(currentSkillValue, updateAmount);
                flightControllerMissionOutcomeEntry.SetUpdateResults(skillIndex, updateAmount);
                employee.SetSkillCompetency(skillIndex, currentSkillValue + flightControllerMissionOutcomeEntry.UpdateResults[skillIndex]);
            }
            else
            { // If it's the general skill.
                // The gain is split into five parts. Each capped amount is carried into the next
                // iteration, so after one skill hits the cap, the following skills get at most
                // that smaller amount. With a gain of 10, each part is 2. If skill 0 is at 99.5
                // with a max of 100, it gets 0.5, and skills 1 to 4 then get at most 0.5 each.
                updateAmount /= 5f;
                for (int i = 0; i < 5; i++)
                {
                    updateAmount = GetCappedSkillCompetencyUpgrade(employee.GetSkillCompetency(i), updateAmount);
                    flightControllerMissionOutcomeEntry.SetUpdateResults(i, updateAmount);
                    employee.SetSkillCompetency(i, employee.GetSkillCompetency(i) + flightControllerMissionOutcomeEntry.UpdateResults[i]);
                }
            }
            flightControllersAssignmentsUpdateResults.UpdateResults.Add(flightControllerMissionOutcomeEntry);
        }
    }


    private float GetCappedSkillCompetencyUpgrade(float currentSkillCompetency, float updateResult)
    {
        // Returns the gain unchanged unless it would pass the max, in which case it returns only
        // the room left. With a max of 100, a skill of 95 and a gain of 8, the result is 5.
        return currentSkillCompetency + updateResult > MaxSkillCompetencyValue ? MaxSkillCompetencyValue - currentSkillCompetency : updateResult;
    }

		
    public bool IsEmployeeApproachingRetirementAge(EmployeeTypeT employeeType, int age)
    {
        // With a retirement age of 65, ages 63 and 64 count as approaching because the differences
        // 2 and 1 are below 3, while 62 does not.
        return (RetirementAge(employeeType) - age) < RetirementAgeThresholdInYears;
    }
}
