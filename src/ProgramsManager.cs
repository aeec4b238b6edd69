using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;


public class ProgramsManager : CoreManager
{
	private Dictionary<string, ProgramCategory>                    	_programCategories = new Dictionary<string, ProgramCategory>();
	private Dictionary<string, Dictionary<string, Program>>       	_programs          = new Dictionary<string, Dictionary<string, Program>>();	
	
	
	
	//----------------------------
	//----------------------------
	public ProgramsManager()
	{
	} //constructor	
	
	
	
	//----------------------------
	//----------------------------
	public Dictionary<string, ProgramCategory> ProgramCategories
	{
		get { return _programCategories; }
	} //ProgramCategories getter

	
	
	//----------------------------
	//----------------------------
	public override void Initialize(SPMRandom spmRandom,
						   	 		GameWorld gameWorld,
							 		SpaceAgencyT playerSpaceAgency,
							 		DifficultyLevelT difficultyLevel)
	{
		// Categories load before programs. Programs store only their category ID as a string and
		// are not cross-checked against the categories, so a program can sit in a category with no
		// ProgramCategory entry.
		InitializeProgramCategories();
		InitializePrograms(playerSpaceAgency);
		//------------------
		UpdateLanguageChange(_textScriptsManagerScriptRef);
	} //Initialize
	
	
	
	//----------------------------
	//----------------------------
	public override void Reset()
	{
		// Both maps must be cleared before Initialize runs again, because the loaders use Add,
		// which throws on keys that already exist.
		_programCategories.Clear();
		//-------------------------------
		_programs.Clear();
	} //Reset

	
	
	//----------------------------
	//----------------------------
	public override void UpdateLanguageChange(System.Object sender)
	{
		Debug.Log("Calling ProgramsManager::UpdateLanguageChange.");
		
		//-----------------------------------------
		if(sender is TextScriptsManager)
		{
			TextScriptsManager textScriptsManager = sender as TextScriptsManager;
			UpdateLanguageChangeProgramCategories(textScriptsManager);
			UpdateLanguageChangePrograms(textScriptsManager);
		} //if
	} //UpdateLanguageChange

	
	
	//----------------------------
	//----------------------------
	private void InitializeProgramCategories()
	{
		string scriptContent = _dataScriptsManagerScriptRef.GetScript("General Container",
																	  "ProgramCategories",
																	   ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		//-------------------
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(scriptContent);
		XmlNodeList programCategoryNodeList = xmlDocument.GetElementsByTagName("ProgramCategory");
		
		
		//Create a program category for each of the nodes in the xml document.
		foreach(XmlNode programCategoryNode in programCategoryNodeList)
		{
			ProgramCategory programCategory = new ProgramCategory();
			// A missing attribute makes the indexer return null, and InnerText then throws. Every
			// ProgramCategory node must carry ID and ProgramCategoryGroupID.
			programCategory.ID = programCategoryNode.Attributes["ID"].InnerText;
			// The string IDs are built as "ID-Name", for example "03-Name". They must match the
			// keys in the ProgramCategoriesStrings text script.
			programCategory.NameStringID        = programCategory.ID + "-" + "Name";
			programCategory.DescriptionStringID = programCategory.ID + "-" + "Description";
			programCategory.BriefStringID		= programCategory.ID + "-" + "Brief";
			programCategory.ProgramCategoryGroupID = (ProgramCategoryGroupIDT)System.Int32.Parse(programCategoryNode.Attributes["ProgramCategoryGroupID"].InnerText);
			
			
			//-----------------------------
			//Check for openning goals.
			if(programCategoryNode.HasChildNodes)
			{
				XmlNodeList childNodeList = programCategoryNode.ChildNodes;
				foreach(XmlNode childNode in childNodeList)
				{
					if(childNode.Name == "RequiredGoal")
					{
						string requiredGoalType = childNode.Attributes["Type"].InnerText;
						if(requiredGoalType == "Strict")
						{
							string requiredGoalID = childNode.Attributes["ID"].InnerText;
							programCategory.AddStrictGoalID(requiredGoalID);
						} //if
						else if(requiredGoalType == "Conjunctive")
						{
							ConjunctiveGoal conjunctiveGoal = new ConjunctiveGoal();
							
							// For a Conjunctive node with NumGoals 3, the attributes ID1, ID2 and
							// ID3 are read. Any of them missing throws. A count of zero adds an
							// empty conjunctive goal, and that goal never blocks opening the
							// category.
							int numRequiredGoals = System.Int32.Parse(childNode.Attributes["NumGoals"].InnerText);
							for(int n = 0; n < numRequiredGoals; ++n)
							{
								string requiredGoalID = childNode.Attributes["ID" + (n + 1)].InnerText;
								conjunctiveGoal.AddConjunctiveGoalID(requiredGoalID);
							} //for n
							//---------
							programCategory.AddConjunctiveGoals(conjunctiveGoal);
						} //else if
					} //if
				} //foreach
			} //if		
			
			//------------------------------
			_programCategories.Add(programCategory.ID, programCategory);
		} //foreach		
	} //InitializeProgramCategories

	
	
	//----------------------------
	//----------------------------
	private void InitializePrograms(SpaceAgencyT playerSpaceAgency)
	{
		//We create a temporary container for the programs. Later, we will sort them by program
		//category, index, and solar system element kind.
		Dictionary<string, Dictionary<string, Program>> temporaryProgramsStructure = 
			new Dictionary<string, Dictionary<string, Program>>();		
		
		string scriptContent = _dataScriptsManagerScriptRef.GetScript("General Container",
																	  "Programs",
																	  ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		//-------------------
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(scriptContent);
		XmlNodeList programNodeList = xmlDocument.GetElementsByTagName("Program");


	    for(int i = 0; i < programNodeList.Count; ++i)
		{
			XmlNode programNode = programNodeList[i];
			Program program = new Program();
			
			// The attribute must be present and parse as an integer, or the load throws. Zero or a
			// negative count skips the program before any other attribute is read, so such nodes
			// need no other attributes.
			int numMsnCfgs = System.Int32.Parse(programNode.Attributes["NumMsnCnfgs"].InnerText);
			// The numMsnCfgs attribute is used when the program is a reference. Programs without
			// mission configurations are skipped.
			if(numMsnCfgs <= 0)
			{
				continue;
			}
			
			program.PgmCtgID         = programNode.Attributes["PgmCtgID"].InnerText;
		    program.PgmID            = programNode.Attributes["PgmID"].InnerText;
			program.IndexInsidePgmCtg = System.Int32.Parse(programNode.Attributes["IndexInsidePgmCtg"].InnerText);
			// The keys take the form "PgmCtgID-PgmID-Name", for example "02-05-Name". They must
			// match the keys in the ProgramsStrings text script.
			program.NameStringID     = program.PgmCtgID + "-" + program.PgmID + "-" + "Name";
			program.DescriptionStringID = program.PgmCtgID + "-" + program.PgmID + "-" + "Description";
			program.ProgramCategoryGroupKind = (ProgramCategoryGroupIDT)System.Int32.Parse(programNode.Attributes["ProgramCategoryGroupID"].InnerText);
			// Enum.Parse accepts either the enum member name or its numeric value. Case counts,
			// and an unknown value throws.
			program.SpaceAgency = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), programNode.Attributes["SpaceAgency"].InnerText);
			// float.Parse uses the invariant culture, so a script value such as "1.5" is read the
			// same way on every system.
			program.OpeningCost = float.Parse(programNode.Attributes["OpeningCost"].InnerText, CultureInfo.InvariantCulture);
			program.MaintenanceCost = float.Parse(programNode.Attributes["MaintenanceCost"].InnerText, CultureInfo.InvariantCulture);
			
			if(programNode.HasChildNodes)
			{
				XmlNodeList childNodeList = programNode.ChildNodes;
				foreach(XmlNode childNode in childNodeList)
				{
					if(childNode.Name == "OpeningCostDeductions")
					{
						foreach(XmlNode deductionNode in childNode.ChildNodes)
						{
							string deductedPgmID       = deductionNode.Attributes["PgmID"].InnerText;
							float  deductionFactor     = float.Parse(deductionNode.Attributes["DeductionFactor"].InnerText, CultureInfo.InvariantCulture);
							program.AddOpeningCostDeduction(deductedPgmID, deductionFactor);
						} //foreach
					} //if
					else if(childNode.Name == "RequiredMsnComponents")
					{
						// The attributes are read as ID1 through IDn, using the same scheme as the
						// conjunctive goals of categories.
						int numMsnCmps = System.Int32.Parse(childNode.Attributes["NumMsnCmps"].InnerText);
						for(int n = 0; n < numMsnCmps; ++n)
						{
							string msnCmpID = childNode.Attributes["ID" + (n + 1)].InnerText;
							program.AddRequiredMsnCmpID(msnCmpID);
						} //for n
					} //else if
					else if(childNode.Name == "RequiredGoal")
					{
						string requiredGoalType = childNode.Attributes["Type"].InnerText;
						// Goal types other than Strict are silently ignored for programs.
						if(requiredGoalType == "Strict")
						{
							string requiredGoalID = childNode.Attributes["ID"].InnerText;
							program.AddStrictGoalID(requiredGoalID);
						} //if
					} //else if
					else if(childNode.Name == "HistoricFacts")
					{
						XmlNodeList innerChildNodeList = childNode.ChildNodes;
						foreach(XmlNode innerChildNode in innerChildNodeList)
						{
							program.AddHistoricFactStringID(innerChildNode.InnerText);
						} //foreach			
					} //else if
				} //foreach
			} //if
			
			
			// NOTE: We could ignore the package at this point, and the program wouldn't come into existance, in other
			//       words, it will be weird/error if you try to launch a program that is missing, since the Program
			//       class will not have been constructed.
			if(ElementPassesSpaceAgencyTest(playerSpaceAgency, program.SpaceAgency))
			{
				//Get the dictionary of programs that corresponds to the program category we currently are constructing.
				Dictionary<string, Program> programCategoryPrograms = null; 
 
				// Programs are grouped per category, and the inner dictionary is created on first
				// use. A duplicate PgmCtgID-PgmID pair makes the Add below throw and stops the
				// whole load.
				if(! temporaryProgramsStructure.TryGetValue(program.PgmCtgID, out programCategoryPrograms))
				{
					programCategoryPrograms = new Dictionary<string, Program>();
					temporaryProgramsStructure.Add(program.PgmCtgID, programCategoryPrograms);
				} //if
			
				//Add the current program in the appropriate programs dictionary
				programCategoryPrograms.Add(program.PgmCtgID + "-" + program.PgmID, program);
			} //if
		} //for i
		
		//Sort the elements of temporaryProgramsStructure. By calling SortProgramsBasedOnIndex, elements
		//will be added to _programs.
		SortProgramsBasedOnIndex(temporaryProgramsStructure, _programs);
	} //InitializePrograms
	
	
	
	
	//----------------------------
	//----------------------------
	//Variable temporaryProgramsStructure contains all programs in _programs.
	private void SortProgramsBasedOnIndex(Dictionary<string, Dictionary<string, Program>> temporaryProgramsStructure,
				                          Dictionary<string, Dictionary<string, Program>> outputProgramsStructure)
	{
		// Every category key in the temporary structure is added once to the output, so the output
		// must start empty. Calling this without Reset first makes Add throw on the first repeated
		// category.
		foreach(KeyValuePair<string, Dictionary<string, Program>> entry in temporaryProgramsStructure)
		{
			//Copy the program structure by moving them into a list.
			List<Program> programsList = new List<Program>();	
			foreach(KeyValuePair<string, Program> idEntry in entry.Value)
			{
				programsList.Add(idEntry.Value);
			} //foreach	
			
			//Sort the actual list of programs.
			programsList = programsList.OrderBy(o => o.IndexInsidePgmCtg).ToList();
			
			//----------------------
			//Create a sorted list of programs for an specific program category.
			Dictionary<string, Program> programsWithinProgramCategory = new Dictionary<string, Program>();
			foreach(Program program in programsList)
			{
				string key = program.PgmCtgID + "-" + program.PgmID;
				// Each program is stored as a new Program built from the parsed one. The output
				// dictionary is filled in sorted order, but a Dictionary gives no guaranteed
				// enumeration order, which is why GetProgramsAsList sorts again.
				programsWithinProgramCategory.Add(key, new Program(program));
			} //foreach
			
			//Add the sorted list into the actual program structure.
			outputProgramsStructure.Add(entry.Key, programsWithinProgramCategory);
		} //foreach		
	} //SortProgramsBasedOnIndex
	
	
	
	
	//-----------------------------
	//-----------------------------
	private void UpdateLanguageChangeProgramCategories(TextScriptsManager textScriptsManager)
	{
		TextScriptLoaderNumKey textScriptLoaderNumKey = 
			new TextScriptLoaderNumKey(textScriptsManager.GetScript("General Container",
																    "ProgramCategoriesStrings",
																    ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
										"ProgramCategoriesStrings");
		//---------------
		foreach(KeyValuePair<string, ProgramCategory> entry in _programCategories)
		{
			entry.Value.Name        = textScriptLoaderNumKey.GetString(entry.Value.NameStringID);
			entry.Value.Description = textScriptLoaderNumKey.GetString(entry.Value.DescriptionStringID);
			entry.Value.Brief       = textScriptLoaderNumKey.GetString(entry.Value.BriefStringID);
		} //foreach
		
		//--------------------
		PrintAllProgramCategories();
	} //UpdateLanguageChangeProgramCategories

	
	
	//-----------------------------
	//-----------------------------
	private void UpdateLanguageChangePrograms(TextScriptsManager textScriptsManager)
	{		
		TextScriptLoaderNumKey textScriptLoaderNumKey = 
			new TextScriptLoaderNumKey(textScriptsManager.GetScript("General Container",
																    "ProgramsStrings",
																    ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
										"ProgramsStrings");
	
		TextScriptLoaderAlphaNumKey textScriptLoaderAlphaNumKey =
			new TextScriptLoaderAlphaNumKey(textScriptsManager.GetScript("General Container",
																		 "ProgramsHistoricFactsStrings",
																		 ScriptsManager.ScriptLocationType.ApplicationDataPathFolder),
											"ProgramsHistoricFactsStrings");
		//----------
		foreach(KeyValuePair<string, Dictionary<string, Program>> entry in _programs)
		{
			foreach(KeyValuePair<string, Program> idEntry in entry.Value)
			{
				idEntry.Value.Name        = textScriptLoaderNumKey.GetString(idEntry.Value.NameStringID);
				idEntry.Value.Description = textScriptLoaderNumKey.GetString(idEntry.Value.DescriptionStringID);
				// The historic fact key is "PgmCtgID-PgmID" with no suffix, unlike the name and
				// description keys.
				idEntry.Value.HistoricFact = textScriptLoaderAlphaNumKey.GetString(idEntry.Value.PgmCtgID + "-" + idEntry.Value.PgmID);
			} //foreach
		} //foreach
		
		//-----------------
		PrintAllPrograms();
	} //UpdateLanguageChangePrograms	

	
	
	//-----------------------------
	//-----------------------------
	private void PrintAllProgramCategories()
	{
	} //PrintAllProgramCategories
	
	
	
	//----------------------------
	//----------------------------	
	private void PrintAllPrograms()
	{
	} //PrintAllPrograms
	
	
	
	//----------------------------
	//----------------------------
	// Retrieval
	//----------------------------
	//----------------------------
	public List<string> GetAllProgramCategoriesIDs()
	{
		List<string> pgmCtgsIDs = new List<string>();
		
		foreach(KeyValuePair<string, ProgramCategory> entry in _programCategories)
		{
			pgmCtgsIDs.Add(entry.Key);
		} //foreach
		
		return pgmCtgsIDs;
	} //GetAllProgramCategoriesIDs
	
	
	
	//----------------------------
	//----------------------------
	public int GetNumProgramsForProgramCategory(string pgmCtgID)
	{
		Dictionary<string, Program> programCategoryPrograms = GetPrograms(pgmCtgID);
		
		// GetPrograms never returns null, so an unknown category yields 0 through the Count of the
		// empty dictionary.
		return programCategoryPrograms != null ? programCategoryPrograms.Count : 0;
	} //GetNumProgramsForProgramCategory
	
	
	
	//----------------------------
	//----------------------------
	public Dictionary<string, Program> GetPrograms(string pgmCtgID)
	{
		Dictionary<string, Program> programCategoryPrograms = null; 
 
		if(_programs.TryGetValue(pgmCtgID, out programCategoryPrograms))
		{
			return programCategoryPrograms;
		} //if
		
		//Program category does not exist. We return an empty dictionary, so an empty panel can be rendered.
		return new Dictionary<string, Program>();
	} //GetPrograms
	
	
	
	//----------------------------
	//----------------------------
	public bool DoesProgramExist(string pgmCtgID, string pgmID)
	{
		Dictionary<string, Program> programCategoryPrograms = null; 
 
		if(_programs.TryGetValue(pgmCtgID, out programCategoryPrograms))
		{
			//-----------------------------------------
			// Check if the program exists
			foreach(KeyValuePair<string, Program> programEntry in programCategoryPrograms)
			{
				// This is a linear scan that matches PgmID only, instead of a keyed lookup on
				// "PgmCtgID-PgmID". Any program in the category whose PgmID matches counts.
				if(programEntry.Value.PgmID.Equals(pgmID))
				{
					return true;
				} //if
			} //foreach
		} //if
		
		//---------
		return false;		
	} //DoesProgramExist
	
	

	//----------------------------
	//----------------------------
	public List<Program> GetProgramsAsList(string pgmCtgID)
	{
		//This function converts the programsList from dictionary representation to list representation.
		List<Program> programsList = new List<Program>();
		Dictionary<string, Program> programsCategoryPrograms = GetPrograms(pgmCtgID);
		
		foreach(KeyValuePair<string, Program> entry in programsCategoryPrograms)
		{
			programsList.Add(entry.Value);
		} //foreach	
		
		//------------------------
		return programsList.OrderBy(o => o.IndexInsidePgmCtg).ToList();
	} //GetProgramsAsList
	
	
	
	//----------------------------
	//----------------------------
	public string GetProgramCategoryName(string pgmCtgID)
	{
		ProgramCategory programCategory = GetProgramCategory(pgmCtgID);
		return programCategory != null ? programCategory.Name : string.Empty;
	} //GetProgramCategoryName

	
	
	//----------------------------
	//----------------------------
	public string GetProgramName(string pgmCtgID, string pgmID)
	{
		Program program = GetProgram(pgmCtgID, pgmID);
		return program != null ? program.Name : string.Empty;
	} //GetProgramName
	
	
	
	//-----------------------------
	//-----------------------------
	public string GetProgramName(string pgmCodeID)
	{
		// The code ID must look like "PgmCtg-Pgm", for example "02-05". An ID with no dash makes
		// tokens[1] throw IndexOutOfRangeException. Anything after a second dash is ignored.
		string[] tokens = pgmCodeID.Split(new string[] { "-" }, StringSplitOptions.None);
		return GetProgramName(tokens[0], tokens[1]);
	} //GetProgramName
	
	
	
	//----------------------------
	//----------------------------
	private ProgramCategory GetProgramCategory(string pgmCtgID)
	{
		ProgramCategory programCategory = null;
		
		if(_programCategories.TryGetValue(pgmCtgID, out programCategory))	
		{
			return programCategory;
		} //if
		
		Debug.LogError("Cannot find PgmCtgID: " + pgmCtgID);
		return null;
	} //GetProgramCategory
	
	
	
	//----------------------------
	//----------------------------
	private Program GetProgram(string pgmCtgID, string pgmID)
	{
		// GetPrograms never returns null; an unknown category gives an empty dictionary. So an
		// unknown category falls through to the error log below as well.
		Dictionary<string, Program> programCategoryPrograms = GetPrograms(pgmCtgID);
		if(programCategoryPrograms != null)
		{
			Program program = null;
			string programCodeID = pgmCtgID + "-" + pgmID;
			
			if(programCategoryPrograms.TryGetValue(programCodeID, out program))	
			{
				return program;
			} //if
		
		    Debug.LogError("Cannot find PgmID with key: " + programCodeID);	
		} //if
		
		//-----------------
		return null;
	} //GetProgram
	
	
	
	//----------------------------
	//----------------------------
	public string GetProgramCategoryDescription(string pgmCtgID)
	{
		// This relies on GetProgramCategory returning non-null. An unknown ID logs an error and
		// then throws NullReferenceException. The same holds for the other accessors that
		// dereference GetProgramCategory or GetProgram directly.
		return GetProgramCategory(pgmCtgID).Description;
	} //GetProgramCategoryDescription

	
	
	//----------------------------
	//----------------------------
	public string GetProgramCategoryBrief(string pgmCtgID)
	{
		return GetProgramCategory(pgmCtgID).Brief;
	} //GetProgramCategoryBrief
	
	
	
	//----------------------------
	//----------------------------
	public string GetProgramDescription(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).Description;
	} //GetProgramDescription
		
	

	//----------------------------
	//----------------------------
	public int GetProgramNumHistoricFacts(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).HistoricFacts.Count;
	} //GetProgramHistoricFacts



	//----------------------------
	//----------------------------
	public string GetProgramHistoricFact(string pgmCtgID, string pgmID, int index)
	{
		return GetProgram(pgmCtgID, pgmID).HistoricFacts[index];
	} //GetProgramHistoricFacts
	
	
	
	//-----------------------------
	//-----------------------------
	public string GetProgramHistoricFact(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).HistoricFact;
	} //GetProgramHistoricFact
	
	
	
	//----------------------------
	//----------------------------
	//Used in the overview panel to know to what group category does this program belong to.
	public ProgramCategoryGroupIDT GetProgramCategoryGroupID(string pgmCtgID)
	{
		return GetProgramCategory(pgmCtgID).ProgramCategoryGroupID;
	} //GetProgramCategoryGroupID
	
	
	
	//----------------------------
	//----------------------------
	public bool CanOpenProgramCategory(string pgmCtgID, List<string> fulfilledGoalsIDs)
	{
		List<string> unfulfilledGoalsIDs = new List<string>();
		List<ConjunctiveGoal> unfulfilledConjunctiveGoalsIDs = new List<ConjunctiveGoal>();
		
		return CanOpenProgramCategory(pgmCtgID,
				   			   		  fulfilledGoalsIDs,
					               	  unfulfilledGoalsIDs,
				                   	  unfulfilledConjunctiveGoalsIDs);	
	} //CanOpenProgramCategory
	
	

	//----------------------------
	//CanOpenProgramCategory is a public function now, since we need it to make a graphical selector for
	//every goal that we don't have that is needed for opening a specific program category.
	public bool CanOpenProgramCategory(string pgmCtgID,
								 	   List<string> fulfilledGoalsIDs,
								 	   List<string> unfulfilledGoalsIDs,
									   List<ConjunctiveGoal> unfulfilledConjunctiveGoalsIDs)
	{
		// The output lists are cleared first, so callers can reuse the same lists between calls
		// without old entries piling up.
		unfulfilledGoalsIDs.Clear();
		unfulfilledConjunctiveGoalsIDs.Clear();
		
		//-----------------------------------------
		//Check the strict goals
		ProgramCategory pgmCtg = _programCategories[pgmCtgID];
		foreach(string goalID in pgmCtg.StrictGoalsIDs)
		{
			// A category with no strict goals and no conjunctive goals always passes. The ID match
			// is exact and case-sensitive.
			if(fulfilledGoalsIDs.FindIndex(o => o.Equals(goalID)) == -1)
			{
				unfulfilledGoalsIDs.Add(goalID);
			} //if
		} //foreach
		
		
		//-----------------------------------------------------
		//Check the conjunctive goals.
		foreach(ConjunctiveGoal conjunctiveGoal in pgmCtg.ConjunctiveGoalsList)
		{						
			// A conjunctive goal counts as unfulfilled as soon as one of its IDs is missing. The
			// goal is added once, thanks to the break, so the caller receives whole goal groups
			// rather than single IDs.
			foreach(string goalID in conjunctiveGoal.IDs)
			{
				if(fulfilledGoalsIDs.FindIndex(o => o.Equals(goalID)) == -1)
				{
					unfulfilledConjunctiveGoalsIDs.Add(conjunctiveGoal);
					break;
				} //if
			} //foreach
		} //foreach
		
		return (unfulfilledGoalsIDs.Count == 0 && unfulfilledConjunctiveGoalsIDs.Count == 0);	 
	} //CanOpenProgramCategory
	
	
	
	//----------------------------
	//----------------------------
	public bool CanOpenProgram(string pgmCtgID, 
							   string pgmID,
							   List<string> fulfilledGoalsIDs, 
							   List<string> unfulfilledGoalsIDs)
	{		
		// The list is cleared first for the same reason. Only strict goals are checked for
		// programs, because the loader reads only Strict RequiredGoal nodes for programs.
		unfulfilledGoalsIDs.Clear();

		//-----------------------------------------
		//Check the strict goals
		Program program = GetProgram(pgmCtgID, pgmID);
		foreach(string goalID in program.StrictGoalsIDs)
		{
			if(! fulfilledGoalsIDs.Contains(goalID))
			{
				unfulfilledGoalsIDs.Add(goalID);
			} //if
		} //foreach
		
		//---------------------------
		return unfulfilledGoalsIDs.Count == 0;
	} //CanOpenProgram
	
	
	
	//----------------------------
	//----------------------------
	// Note: As of 11/20/2017, the function with no deductions is only used in EventComponent.
	public float GetProgramOpeningCost(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).OpeningCost;
	} //GetProgramOpeningCost
	
	
	
	//----------------------------
	//----------------------------
	//This function retrieves the opening cost and subtracts its opening cost based on the discount factor
	//of the programs that the player currently has to (possibly) reduce its opening cost.
	//---------
	// Note: As of 11/20/2017, the function is no longer being used, but since we log the actual programs that
	//       the player opens (creates a package), then we could write a function that checks if the player
	//       had any deductions at the moment that he/she was about to open the specified program.
	public float GetProgramOpeningCostWithDeductions(string pgmCtgID, string pgmID, Player player,
												   out float programOpeningCostDeduction)
	{
		//Get a list of all possible deductions
		List<Program.OpeningCostDeduction> openingCostDeductionsList = GetProgram(pgmCtgID, pgmID).OpeningCostDeductions;
		
		//get the deduction factor for the specified program
		float factor = 0.0f;
		foreach(Program.OpeningCostDeduction entry in openingCostDeductionsList)
		{	
			if(player.IsProgramOpened(entry.ProgramID))
			{
				// Factors from every opened program add together. Negative factors in the data are
				// not rejected and would raise the cost.
				factor += entry.DeductionFactor;
			} //if
		} //forech
		
		//Factor should be at most 100%
		if(factor > 100.0f)
		{
			factor = 100.0f;
		} //if
		
		
		//----------------------
		float programOpeningCost = GetProgramOpeningCost(pgmCtgID, pgmID);
		// The factor is a percentage, not a fraction. For example, two opened programs with
		// factors 30 and 20 give 50, and an opening cost of 1000 gives a deduction of 500 and a
		// returned cost of 500. Totals above 100 are capped, so the returned cost never drops
		// below zero when the cost is not negative.
		programOpeningCostDeduction = (factor / 100.0f) * programOpeningCost;
		
		// We deduct the factor from the opening cost so that by opening the program we get the original program opening cost back.
		return (programOpeningCost - programOpeningCostDeduction);
	} //GetProgramOpeningCostWithDeductions

	
	
	//----------------------------
	//----------------------------
	public float GetProgramMaintenanceCost(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).MaintenanceCost;	
	} //GetProgramMaintenanceCost
	
	
	
	//-----------------------------
	//-----------------------------
	//This function returns how much does the program cost based on the mission components
	//that said program uses.
	public float GetProgramMissionComponentsMaintenanceCost(string pgmCtgID, string pgmID,
														    MissionComponentsManager missionComponentsManager)
	{
		float missionComponentsMaintenanceCost = 0.0f;
		List<string> pgmMissionComponents = GetProgramReqMissionComponentsIDs(pgmCtgID, pgmID);
		foreach(string pgmMissionComponent in pgmMissionComponents)
		{
			// Each listed component adds its cost once. A component ID listed twice in the script
			// is counted twice.
			missionComponentsMaintenanceCost += missionComponentsManager.GetMissionComponentMaintenanceCost(pgmMissionComponent);
		} //foreach
		
		return missionComponentsMaintenanceCost;
	} //GetProgramMissionComponentsMaintenanceCost

	
	
	//-----------------------------
	//-----------------------------
	//This function returns how much does the program cost based on the mission components
	//that said program uses.
	public float GetProgramMaintenanceCostIncludingMissionComponents(string pgmCtgID, string pgmID,
															  		 MissionComponentsManager missionComponentsManager)
	{
		return (GetProgramMaintenanceCost(pgmCtgID, pgmID) + 
				GetProgramMissionComponentsMaintenanceCost(pgmCtgID, pgmID, missionComponentsManager));
	} //GetProgramMaintenanceCostIncludingMissionComponents

	
	
	//-----------------------------
	//-----------------------------
	public List<string> GetProgramReqMissionComponentsIDs(string pgmCtgID, string pgmID)
	{
		return GetProgram(pgmCtgID, pgmID).RequiredMsnCmpsIDs;
	} //GetProgramReqMissionComponentsIDs
	
	
	
	//------------------------------
	//------------------------------
	// This function returns a Boolean value indicating of the specified mission component id
	// is one of the mission components that the program also uses.
	public bool MissionComponentBelongsToProgram(string msnCmpID, string pgmCtgID, string pgmID)
	{
		// The match is exact and case-sensitive. An unknown program makes GetProgram return null,
		// and this line then throws.
		int index = GetProgram(pgmCtgID, pgmID).RequiredMsnCmpsIDs.FindIndex(o => o.Equals(msnCmpID));
		return (index != -1);
	} //MissionComponentBelongsToProgram
	
	
	
	//------------------------------
	//------------------------------
	public List<ProgramID> GetAllProgramsThatUseMissionComponent(string msnCmpID)
	{
		List<ProgramID> programsThatUseMissionComponent = new List<ProgramID>();
		
		foreach(KeyValuePair<string, Dictionary<string, Program>> entry in _programs)
		{
			foreach(KeyValuePair<string, Program> idEntry in entry.Value)
			{	
				// This looks up each program again by ID instead of using idEntry.Value directly.
				// The result is the same, at the cost of two extra dictionary lookups per program.
				if(MissionComponentBelongsToProgram(msnCmpID, idEntry.Value.PgmCtgID, idEntry.Value.PgmID))
				{
					programsThatUseMissionComponent.Add(new ProgramID(idEntry.Value.PgmCtgID, idEntry.Value.PgmID));
				} //if
			} //foreach
		} //foreach
		
		//-----------------
		return programsThatUseMissionComponent;
	} //GetAllProgramsThatUseMissionComponent
	
	

	//----------------------------
	//----------------------------
	//This is function is used to get the total of all opening cost based on the programs that the player has.
	//This is used in the overview when the player can see the total funds it was awarded and how much
	//it owes in opening and maintenance cost.
	public float GetSumOfProgramsOpeningCosts(List<ProgramID> openedPrograms,
									  		  ProgramCategoryGroupIDT programCategoryGroupID)
	{
		float openingCostSum = 0.0f;
		//----------------
		foreach(ProgramID programID in openedPrograms)
		{			
			// RoboticAndCrewed works as "all groups". Every opened program is counted regardless
			// of the group of its category.
			if((programCategoryGroupID == ProgramCategoryGroupIDT.RoboticAndCrewed) ||
			    GetProgramCategoryGroupID(programID.PgmCtgID) == programCategoryGroupID)
			{		
				// This sums the base opening costs without deductions.
				openingCostSum += GetProgramOpeningCost(programID.PgmCtgID, programID.PgmID);
			} //if
		} //foreach		
		
		//-----------------
		return openingCostSum;
	} //GetSumOfProgramsOpeningCosts
	
	
	
	//----------------------------
	//----------------------------
    //This function adds all program category ids that correspond to the specified ProgramCategoryKindT.
	public void GetPgmCtgIDsBasedOnProgramCategoryKind(ref List<string> pgmCtgIDs, ProgramCategoryKindT ProgramCategoryKind)
	{
		// The mapping appends to the caller's list without clearing it, so calling it twice for
		// the same kind adds duplicates. An unhandled kind adds nothing.
		switch(ProgramCategoryKind)
		{
			case ProgramCategoryKindT.PROGRAM_CATEGORY_MOON:
			{
				// Moon and Lunar Exploration
				pgmCtgIDs.Add("02");
				// Lunar Science
				pgmCtgIDs.Add("03");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_SUN:
			{
				// Sun
				pgmCtgIDs.Add("04");
				// Heliophysics
				pgmCtgIDs.Add("05");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_INNER_PLANETS:
			{
				// Earth
				pgmCtgIDs.Add("00");
				// Earth Science
				pgmCtgIDs.Add("01");
				// Mercury
				pgmCtgIDs.Add("06");
				// Mercury Science
				pgmCtgIDs.Add("07");
				// Venus
				pgmCtgIDs.Add("08");
				// Venus Science
				pgmCtgIDs.Add("09");
				// Mars
				pgmCtgIDs.Add("10");
				// Mars Science
				pgmCtgIDs.Add("11");
				// Mars Robotic Exploration
				pgmCtgIDs.Add("12");
				// Mars Crewed Exploration
				pgmCtgIDs.Add("13");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_OUTER_AND_DWARF_PLANETS:
			{
				// Jupiter
				pgmCtgIDs.Add("14");
				// Jupiter Science
				pgmCtgIDs.Add("15");
				// Saturn
				pgmCtgIDs.Add("16");
				// Saturn Science
				pgmCtgIDs.Add("17");
				// Uranus
				pgmCtgIDs.Add("18");
				// Neptune
				pgmCtgIDs.Add("19");
				// Dwarf Planets
				pgmCtgIDs.Add("20");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_ASTEROIDS_AND_COMETS:
			{
				// Asteroids
				pgmCtgIDs.Add("21");
				// Asteroid Science
				pgmCtgIDs.Add("22");
				// Comets
				pgmCtgIDs.Add("23");
				// Comet Science
				pgmCtgIDs.Add("24");
				break;
			} 
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_OUTER_HELIOSPHERE:
			{
				// Outer Heliosphere
				pgmCtgIDs.Add("25");
				break;
			}

			
			//Space planes in Earth's orbit.
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_SPACE_PLANES:
			{
				// Reusable Robotic
				pgmCtgIDs.Add("26");
				// Reusable Crewed
				pgmCtgIDs.Add("32");
				break;
			}
			
			//Capsules and re-entry vehicles.
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_BALLISTIC_CAPSULES:
			{
				// Ballistic Robotic
				pgmCtgIDs.Add("27");
				// Ballistic Crewed
				pgmCtgIDs.Add("28");
				// Lifting Robotic
				pgmCtgIDs.Add("30");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_LUNAR_EXPEDITIONS:
			{
				// Robotic Lunar Expedition
				pgmCtgIDs.Add("29");
				// Crewed Lunar Expedition
				pgmCtgIDs.Add("31");
				// Crewed Lunar Base
				pgmCtgIDs.Add("38");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_SPACE_STATIONS:
			{
				// Space Station
				pgmCtgIDs.Add("33");
				// Space Science
				pgmCtgIDs.Add("34");
				// Space Technology
				pgmCtgIDs.Add("35");
				// International Space Station
				pgmCtgIDs.Add("36");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_SSTO_VEHICLES:
			{
				// Single Stage To Orbit Reusable Robotic
				pgmCtgIDs.Add("37");
				break;
			}
			
			case ProgramCategoryKindT.PROGRAM_CATEGORY_MARS_EXPEDITIONS:
			{
				// Crewed Mars Expedition
				pgmCtgIDs.Add("39");
				break;
			}

			default:
			{
				break;
			}
		} //switch
	} //GetPgmCtgIDsBasedOnProgramCategoryKind
	
	
	
	//-----------------------------
	//-----------------------------
	// This function retrieves the solar system element kind based on the specified program category id.
	public SolarSystemElementsKindT GetSolarSystemElementKindBasedOnPgmCtgID(string pgmCtgID)
	{
		// The checks are independent ifs, and each ID appears in only one of them, so at most one
		// assignment matches. IDs without a body, such as "01" or "29"'s science counterparts,
		// stay UNDEFINED.
		SolarSystemElementsKindT solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED;
        
        if(pgmCtgID.Equals("04"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_SUN;
        } //if
        
        if(pgmCtgID.Equals("06"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MERCURY;
        } //if
        
        if(pgmCtgID.Equals("08"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_VENUS;
        } //if
		
		if(pgmCtgID.Equals("00") || pgmCtgID.Equals("26") || pgmCtgID.Equals("27") ||
		   pgmCtgID.Equals("28") || pgmCtgID.Equals("30"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_EARTH;
        } //if
		
		// These IDs must stay in step with the EARTH and MOON cases of
		// GetPgmCtgsIDsBasedOnSolarSystemElementKind, so the two lookups map back and forth.
		if(pgmCtgID.Equals("02") || pgmCtgID.Equals("29"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MOON;
        } //if		
		
		if(pgmCtgID.Equals("10"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MARS;
        } //if		
		
		if(pgmCtgID.Equals("14"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_JUPITER;
        } //if
		
		if(pgmCtgID.Equals("16"))
        {
            solarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_SATURN;
        } //if			
		
		
		//--------------------------
		return solarSystemElementKind;
	} //GetSolarSystemElementKindBasedOnPgmCtgID
	
	
	
	//------------------------------
	//------------------------------
	// This function converts a list of program category ids as strings into a list of ProgramID.
	public List<ProgramID> GetPgmCtgsIDsAsProgramIDsBasedOnSolarSystemElementKind(SolarSystemElementsKindT solarSystemElementKind)
	{
		List<string> stringList = GetPgmCtgsIDsBasedOnSolarSystemElementKind(solarSystemElementKind);
		List<ProgramID> pgmCtgsIDsAsProgramIDsList = new List<ProgramID>();
		
		foreach(string stringPgmCtgID in stringList)
		{
			// The program ID is left empty. The resulting ProgramID names only a category, not a
			// single program.
			pgmCtgsIDsAsProgramIDsList.Add(new ProgramID(stringPgmCtgID, string.Empty));
		} //foreach
		
		return pgmCtgsIDsAsProgramIDsList;
	} //GetPgmCtgsIDsAsProgramIDsBasedOnSolarSystemElementKind
	
	
	
	//----------------------------
	//----------------------------
	// This function returns the ids of all program categories based on the solar system element
	// that was selected in the programs selector panel.
	public List<string> GetPgmCtgsIDsBasedOnSolarSystemElementKind(SolarSystemElementsKindT solarSystemElementKind)
	{
		List<string> pgmCtgsIDsList = new List<string>();
		
		switch(solarSystemElementKind)
		{
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_SUN:
			{
				pgmCtgsIDsList.Add("04");
				break;
			} //case SUN
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MERCURY:
			{
				pgmCtgsIDsList.Add("06");
				break;
			} //case MERCURY
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_VENUS:
			{
				pgmCtgsIDsList.Add("08");
				break;
			} //case VENUS
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_EARTH:
			{
				pgmCtgsIDsList.Add("00");
				//Add extra programs that are in the Inner Planets selector panel, but belong
				//to the Human Exploration boosters panel.
				pgmCtgsIDsList.Add("26");
				pgmCtgsIDsList.Add("27");
				pgmCtgsIDsList.Add("28");
				pgmCtgsIDsList.Add("30");
				break;
			} //case EARTH
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MOON:
			{
				pgmCtgsIDsList.Add("02");
				//Add extra programs that are in the Inner Planets selector panel.
				pgmCtgsIDsList.Add("29");
				break;
			} //case MOON			
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_MARS:
			{
				pgmCtgsIDsList.Add("10");
				break;
			} //case MARS
			
			// These bodies return an empty list. The panel then shows no categories for them.
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_ASTEROIDS:
			{
				break;
			} //case ASTEROIDS
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_JUPITER:
			{
				pgmCtgsIDsList.Add("14");
				break;
			} //case JUPITER
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_SATURN:
			{
				pgmCtgsIDsList.Add("16");
				break;
			} //case SATURN
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_URANUS:
			{
				break;
			} //case URANUS
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_NEPTUNE:
			{
				break;
			} //case NEPTUNE
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_COMETS:
			{
				break;
			} //case COMETS
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_DWARF_PLANETS:
			{
				break;
			} //case DWARF_PLANETS
			
			case SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_OUTER_HELIOSPHERE:
			{
				break;
			} //case OUTER_HELIOSPHERE

			default:
			{
				break;				
			}//default
		} //switch    

		//------------
		return pgmCtgsIDsList;
	} //GetPgmCtgsIDsBasedOnSolarSystemElementKind

} //ProgramsManager
