/*
 * Defines the data behind missions and moves it to and from XML. The types cover text for a
 * mission's final outcome, a record of a played mission, per-step failure tables, a mission step
 * definition, and the influence one step's glitch has on later steps. MissionRecord and
 * MissionStepGlitchInfluenceInFutureStep each pair a SaveData, which builds an XmlElement, with a
 * LoadData that reads the same element and attribute names back, so the two halves must change
 * together. MissionFailures.Load and MissionStep.Load instead parse definition XML. They also
 * write into objects the caller owns: a failure dictionary, slot-ID sets and the Mission that
 * collects achieved goals.
 */
using System.Collections.Generic;
using System.Xml;

public class MissionOutcome  {

	public MissionOutcome() {
	}

	/// <summary>
	/// Maps an outcome to the text shown for it. A value not matched by any case returns an empty
	/// string rather than throwing.
	/// </summary>
	static public string MissionOutcomeToString( MissionOutcomeT missionOutcome  ) {

		string missionOutcomeStr = string.Empty;
		switch ( missionOutcome ) {
		case MissionOutcomeT.MISSION_OUTCOME_CANCELLED:
			missionOutcomeStr = "Mission Cancelled";
			break;
		case MissionOutcomeT.MISSION_OUTCOME_CATASTROPHIC:
			missionOutcomeStr = "Catastrophic Mission";
			break;
		case MissionOutcomeT.MISSION_OUTCOME_FAILURE:
			missionOutcomeStr = "Mission Failed";
			break;
		case MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL:
			missionOutcomeStr = "Nearly Successful Mission";
			break;
		case  MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL:
			missionOutcomeStr = "Successful Mission";
			break;
		case MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS:
			// Both scrubbed outcomes embed a newline, so their text always takes two lines
			// wherever it is shown.
			missionOutcomeStr = "Mission Scrubbed And\nPostponed For A Few Days";
			break;
		case MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON:
			missionOutcomeStr = "Mission Scrubbed And\nPostponed Second Time";
			break;
		}

		return missionOutcomeStr;
	}

	/// <summary>
	/// MissionRecord saves this value as its name and reads it back with Enum.Parse. Renaming a
	/// member stops older saved records from loading; reordering members does not affect them.
	/// </summary>
	public enum MissionOutcomeT {
		MISSION_OUTCOME_CANCELLED,
		MISSION_OUTCOME_CATASTROPHIC,
		MISSION_OUTCOME_FAILURE,
		MISSION_OUTCOME_NEARLY_SUCCESSFUL,
		MISSION_OUTCOME_SUCCESSFUL,
		MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS,
		MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON
	
	};

}; // public class MissionOutcome

/// <summary>
/// One played or running mission: its outcome, timing, prestige, program identifiers, per-step
/// records and component update results. It round-trips through SaveData and LoadData.
/// </summary>
public class MissionRecord  {

	MissionOutcome.MissionOutcomeT	_missionOutcome;
	int								_season;
	bool							_isInProgress;
	int								_year;
	int 							_period;
  	int 							_prestigePoints;
	ProgramCategoryGroupIDT			_programCategoryGroupID;
	string							_pgmCtgID;
	string							_pgmID;
	int								_msnCnfgID;
	/// <summary>
	/// Starts as an empty list. The full constructor replaces it with the caller's own list object,
	/// so any change made through either reference is seen by both.
	/// </summary>
	List<MissionStepRecord>			_steps = new List<MissionStepRecord>();
	/// <summary>
	/// Stays null unless the full constructor supplies it or LoadData runs; SaveData omits its
	/// element while it is null.
	/// </summary>
	MissionComponentsUpdateResults	_msnCmpsUpdateResults;

	public MissionRecord() {
	}

	/// <summary>
	/// Sets every scalar field. The step list stays empty and the update results stay null, so
	/// steps can be added later through AddMissionStepRecord.
	/// </summary>
	public MissionRecord(  MissionOutcome.MissionOutcomeT	missionOutcome,
						   int								season,
						   bool								isInProgress,
						   int 								year,
                           int 								period,
						   int 								prestigePoints,
						   ProgramCategoryGroupIDT			programCategoryGroupID,
						   string							pgmCtgID,
						   string							pgmID,
						   int								msnCnfgID) {

		_missionOutcome = missionOutcome;
		_season = season;
		_isInProgress = isInProgress;
		_year = year;
		_period = period;
		_prestigePoints = prestigePoints;
		_programCategoryGroupID = programCategoryGroupID;
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_msnCnfgID = msnCnfgID;
	}

	/// <summary>
	/// Runs the scalar constructor first through the this(...) chain, then attaches the steps and
	/// component update results.
	/// </summary>
	public MissionRecord(  MissionOutcome.MissionOutcomeT	missionOutcome,
						   int								season,
						   bool								isInProgress,
						   int 								year,
                           int 								period,
						   int 								prestigePoints,
						   ProgramCategoryGroupIDT			programCategoryGroupID,
						   string							pgmCtgID,
						   string							pgmID,
						   int								msnCnfgID,
						   List<MissionStepRecord>		    steps,
							MissionComponentsUpdateResults	msnCmpsUpdateResults) : this( missionOutcome, season, isInProgress, year, period, prestigePoints, programCategoryGroupID, pgmCtgID, pgmID, msnCnfgID) {
		// Stores the reference, not a copy. A null list here would make Steps null and make
		// AddMissionStepRecord and SaveData throw NullReferenceException.
		_steps = steps;
		_msnCmpsUpdateResults = msnCmpsUpdateResults;


	}

	public MissionOutcome.MissionOutcomeT MissionOutcome  {
		get { return _missionOutcome; }
	}

	public int Season  {
		get { return _season; }
	}

	public bool IsInProgress  {
		get { return _isInProgress; }
	}
	
	public int Year  {
		get { return _year; }
	}
	
	public int Period {
		get { return _period ;}
	}
	
	public int PrestigePoints {
		get { return _prestigePoints ;}
	}
	
	public ProgramCategoryGroupIDT ProgramCategoryGroupID {
		get { return _programCategoryGroupID; }
	}
	
	public string PgmCtgID {
		get { return _pgmCtgID; }
	}
	
	public string PgmID {
		get { return _pgmID; }
	}
	
	public int MsnCnfgID {
		get { return _msnCnfgID; }
	}

	/// <summary>
	/// Returns the live list, so callers that modify it change this record directly.
	/// </summary>
	public List<MissionStepRecord> Steps {
		get { return _steps; }
	}

	public void AddMissionStepRecord( MissionStepRecord Step ) {
		_steps.Add(Step);
	}
	
	public MissionComponentsUpdateResults MsnCmpsUpdateResults  {
		get { return _msnCmpsUpdateResults; }
	}

	/// <summary>
	/// Writes every scalar field as an attribute on a MissionRecord element. It then appends a
	/// MissionStepRecords container holding each step's own element, then the update results
	/// element when present. The element is created by doc but not attached to it; the caller must
	/// append the returned element.
	/// </summary>
	public XmlElement SaveData( XmlDocument doc ) {

		XmlElement missionRecordElement;
		missionRecordElement = doc.CreateElement("MissionRecord");
		// Enum and bool values are written with ToString, giving member names and "True"/"False",
		// which LoadData parses back with Enum.Parse and bool.Parse.
		missionRecordElement.SetAttribute( "MissionOutcome", _missionOutcome.ToString() );
		missionRecordElement.SetAttribute( "IsInProgress", _isInProgress.ToString() );
		missionRecordElement.SetAttribute( "Year", _year.ToString() );
		missionRecordElement.SetAttribute( "Period", _period.ToString() );
		missionRecordElement.SetAttribute( "PrestigePoints", _prestigePoints.ToString() );
        missionRecordElement.SetAttribute("ProgramCategoryGroupID", _programCategoryGroupID.ToString());
		missionRecordElement.SetAttribute( "PgmCtgID", _pgmCtgID );
		missionRecordElement.SetAttribute( "PgmID", _pgmID );
		// Season is not among the attributes written here, and LoadData does not read it, so its
		// value is not part of the saved form.
		missionRecordElement.SetAttribute( "MsnCnfgID", _msnCnfgID.ToString() );

		// The container is written even when there are no steps. LoadData's path
		// MissionStepRecords/MissionStepRecord then simply matches zero nodes.
		XmlElement	MissionStepRecordElement = doc.CreateElement("MissionStepRecords");

		foreach ( MissionStepRecord  Step in _steps) {
			MissionStepRecordElement.AppendChild( Step.SaveData(doc) );
		}

		missionRecordElement.AppendChild( MissionStepRecordElement );

		// A null result object is skipped so SaveData never calls a method on null.
		if ( _msnCmpsUpdateResults != null )
			missionRecordElement.AppendChild(_msnCmpsUpdateResults.SaveData(doc));

		return missionRecordElement;

	}

	/// <summary>
	/// Rebuilds the record from an element in the form SaveData writes. The scalars come from
	/// attributes, the step list from MissionStepRecords children, and the update results from the
	/// MissionComponentsUpdateResults child.
	/// </summary>
	public void LoadData(XmlNode xmlNode) {

		// Each attribute read here must exist. A missing one makes the indexer return null, and
		// reading InnerText then throws NullReferenceException.
		_missionOutcome = (MissionOutcome.MissionOutcomeT)System.Enum.Parse(typeof(MissionOutcome.MissionOutcomeT), xmlNode.Attributes["MissionOutcome"].InnerText );
		_isInProgress = ( bool.Parse( xmlNode.Attributes["IsInProgress"].InnerText ) );
		_year = int.Parse( xmlNode.Attributes["Year"].InnerText );
		_period = int.Parse( xmlNode.Attributes["Period"].InnerText );
		_prestigePoints = int.Parse( xmlNode.Attributes["PrestigePoints"].InnerText );
		_programCategoryGroupID = (ProgramCategoryGroupIDT)System.Enum.Parse( typeof(ProgramCategoryGroupIDT), xmlNode.Attributes["ProgramCategoryGroupID"].InnerText );
		_pgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
		_pgmID = xmlNode.Attributes["PgmID"].InnerText;
		_msnCnfgID = int.Parse( xmlNode.Attributes["MsnCnfgID"].InnerText );

		// Clearing first means a reload replaces the steps instead of adding to those already
		// held.
		_steps.Clear();		// =>make sure array is empty
		XmlNodeList  xMissionStepRecordNodesList = xmlNode.SelectNodes( "MissionStepRecords/MissionStepRecord" );

		foreach (XmlNode xMissionStepRecordNode in xMissionStepRecordNodesList) {

			// A new, empty step record is made for each node and filled by its own LoadData, in
			// document order.
			MissionStepRecord msr = new MissionStepRecord();

			msr.LoadData( xMissionStepRecordNode );

			_steps.Add( msr );

		}

		// A new results object is created even when SaveData left the element out. In that case
		// SelectSingleNode returns null, and that null is what the new object's LoadData receives.
		_msnCmpsUpdateResults = new MissionComponentsUpdateResults();
		_msnCmpsUpdateResults.LoadData( xmlNode.SelectSingleNode("MissionComponentsUpdateResults"));


	}

};

/// <summary>
/// Builds and prints per-step failure tables. The tables are keyed by mission step type ID, then by
/// step outcome, and each holds a list of MissionFailure objects.
/// </summary>
public class MissionFailures  {

	/// <summary>
	/// Public and keyed by mission step type ID. ToString reads this dictionary, while Load fills
	/// whichever dictionary is passed to it.
	/// </summary>
	public  Dictionary<string,AllMissionFailuresForMissionStep>	AllMissionFailuresForAllMissionSteps = new Dictionary<string, AllMissionFailuresForMissionStep>();


	public MissionFailures() {
	}


	/// <summary>
	/// Joins each step type's non-empty text as "key:\n&lt;text&gt;\n". With no entries, or only
	/// entries whose text is empty, it returns an empty string.
	/// </summary>
	public override string ToString() {

		string str = string.Empty;

		foreach ( KeyValuePair<string,AllMissionFailuresForMissionStep> pair in AllMissionFailuresForAllMissionSteps ) {

			string tmpStr = pair.Value.ToString();
			if ( ! tmpStr.Equals(string.Empty) ){
				str = str + pair.Key.ToString() + ":\n" + tmpStr + "\n";
			}

		}

		return str;
	}

	//---------------------------------------------------------------------------------------------------


	public void Load( XmlDocument xmlDoc, Dictionary<string,AllMissionFailuresForMissionStep> allMissionFailuresForAllMissionSteps , string stringsFileStringKeyPrefix ) {

		// Reads AllMissionFailuresForMissionStep nodes from the document into the dictionary
		// given, not into this object's own field. For each outcome listed, it first creates
		// NumFailures default failures named from the prefix, then applies the optional overrides
		// found in the XML. Existing entries are extended rather than replaced, so several nodes
		// for one step type, or repeated calls, accumulate.
		XmlNodeList	xMissionFailuresMissionStepNodesList = xmlDoc.SelectNodes( "AllMissionFailuresForAllMissionSteps/AllMissionFailuresForMissionStep" );
		foreach ( XmlNode  xMissionStepNode  in xMissionFailuresMissionStepNodesList ) {

			// Every step node must carry MissionStepTypeID, since it becomes the dictionary key.
			string	missionStepTypeID = xMissionStepNode.Attributes["MissionStepTypeID"].InnerText;

			// => Check first if a Failures has already been registered for this mission step
			AllMissionFailuresForMissionStep	allMissionFailuresForMissionStep;
			// Reuses the entry already registered for this step type; only a type not seen before
			// gets a new, empty entry.
			bool thereIsAFailuresRecordForThisMissionStepType = allMissionFailuresForAllMissionSteps.TryGetValue( missionStepTypeID , out allMissionFailuresForMissionStep );

			if ( ! thereIsAFailuresRecordForThisMissionStepType ) {
				allMissionFailuresForMissionStep = new AllMissionFailuresForMissionStep();
				allMissionFailuresForAllMissionSteps.Add( missionStepTypeID , allMissionFailuresForMissionStep );
			}

			// => Go through all the MissionFailuresForMissionStep that exist for this mission step type / ID
			XmlNodeList	xMissionFailuresForMissionStepNodesList = xMissionStepNode.SelectNodes( "MissionFailuresForMissionStep" );
			foreach ( XmlNode  xMissionFailuresForMissionStepNode  in xMissionFailuresForMissionStepNodesList ) {

				MissionStepOutcome.MissionStepOutcomeT missionStepOutcomeType = (MissionStepOutcome.MissionStepOutcomeT)System.Enum.Parse( typeof(MissionStepOutcome.MissionStepOutcomeT) ,  xMissionFailuresForMissionStepNode.Attributes["AssociatedMsnStepOutcomeType"].InnerText );
				// NumFailures sets how many default failures exist. Zero or a negative value
				// creates none, and any override node then falls outside the list.
				int	numMissionFailures = int.Parse( xMissionFailuresForMissionStepNode.Attributes["NumFailures"].InnerText );

				List<MissionFailure>  missionFailuresForMissionStep = new List<MissionFailure>();

				// => Set up a MissionFailure object with default values
				for ( int missionFailureIDn = 1 ;  missionFailureIDn <= numMissionFailures ; ++missionFailureIDn ) {
					// The key joins the prefix, step type ID, outcome name and a three-digit,
					// one-based index with "+". Failure 7 ends in "+007" and failure 12 in "+012";
					// values above 999 print all their digits.
					string	stringName = stringsFileStringKeyPrefix + "+" + missionStepTypeID + "+" + missionStepOutcomeType.ToString() + "+" + string.Format("{0:000}",missionFailureIDn) ;
					missionFailuresForMissionStep.Add( new MissionFailure( stringName ) );
				}

				// => Update MissionFailure objects with values read from XML
				XmlNodeList xMissionFailureForMissionStepNodesList = xMissionFailuresForMissionStepNode.SelectNodes( "MissionFailureForMissionStep" );
				// Override nodes are optional. A failure with no node keeps only the name set
				// above.
				foreach ( XmlNode  xMissionFailureForMissionStepNode  in xMissionFailureForMissionStepNodesList ) {

					XmlElement missionFailureForMissionStepElem = xMissionFailureForMissionStepNode as XmlElement;
					
					// IDs are one-based: ID 1 updates element 0. An ID below 1 or above
					// NumFailures indexes outside the list and throws ArgumentOutOfRangeException.
					int	missionFailureID = int.Parse( xMissionFailureForMissionStepNode.Attributes["ID"].InnerText );

					// Each of the three attributes is applied only when present, so an override
					// may set any subset of them.
					if ( missionFailureForMissionStepElem.HasAttribute("AssociatedAnimation") )
						missionFailuresForMissionStep[ missionFailureID -1 ].AssociatedAnimation = xMissionFailureForMissionStepNode.Attributes["AssociatedAnimation"].InnerText;

					if ( missionFailureForMissionStepElem.HasAttribute("AssociatedMissionComponentID") )
						missionFailuresForMissionStep[ missionFailureID -1 ].AssociatedMissionComponentID = xMissionFailureForMissionStepNode.Attributes["AssociatedMissionComponentID"].InnerText;

					if ( missionFailureForMissionStepElem.HasAttribute("SkipToStepID") )
						missionFailuresForMissionStep[ missionFailureID -1 ].SkipToStepID = int.Parse( xMissionFailureForMissionStepNode.Attributes["SkipToStepID"].InnerText );

				} // foreach ( XmlNode  xMissionFailureForMissionStepNode  in xMissionFailureForMissionStepNodesList )

				List<MissionFailure>  missionFailuresForMissionStepFound;

				// If this outcome already has a list for this step type, the new failures are
				// appended after the existing ones instead of replacing them.
				if ( ! allMissionFailuresForMissionStep.MissionFailuresForMissionStep.TryGetValue( missionStepOutcomeType , out missionFailuresForMissionStepFound) ){
					allMissionFailuresForMissionStep.MissionFailuresForMissionStep.Add( missionStepOutcomeType , missionFailuresForMissionStep ) ;
				}else {
					missionFailuresForMissionStepFound.AddRange( missionFailuresForMissionStep );
				} 

			} // foreach ( XmlNode  xMissionFailuresForMissionStepNode  in xMissionFailuresForMissionStepNodesList )

		} // foreach ( XmlNode  xMissionStepNode  in xMissionFailuresMissionStepNodesList )

	} // public void Load( XmlDocument xmlDoc, Dictionary<string,AllMissionFailuresForMissionStep> allMissionFailuresForAllMissionSteps )

}; // public class MissionFailures 

/// <summary>
/// One step of a mission as defined in XML. It holds identity, difficulty, task and goal links,
/// permanent component changes, prestige per run count, involvement of components, flight
/// controllers and crew, and failure IDs.
/// </summary>
public class MissionStep  {

	int									_ID;
	int									_nameStringID;
	string								_typeID;
	bool								_lastMissionStepInSequence;
	string								_name;
	float								_difficultyFactor;
	bool								_crewCanPerish;
	
	/// <summary>
	/// Empty by default; Load keeps that value when the attribute is absent.
	/// </summary>
	string								_taskAchievedID = string.Empty;
	string								_doNotExecuteIfTaskAchievedID = string.Empty;
	
	List<MissionStepPermanentMissionComponent>     _permanentMsnCmpsToAdd = new List<MissionStepPermanentMissionComponent>();
	List<string>							_permanentMsnCmpsToRemoveIDs = new List<string>();
	List<string>							_goalsAchievedIDs = new List<string>();

	float[]								_prestigeGrantedOnSuccess = new float[3];		// Depends on the number of times the player has run the mission step
	float								_prestigeDeductedOnFailure;	// Same for each mission run

	List<MissionComponentInvolvementInMissionStep>						_msnStepMsnCmpInvolvements = new List<MissionComponentInvolvementInMissionStep>();
	List<FlightControllerInvolvementInMissionStep>		_msnStepsFlightControllersInvolvements = new List<FlightControllerInvolvementInMissionStep>();
	List<FlightCrewInvolvementInMissionStep>				_msnStepsAstronautsInvolvements = new List<FlightCrewInvolvementInMissionStep>();

	/// <summary>
	/// Failure IDs in the order Load reads them. GetMinFailureID and GetMaxFailureID take the first
	/// and last entries of this list.
	/// </summary>
	List<int>							_failuresIDs = new List<int>();

	MissionStepOutcome.MissionStepOutcomeT	_missionStepOutcome;

	/// <summary>
	/// Makes an independent copy. Scalars and strings are assigned, involvement and component
	/// entries are rebuilt through their copy constructors, and ID lists and the prestige array are
	/// copied element by element.
	/// </summary>
	public MissionStep( MissionStep missionStep ){

		_ID										= missionStep._ID;								
		_nameStringID							= missionStep._nameStringID;
		_typeID									= missionStep._typeID;							
		_lastMissionStepInSequence				= missionStep._lastMissionStepInSequence;
		_name									= missionStep._name;				
		_difficultyFactor						= missionStep._difficultyFactor;			
		_crewCanPerish							= missionStep._crewCanPerish;
		
		_taskAchievedID							= missionStep._taskAchievedID;
		_doNotExecuteIfTaskAchievedID			= missionStep._doNotExecuteIfTaskAchievedID;
		
		
		// New objects are created so that editing the copy's entries does not alter the source
		// step's entries.
		foreach ( MissionStepPermanentMissionComponent permanentMsnCmpToAdd in missionStep._permanentMsnCmpsToAdd )
			_permanentMsnCmpsToAdd.Add( new MissionStepPermanentMissionComponent(permanentMsnCmpToAdd) );

		foreach ( string permanentMsnCmpToRemoveID in missionStep._permanentMsnCmpsToRemoveIDs )
			_permanentMsnCmpsToRemoveIDs.Add( permanentMsnCmpToRemoveID );

		foreach ( string goalAchievedID in missionStep._goalsAchievedIDs )
			_goalsAchievedIDs.Add( goalAchievedID );


		// The loop bound of 3 matches the array length. Copying into this step's own array keeps
		// the two steps from sharing one array.
		for ( int MsnRunCountn = 0 ; MsnRunCountn < 3 ;  ++MsnRunCountn  ) {
			_prestigeGrantedOnSuccess[MsnRunCountn]						= missionStep._prestigeGrantedOnSuccess[MsnRunCountn];
		}
		_prestigeDeductedOnFailure				= missionStep._prestigeDeductedOnFailure;

		
		foreach (  MissionComponentInvolvementInMissionStep msnStepmsnCmpInvolvement in missionStep._msnStepMsnCmpInvolvements )
			_msnStepMsnCmpInvolvements.Add( new MissionComponentInvolvementInMissionStep(msnStepmsnCmpInvolvement) );

		foreach (  FlightControllerInvolvementInMissionStep msnStepsFlightControllersInvolvement in missionStep._msnStepsFlightControllersInvolvements )
			_msnStepsFlightControllersInvolvements.Add( new FlightControllerInvolvementInMissionStep(msnStepsFlightControllersInvolvement) );

		foreach (  FlightCrewInvolvementInMissionStep msnStepsAstronautsInvolvement in missionStep._msnStepsAstronautsInvolvements )
			_msnStepsAstronautsInvolvements.Add( new FlightCrewInvolvementInMissionStep(msnStepsAstronautsInvolvement) );

		foreach ( int failureID in missionStep._failuresIDs )
			_failuresIDs.Add( failureID );

		_missionStepOutcome						= missionStep._missionStepOutcome;

	}

	public MissionStep() {

	}

	public int ID		{
		get { return _ID; }
		set { _ID = value; }
	}

	public int NameStringID		{
		get { return _nameStringID; }
		set { _nameStringID = value; }
	}

	public string TypeID		{
		get { return _typeID; }
		set { _typeID = value; }
	}

	public bool LastMissionStepInSequence		{
		get { return _lastMissionStepInSequence; }
		set { _lastMissionStepInSequence = value; }
	}

	public string Name		{
		get { return _name; }
		set { _name = value; }
	}

	public float DifficultyFactor		{
		get { return _difficultyFactor; }
		set { _difficultyFactor = value; }
	}

	public bool CrewCanPerish		{
		get { return _crewCanPerish; }
		set { _crewCanPerish = value; }
	}
	
	public string TaskAchievedID		{
		get { return _taskAchievedID; }
		set { _taskAchievedID = value; }
	}
	
	public string DoNotExecuteIfTaskAchievedID		{
		get { return _doNotExecuteIfTaskAchievedID; }
		set { _doNotExecuteIfTaskAchievedID = value; }
	}

	/// <summary>
	/// Returns the live list; Load adds to it, as can any caller holding the reference.
	/// </summary>
	public List<MissionStepPermanentMissionComponent> PermanentMsnCmpsToAdd		{
		get { return _permanentMsnCmpsToAdd; }
	}

	public List<string> PermanentMsnCmpsToRemoveIDs		{
		get { return _permanentMsnCmpsToRemoveIDs; }
	}
	
	public List<string> GoalsAchievedIDs		{
		get { return _goalsAchievedIDs; }
	}



	//---------------------------------------------------------------------------------------

	public float GetPrestigeGrantedOnSuccess( MissionRunCountT MissionRunCount ) {
		// Indexes the array by the enum's integer value, which must be 0, 1 or 2 to stay within
		// the three entries.
		return  _prestigeGrantedOnSuccess[(int)MissionRunCount];
	}

	public int GetPrestigeGrantedOnSuccessAsInt( MissionRunCountT MissionRunCount ) {
		// The cast truncates toward zero, so a stored 62.5 returns 62.
		return  (int)_prestigeGrantedOnSuccess[(int)MissionRunCount];
	}

	// Note that percentage  is the percentage of the TOTAL mission points for this mission run, NOT the percentage of the TOTAL MISSION POINTS 

	public void SetPrestigeGrantedOnSuccessAsPercentage( MissionRunCountT MissionRunCount , int percentage, int totalMissionPrestige  )  {
		// The integer product is computed before the float division. A percentage of 25 with a
		// total of 250 gives 6250 / 100.0f = 62.5.
		_prestigeGrantedOnSuccess[(int)MissionRunCount] = ( percentage * totalMissionPrestige ) / 100.0f ;
	}

	//---------------------------------------------------------------------------------------

	public float PrestigeDeductedOnFailure		{
		get { return _prestigeDeductedOnFailure; }
	}

	public int PrestigeDeductedOnFailureAsInt() {
		// Truncates toward zero: a stored 7.5 returns 7.
		return  (int)_prestigeDeductedOnFailure;
	}

	// Note that percentage  is the percentage of the TOTAL mission points for this mission run, NOT the percentage of the TOTAL MISSION POINTS 

	public void SetPrestigeDeductedOnFailureAsPercentage( int percentage, int totalMissionPoints  )  {
		// A percentage of 10 with a total of 75 gives 750 / 100.0f = 7.5. As with the success
		// value, the multiplication is done in int first.
		_prestigeDeductedOnFailure = ( percentage * totalMissionPoints  ) / 100.0f ;
	}



	//---------------------------------------------------------------------------------------

	public List<MissionComponentInvolvementInMissionStep> MsnStepMsnCmpInvolvements		{
		get { return _msnStepMsnCmpInvolvements; }
	}

	public List<FlightControllerInvolvementInMissionStep> MsnStepsFlightControllersInvolvements		{
		get { return _msnStepsFlightControllersInvolvements; }
	}

	public List<FlightCrewInvolvementInMissionStep> MsnStepsAstronautsInvolvements		{
		get { return _msnStepsAstronautsInvolvements; }
	}

	public List<int> FailuresIDs		{
		get { return _failuresIDs; }
	}

	public MissionStepOutcome.MissionStepOutcomeT MissionStepOutcome		{
		get { return _missionStepOutcome; }
		set { _missionStepOutcome = value; }

	}

	public int GetMinFailureID() {
		// Treats the first entry as the minimum, so the result is the true minimum only when
		// failures were listed in ascending order. It returns -1 when there are none.
		if ( FailuresIDs.Count > 0 ) 
		return FailuresIDs[0]	;

		return -1;
	}


	public int GetMaxFailureID() {
		// Treats the last entry as the maximum and returns -1 for an empty list, under the same
		// ordering rule.
		if ( FailuresIDs.Count > 0 ) 
		return FailuresIDs[ FailuresIDs.Count - 1 ]	;

		return -1;
	}



	//----------------------------------------------------------------------------------------
	

	public List<string> GetGoalsAchievedIDs( GoalsRetrieveModeT goalsRetrieveMode, GoalsManager goalsManager, Player player ) {

		// Passes this step's own goal ID list, the mode and the player to the goals manager; this
		// method does no filtering itself.
		return goalsManager.GetListOfGoalsAndCancelledGoals( _goalsAchievedIDs, goalsRetrieveMode , player );
	}


	//----------------------------------------------------------------------------------------

	public bool MustShowAnExplosionIfFails()	{
		// True only when no crew is involved and TypeID is exactly "LAUNCH" or "ASCENT". The match
		// is case-sensitive, and a null TypeID gives false.
		if ( MsnStepsAstronautsInvolvements.Count == 0 ) {
			if ( TypeID == "LAUNCH" || TypeID == "ASCENT"  ) { return true; }
		}

		return false;
	}

	//----------------------------------------------------------------------------------------


	

	public void Load( XmlNode missionStepXmlNode 
					, Mission mission
					, int[]	totalPointsEarnedMission												// Used for deriving  property : PrestigeGrantedOnSuccess
					, int totalPointsDeductedMission														// Used for deriving  property : PrestigeDeductedOnFailure
					, List<string>	rocketsForMsnCnfg												// Used for deriving  property : _permanentMsnCmpsToAdd[MissionComponentID and  GenericToMsnCmpIDTranslationMap] , _permanentMsnCmpsToRemoveIDs[MissionComponentID  and GenericToMsnCmpIDTranslationMap]
					, HashSet<int>	flightControllersSlotsIDsInUse								// Used for deriving  property : _msnStepsFlightControllersInvolvements
					, HashSet<int>	astronautsSlotsIDsInUse										// Used for deriving  property : _msnStepsAstronautsInvolvements
					) {


		// Fills a newly constructed step from its XML node. Every list is appended to and never
		// cleared, so calling Load twice on one step duplicates entries. Goal IDs are also
		// registered on the mission, and used slot IDs are added to the caller's sets, so those
		// sets collect slots across every step loaded with them.
		XmlElement missionStepXmlElem = missionStepXmlNode as XmlElement;

		//-------------------------------------------------

		// FETCH VALUES FOR: ID, TypeID, name string and LastMissionStepInSequence
	
		ID					= int.Parse(     missionStepXmlNode.Attributes["ID"].InnerText );
		// ID and NameStringID are required. A missing attribute throws NullReferenceException, and
		// a non-numeric value throws FormatException.
		NameStringID		= int.Parse(     missionStepXmlNode.Attributes["NameStringID"].InnerText );
		
		// TypeID is optional. When absent it keeps its prior value, which is null on a new step.
		if ( missionStepXmlElem.HasAttribute("TypeID") )	
				TypeID 	= missionStepXmlNode.Attributes["TypeID"].InnerText;

		// Defaults to false when the attribute is missing.
		LastMissionStepInSequence 		= ( missionStepXmlElem.HasAttribute("LastMissionStepInSequence") ) ?  bool.Parse( missionStepXmlElem.Attributes["LastMissionStepInSequence"].InnerText )  : false ;

		// Defaults to 1.0 when the attribute is missing.
		DifficultyFactor 				= (missionStepXmlElem.HasAttribute("DifficultyFactor")) ? float.Parse( missionStepXmlElem.Attributes["DifficultyFactor"].InnerText) : 1.0f ;
		
		//-------------------------------------------------

		// FETCH VALUES FOR: CrewCanPerish
	
		if ( missionStepXmlElem.HasAttribute("CrewCanPerish") )	
				CrewCanPerish = bool.Parse( missionStepXmlNode.Attributes["CrewCanPerish"].InnerText );
		

		//-------------------------------------------------
		
	
		// FETCH VALUES FOR: TaskAchievedID, DoNotExecuteIfTaskAchieved
	
		if ( missionStepXmlElem.HasAttribute("TaskAchievedID") )	
			TaskAchievedID = missionStepXmlNode.Attributes["TaskAchievedID"].InnerText ;

		// Both task attributes are optional; an absent one leaves its empty-string default.
		if ( missionStepXmlElem.HasAttribute("DoNotExecuteIfTaskAchievedID") )	
			DoNotExecuteIfTaskAchievedID = missionStepXmlNode.Attributes["DoNotExecuteIfTaskAchievedID"].InnerText ;


		//-------------------------------------------------

		

		MissionComponentIDTranslator	missionComponentIDTranslator = new MissionComponentIDTranslator();


		
		// Parse PermanentMissionComponentsToAdd ( "CHANGE" the Mission Component that this Mission Mission Component is related to )
		
		XmlNodeList  xPermanentMissionComponentNodesList = missionStepXmlNode.SelectNodes( "PermanentMissionComponentToAdd");
		// Each PermanentMissionComponentToAdd node needs ID and ServiceLife. The generic ID is
		// converted with rocketsForMsnCnfg before being stored.
		foreach ( XmlNode xPermanentMissionComponentNode in xPermanentMissionComponentNodesList ) {

			MissionStepPermanentMissionComponent	permanentMsnCmpToAdd = new MissionStepPermanentMissionComponent();
			permanentMsnCmpToAdd.MissionComponentID = missionComponentIDTranslator.ConvertMissionComponentIDFromGenericRocketToMsnCmpID( xPermanentMissionComponentNode.Attributes["ID"].InnerText , rocketsForMsnCnfg);
			permanentMsnCmpToAdd.ServiceLife = int.Parse( xPermanentMissionComponentNode.Attributes["ServiceLife"].InnerText );

			PermanentMsnCmpsToAdd.Add(permanentMsnCmpToAdd);

		}

		// Parse PermanentMissionComponentsToRemove ( "REMOVE" the MissionComponent that this Mission Mission Component is related to )
	
		XmlNodeList  xPermanentMissionComponentToRemoveNodesList = missionStepXmlNode.SelectNodes( "PermanentMissionComponentToRemove");
		// Removal IDs go through the same generic-to-configuration conversion as additions, so
		// they match IDs stored elsewhere in the configuration.
		foreach ( XmlNode xPermanentMissionComponentToRemoveNode in xPermanentMissionComponentToRemoveNodesList ) {
			
			string	permanentMsnCmpToRemoveID = missionComponentIDTranslator.ConvertMissionComponentIDFromGenericRocketToMsnCmpID( xPermanentMissionComponentToRemoveNode.Attributes["ID"].InnerText , rocketsForMsnCnfg) ;
			
			PermanentMsnCmpsToRemoveIDs.Add(permanentMsnCmpToRemoveID);

		}


		//------------------------------------------------------------------------------
		
		
		// Parse GoalsAchieved
		XmlNodeList  xGoalAchievedNodesList = missionStepXmlNode.SelectNodes( "GoalAchieved" );
		foreach (XmlNode xGoalAchievedNode in xGoalAchievedNodesList) {

			string goalAchievedID = xGoalAchievedNode.Attributes["ID"].InnerText;

			_goalsAchievedIDs.Add( goalAchievedID );
			// The goal is recorded both on this step and on the mission, so the mission collects
			// goals from all of its steps.
			mission.AddGoalAchieved( goalAchievedID );

		}


		//--------------------------------------------
		
		// Parse PrestigeGrantedOnSuccess
		XmlNode xPrestigeGrantedOnSuccessNode = missionStepXmlNode.SelectSingleNode( "PrestigeGrantedOnSuccess" );
		// Requires a PrestigeGrantedOnSuccess node with FirstTime, SecondTime and LaterTime
		// attributes. Each percentage applies to the matching run count's mission total:
		// FirstTime="20" with a first-time total of 500 stores 100.
		SetPrestigeGrantedOnSuccessAsPercentage( MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME	, int.Parse( xPrestigeGrantedOnSuccessNode.Attributes["FirstTime"].InnerText ) , totalPointsEarnedMission[ (int)MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME ]);
		SetPrestigeGrantedOnSuccessAsPercentage( MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME , int.Parse( xPrestigeGrantedOnSuccessNode.Attributes["SecondTime"].InnerText ) , totalPointsEarnedMission[ (int)MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME ]);
		SetPrestigeGrantedOnSuccessAsPercentage( MissionRunCountT.MSN_RUN_COUNT_LATER_TIME	, int.Parse( xPrestigeGrantedOnSuccessNode.Attributes["LaterTime"].InnerText  ) , totalPointsEarnedMission[ (int)MissionRunCountT.MSN_RUN_COUNT_LATER_TIME  ]);


		// Parse PrestigeDeductedOnFailure
		xPrestigeGrantedOnSuccessNode = missionStepXmlNode.SelectSingleNode( "PrestigeDeductedOnFailure" );
		// The variable is reused for the PrestigeDeductedOnFailure node, whose Value attribute is
		// a percentage of totalPointsDeductedMission: Value="10" with 75 stores 7.5.
		SetPrestigeDeductedOnFailureAsPercentage( int.Parse( xPrestigeGrantedOnSuccessNode.Attributes["Value"].InnerText )  , totalPointsDeductedMission );
		
		//---------------------------------------------------------------------
		
		// Parse MissionComponentInvolvements
		XmlNodeList  xMissionComponentInvolvedNodesList = missionStepXmlNode.SelectNodes( "MsnCmpInvolved" );
		// Each MsnCmpInvolved node needs ID and Amount. The ID is converted to the configuration's
		// component ID, like the permanent components above.
		foreach (XmlNode xMissionComponentInvolvedNode in xMissionComponentInvolvedNodesList) {

			MissionComponentInvolvementInMissionStep	msnCmpInvolvementInMissionStep = new MissionComponentInvolvementInMissionStep();

			msnCmpInvolvementInMissionStep.ID				= missionComponentIDTranslator.ConvertMissionComponentIDFromGenericRocketToMsnCmpID( xMissionComponentInvolvedNode.Attributes["ID"].InnerText , rocketsForMsnCnfg );
			msnCmpInvolvementInMissionStep.Involvement		= float.Parse( xMissionComponentInvolvedNode.Attributes["Amount"].InnerText );
			msnCmpInvolvementInMissionStep.IsPermanent		= false;

			XmlElement xMissionComponentInvolvedElem = xMissionComponentInvolvedNode as XmlElement;

			// Only the exact text "YES" marks the involvement permanent. Values such as "yes" or
			// "true" leave it false.
			if  (xMissionComponentInvolvedElem.HasAttribute("IsPermanent") && (xMissionComponentInvolvedNode.Attributes["IsPermanent"].InnerText == "YES" )  )
				msnCmpInvolvementInMissionStep.IsPermanent = true;


			MsnStepMsnCmpInvolvements.Add(msnCmpInvolvementInMissionStep);
		}
	
		//---------------------------------------------------------------------
	
		// Parse FlightControllerInvolvements
		// Note that Flight Controlers are not translated from Generic Rocket to Msn Cnf
		
		XmlNodeList  xMissionFlightControllerInvolvedNodesList = missionStepXmlNode.SelectNodes( "FlightControllerInvolved" );
		// Slot IDs are stored exactly as written; no ID conversion is applied to flight
		// controllers.
		foreach (XmlNode xMissionFlightControllerInvolvedNode in xMissionFlightControllerInvolvedNodesList) {
			
			FlightControllerInvolvementInMissionStep	flightControllerInvolvemenTInMissionStep = new FlightControllerInvolvementInMissionStep();
		
			flightControllerInvolvemenTInMissionStep.SlotID			= int.Parse( xMissionFlightControllerInvolvedNode.Attributes["SlotID"].InnerText ) ;
			
			// Populate a HashSet containing the slots that this Mission Step uses in terms of Flight Controllers so as to find out later which Flight Controllers are I the Generic Rocket
			if ( ! flightControllersSlotsIDsInUse.Contains( flightControllerInvolvemenTInMissionStep.SlotID ) ){
				// A slot already present is not added again, so the shared set holds each slot
				// used by any step once.
				flightControllersSlotsIDsInUse.Add( flightControllerInvolvemenTInMissionStep.SlotID );
			}

			flightControllerInvolvemenTInMissionStep.Involvement	= float.Parse( xMissionFlightControllerInvolvedNode.Attributes["Amount"].InnerText );
			
			MsnStepsFlightControllersInvolvements.Add(flightControllerInvolvemenTInMissionStep);

		}
		
		//---------------------------------------------------------------------
		
		// Parse FlightCrewInvolvements
		
		XmlNodeList  xMissionAstronautInvolvedNodesList = missionStepXmlNode.SelectNodes( "AstronautInvolved" );
		// Each AstronautInvolved node needs SlotID, Amount and NumSkillsUsed, plus one indexed
		// skill attribute for each skill used.
		foreach (XmlNode xMissionAstronautInvolvedNode in xMissionAstronautInvolvedNodesList) {

			XmlElement xMissionAstronautInvolvedElem = xMissionAstronautInvolvedNode as XmlElement;

			FlightCrewInvolvementInMissionStep	flightCrewInvolvementInMissionStep = new FlightCrewInvolvementInMissionStep();

			flightCrewInvolvementInMissionStep.SlotID		= int.Parse( xMissionAstronautInvolvedNode.Attributes["SlotID"].InnerText );
			
			// Populate a HashSet containing the slots that this Mission Step uses in terms of Astronauts so as to find out later which Astronauts are used in the Generic Rocket
			if ( ! astronautsSlotsIDsInUse.Contains( flightCrewInvolvementInMissionStep.SlotID ) ){
				astronautsSlotsIDsInUse.Add( flightCrewInvolvementInMissionStep.SlotID );
			}


			flightCrewInvolvementInMissionStep.Involvement	= float.Parse( xMissionAstronautInvolvedNode.Attributes["Amount"].InnerText );
			
			// Get which and how much each skill of X contributes to the involvement
			int	numSkillsUsed = int.Parse( xMissionAstronautInvolvedNode.Attributes["NumSkillsUsed"].InnerText );
			// Attributes are numbered from 0: with NumSkillsUsed="2" the code reads
			// SkillUsedIndex0 and SkillUsedIndex1, and optionally SkillInvolvement0 and
			// SkillInvolvement1.
			for (int skillUsedIndexn = 0 ; skillUsedIndexn < numSkillsUsed ; ++skillUsedIndexn ) {

				int	skillUsedIndex = int.Parse( xMissionAstronautInvolvedNode.Attributes["SkillUsedIndex" + skillUsedIndexn.ToString()].InnerText );
				flightCrewInvolvementInMissionStep.SkillsUsedIndices.Add( skillUsedIndex );

				float	skillInvolvementPercentage;
				if ( xMissionAstronautInvolvedElem.HasAttribute( "SkillInvolvement" + skillUsedIndexn.ToString() ) ) {
					skillInvolvementPercentage = float.Parse( xMissionAstronautInvolvedNode.Attributes["SkillInvolvement" + skillUsedIndexn.ToString()].InnerText );
				}
				else {
					// Without an explicit share, each skill gets an equal share by integer
					// division. Three skills get 33 each, totalling 99. Zero skills never reach
					// this line because the loop does not run.
					skillInvolvementPercentage = 100 / numSkillsUsed ;
				}


				flightCrewInvolvementInMissionStep.SkillsInvolvements.Add( skillInvolvementPercentage );
				
			}

			MsnStepsAstronautsInvolvements.Add(flightCrewInvolvementInMissionStep);
			
		}

		//---------------------------------------------------------------------
		
		// Parse FailureIDs
	
		XmlNodeList  xMissionFailureNodesList = missionStepXmlNode.SelectNodes( "Failure" );
		// Each Failure node needs an ID. IDs are kept in document order, which decides what
		// GetMinFailureID and GetMaxFailureID return.
		foreach (XmlNode xMissionFailureNode in xMissionFailureNodesList) {
			int failureID = int.Parse( xMissionFailureNode.Attributes["ID"].InnerText );
			
			FailuresIDs.Add( failureID );
		}

	} // public void Load( XmlNode missionStepXmlNode , Mission mission )

};

/// <summary>
/// Records which later mission steps a glitch affects and how it affects mission components. It
/// round-trips through SaveData and LoadData using matching element names.
/// </summary>
public class MissionStepGlitchInfluenceInFutureStep  {
	List<int>				m_MsnStepsIDsInfluenced = new List<int>();
	List<MissionStepMissionComponentGlitchInfluence>	m_MissionComponentsInfluences = new List<MissionStepMissionComponentGlitchInfluence>();

	public MissionStepGlitchInfluenceInFutureStep() {
	}

	public List<int> MsnStepsIDsInfluenced {
		get { return m_MsnStepsIDsInfluenced;}
	}

	public void AddMsnStepIDInfluenced( int MsnStepID ) {
		m_MsnStepsIDsInfluenced.Add( MsnStepID );
	}

	public List<MissionStepMissionComponentGlitchInfluence> MissionComponentsInfluences {
		get { return m_MissionComponentsInfluences;}
	}

	public void AddMissionComponentInfluenced( MissionStepMissionComponentGlitchInfluence MissionComponentInfluence ) {
		m_MissionComponentsInfluences.Add( MissionComponentInfluence );
	}

	// Save Mission Data
	public XmlElement SaveData( XmlDocument doc ) {

		// Builds a MissionStepGlitchInfluenceInFutureStep element holding two containers, one for
		// step IDs and one for component influences. Both containers are written even when empty,
		// so LoadData's paths match zero nodes instead of failing.
		XmlElement missionStepInfluenceElement,MsnStepsIDsInfluencedElem , MissionComponentsInfluencesElem; 

		missionStepInfluenceElement = doc.CreateElement("MissionStepGlitchInfluenceInFutureStep");


		MsnStepsIDsInfluencedElem = doc.CreateElement("MsnStepsIDsInfluenced");
		foreach ( int  MsnStepID in m_MsnStepsIDsInfluenced) {
			// Each step ID becomes its own element, with the number as its text content rather
			// than as an attribute.
			XmlElement		MsnStepIDInfluencedElem = doc.CreateElement("MsnStepIDInfluenced"); MsnStepIDInfluencedElem.InnerText = MsnStepID.ToString(); 

			MsnStepsIDsInfluencedElem.AppendChild( MsnStepIDInfluencedElem );
		}
		missionStepInfluenceElement.AppendChild( MsnStepsIDsInfluencedElem );		
		
		MissionComponentsInfluencesElem = doc.CreateElement("MissionComponentsInfluences");
		foreach ( MissionStepMissionComponentGlitchInfluence MissionComponentInfluence in m_MissionComponentsInfluences) {
			MissionComponentsInfluencesElem.AppendChild( MissionComponentInfluence.SaveData(doc) );
		}
		missionStepInfluenceElement.AppendChild( MissionComponentsInfluencesElem );


		return missionStepInfluenceElement;


	}

	/// <summary>
	/// Replaces both lists with what the element holds. Each list is cleared before reading, so
	/// reloading does not accumulate old entries.
	/// </summary>
	public void LoadData(XmlNode xmlNode) {
		
		// Load MsnStepsIDsInfluenced and add MsnStep IDs to list
		m_MsnStepsIDsInfluenced.Clear();		// =>make sure array is empty

		XmlNodeList  xMsnStepIDInfluencedNodesList = xmlNode.SelectNodes( "MsnStepsIDsInfluenced/MsnStepIDInfluenced" );
		foreach (XmlNode xMsnStepIDInfluencedNode in xMsnStepIDInfluencedNodesList ) {
			// The element text must be a plain integer, as SaveData writes it; anything else
			// throws FormatException.
			m_MsnStepsIDsInfluenced.Add( int.Parse( xMsnStepIDInfluencedNode.InnerText ) ) ;
		}

		// Load MissionComponentInfluenceNodesList  and add MissionStepGlitchInfluencesInMissionComponents to list
	
		m_MissionComponentsInfluences.Clear();		// =>make sure array is empty
		
		// The node-list variable is reused for component influences. Only children named
		// MissionStepMissionComponentGlitchInfluence are read, so an influence saved under any
		// other element name would not reload.
		xMsnStepIDInfluencedNodesList = xmlNode.SelectNodes( "MissionComponentsInfluences/MissionStepMissionComponentGlitchInfluence" );
		foreach (XmlNode xMissionStepMissionComponentGlitchInfluenceNode in xMsnStepIDInfluencedNodesList ) {
			MissionStepMissionComponentGlitchInfluence	msnStepMsnCmpGlitchInfluence = new  MissionStepMissionComponentGlitchInfluence();
			msnStepMsnCmpGlitchInfluence.LoadData(xMissionStepMissionComponentGlitchInfluenceNode);
			m_MissionComponentsInfluences.Add( msnStepMsnCmpGlitchInfluence ) ;
		}



		
	}

};
