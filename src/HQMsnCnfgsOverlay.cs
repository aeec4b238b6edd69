using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Headquarters overlay for one mission configuration: rocket and payload thumbnails per launch, a
/// summary column and the goals list, all rebuilt together by RefreshScreen whenever the selection
/// or a rocket assignment changes.
/// </summary>
public class HQMsnCnfgsOverlay : HQMsnCnfgsRDMsnCmpsOverlay
{   
    public UILabel MissionComponentsRequiredLabel;
    public UILabel MissionSummaryLabel;
    public Texture[] AdvisorsTextures; /*!< Array to hold textures for each type of advisor (one per space agency + 1 extra in case no advisor has been selected).*/
    public GameObject Advisor; /*!< Reference to the advisor.*/
    //right panel
    public GameObject MsnCmpsRequiredThumbnails;
	public UIGrid MsnCmpsRequiredThumbnailsGrid;
	public UIScrollView MsnCmpsRequiredHorizontalPanel; /*!< The widget container for the tasks card entries(be careful to set the widget container to the grid instead of the panel). */
    public GameObject HQMsnCmpsRequiredThumbnailEntryPrefab; /*!< Prefab to clone entries for the different cards to present. */
    public GameObject GoalsGrid;
	public UIScrollView VerticalPanel; /*!< The widget container for the tasks tabs entries(be careful to set the widget container to the grid instead of the panel). */
    public GameObject HQGoalEntryPrefab; /*!< Prefab to clone entries for the different tabs to present. */
    //top nav bar
	public GameObject NavigationBarPrefab, NavigationBarNode;	
	//left panel
	public UITexture MainMsnCnfgImage; /*!< Image of the selected mission configuration in the left panel.*/
    public UILabel MainMsnCnfgNameLabel; /*!< Name of the selected mission configuration in the left panel.*/
    //right panel
    public HQMsnCnfgsInfoButtonER HQMsnCnfgInfoButtonERScriptRef; /*!< Info button with explicit reference which has attached to each button properties it needs and which has a function to be called when the button is clicked.*/
    public HQMsnCnfgsAdvisorInfoButtonER HQMsnCnfgAdvisorInfoButtonERScriptRef; /*!< Advisor info button with explicit reference which has attached to each button properties it needs and which has a function to be called when the button is clicked.*/
    public UILabel PrestigeEarnedDeductedLabel; /*!< Label for the prestige earned/deducted value/label.*/
    public UILabel PayloadsMassesPerLaunchLabel; /*!< Label for the payloads masses per launch value/label.*/
    public UILabel LaunchTypesPerLaunchLabel; /*!< Label for the launch types per launch value/label.*/
    public UILabel ExtraBoostPerLaunchLabel; /*!< Label for the extra boost per launch value/label.*/
    public UILabel FlightControllersRequiredLabel; /*!< Label for the flight controllers required value/label.*/
    public UILabel AstronautsRequiredLabel; /*!< Label for the astronauts required value/label.*/
    public UILabel MsnCmpsAvgRelLabel; /*!< Label for the mission components average reliability value/label.*/
    public UILabel OverallDifficultyLabel; /*!< Label for the overall difficulty value/label.*/
    public UILabel MissionCostLabel; /*!< Label for the mission cost value/label.*/
    public UILabel PrestigeEarnedDeductedValueLabel;
    public UILabel PayloadsMassesPerLaunchValueLabel;
    public UILabel LaunchTypesPerLaunchValueLabel;
    public UILabel ExtraBoostPerLaunchValueLabel;
    public UILabel FlightControllersRequiredValueLabel;
    public UILabel AstronautsRequiredValueLabel;
    public UILabel MsnCmpsAvgRelValueLabel;
    public UILabel OverallDifficultyValueLabel;
    public UILabel MissionCostValueLabel;
    public UIButton ScheduleMissionButton;
    public HQSchedMissionButtonER ScheduleUnscheduleMissionButton; /*!< Schedule/Unschedule mission button.*/
	//private
	private int _selectedMsnCnfgAvgMsnCmpsReliability;
	private float _msnCnfgCost;
    private int _numMsnCnfgs;
    //public properties
    public float MsnCnfgCost
    {
        get { return _msnCnfgCost; }
    }
    //public methods    
	/*! \brief Changes the currently program selected.  
	 *  \param selectedMsnCnfgID Integer representing the id of the currently selected msn cnfg (zero based indexing).
	 */     
	public void SetNewSelectedMsnCnfgID(string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID)
	{
		// Reselecting the same category, program and configuration is a no-op, so clicking the
		// current entry does not rebuild every grid.
		if (SelectedPgmCtgID.Equals(selectedPgmCtgID) && SelectedPgmID.Equals(selectedPgmID) && SelectedMsnCnfgID == selectedMsnCnfgID)		
			return;			
		
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
		_selectedMsnCnfgID = selectedMsnCnfgID;
		
		//update the right panel		
		RefreshScreen();
	}

	/*! \brief Function to be called by the left panel next button. It changes the currently program selected to the next one.*/     
	public void SelectNextMsnCnfg()
	{					
		// Wraps forward, so the last configuration is followed by the first; with 3
		// configurations, index 2 goes to 0. If _numMsnCnfgs is still zero here, the modulo
		// throws.
		int newSelectedPgmID = (SelectedMsnCnfgID + 1) % _numMsnCnfgs;
		SetNewSelectedMsnCnfgID(SelectedPgmCtgID, SelectedPgmID, newSelectedPgmID);
	}

	/*! \brief Function to be called by the left panel previous button. It changes the currently program selected to the prev one.*/     
	public void SelectPreviousMsnCnfg()
	{
		// Wraps backward, so index 0 goes to the last configuration, _numMsnCnfgs - 1.
		int newSelectedPgmID = SelectedMsnCnfgID;
		if ((--newSelectedPgmID) < 0)
			newSelectedPgmID = _numMsnCnfgs - 1;		
		SetNewSelectedMsnCnfgID(SelectedPgmCtgID, SelectedPgmID, newSelectedPgmID);
	}
	
	/// <summary>
	/// Order matters here. The button state is set first. The thumbnail pass rebuilds
	/// DefaultRocketsForSelectedMsnCnfg, which the summary then reads for reliability and cost, so
	/// the summary must come after it.
	/// </summary>
	protected override void RefreshScreen()
	{
		base.RefreshScreen();
        RefreshScheduleUnscheduleMissionButton();
        PopulateMissionComponentsRequired();
		UpdateDataForSelectedMsnCnfg();
		PopulateGoals();
	}

    /*! \brief Refreshes schedule/unschedule mission button state.
     */
    protected void RefreshScheduleUnscheduleMissionButton()
    {
        // Scheduled means the button unschedules; scheduled and assembled means it cancels;
        // otherwise it schedules. IsMissionConfigurationScheduled is kept in step for the base
        // class.
        if (ScheduleUnscheduleMissionButton != null)
        {
            Player player = GamePlayerScriptRef.Player;

            HQSchedMissionButtonER.State state;
            int numDays;
            if (player.HasAlreadyScheduledMission(_selectedPgmCtgID, _selectedPgmID, _selectedMsnCnfgID, out numDays))
            {
                IsMissionConfigurationScheduled = true;

                if (player.IsMissionScheduledAndAssembled(_selectedPgmCtgID, _selectedPgmID, _selectedMsnCnfgID))
                {
                    state = HQSchedMissionButtonER.State.CancelScheduledAndAssembledMission;
                }
                else
                {
                    state = HQSchedMissionButtonER.State.UnscheduleMission;
                }
            }
            else
            {
                IsMissionConfigurationScheduled = false;

                state = HQSchedMissionButtonER.State.ScheduleMission;
            }

            // numDays is always assigned by the out call, so it has a value even in the
            // unscheduled case.
            ScheduleUnscheduleMissionButton.SetValues(state, numDays, GameWorldScriptRef);
        }
    }

    protected override bool CheckForPublicFieldsValidity()
    {
        // An undefined element kind, an empty category or program ID, or a configuration index of
        // -1 means the scene never called SetValues.
        if (SelectedSolarSystemElementKind == SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED ||
            SelectedPgmCtgID.Equals(string.Empty) || SelectedPgmID.Equals(string.Empty) || SelectedMsnCnfgID == -1)
        {
            return false;
        }
        else return true;
    }
    
    /// <summary>
    /// Must be called before Initialize, which rejects the default values with an error and builds
    /// nothing.
    /// </summary>
    public void SetValues(SolarSystemElementsKindT selectedSolarSystemElementKind, string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID)
    {
        _selectedSolarSystemElementKind = selectedSolarSystemElementKind;
        _selectedPgmCtgID = selectedPgmCtgID;
        _selectedPgmID = selectedPgmID;
        _selectedMsnCnfgID = selectedMsnCnfgID;
    }  
    
    public override void Initialize()
    {
        // Initialize returns early after logging when the fields are invalid, leaving every label
        // and grid unset.
        base.Initialize();

        //check if public fields set from the current scene
        if(CheckForPublicFieldsValidity() == false)
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        //set the left panel title text
        LeftPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSNCNFG_SELECTION");

        //set the right panel title text
        RightPanelTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ADVISOR");

        //set the various labels of the UIScreen
        MissionComponentsRequiredLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_REQUIRED");
        MissionSummaryLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_SUMMARY");        
        PrestigeEarnedDeductedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_EARNED/DEDUCTED");
        PayloadsMassesPerLaunchLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PAYLOAD_MASSES_PER_LAUNCH");
        LaunchTypesPerLaunchLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("LAUNCH_TYPES_PER_LAUNCH");
        ExtraBoostPerLaunchLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("EXTRA_BOOST_PAYLOADS_PER_LAUNCH");
        FlightControllersRequiredLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS_REQUIRED");
        // The crew label key is suffixed with the agency name, so each agency needs its own string
        // entry.
        AstronautsRequiredLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_REQUIRED-" + GamePlayerScriptRef.Player.SpaceAgency.ToString());        
        MsnCmpsAvgRelLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_AVG_REL_WITH_PENALTIES");
        OverallDifficultyLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DIFFICULTY");
        MissionCostLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("COST");
        
		//set number of main navigation bar clicks
		GameObject baseScreenRef = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0);
		baseScreenRef.GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString(GamePlayerScriptRef.Player.SpaceAgency.ToString() + "_HQ"),
            GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CNFGS"), true, true, true);
        		
        Debug.Log("Filling elements of " + SelectedSolarSystemElementKind + ". Selected program category ID is " + SelectedPgmCtgID + ", selected pgm ID is " +
            SelectedPgmID + " and selected msn cnfg ID is " + SelectedMsnCnfgID);

        //set advisor image (picked up from the array of textures using the index representing the agency at "Player.cs", plus one to account for the possibility that no advisor has been picked)       
        Advisor.GetComponent<UITexture>().mainTexture = AdvisorsTextures[GamePlayerScriptRef.Player.SpaceAgencyAsZeroBasedIndex];

        //instantiate the screens navigation bar and position it      
        InstantiateAndPositionNavigationBar(NavigationBarPrefab, NavigationBarNode, false, false, false, true, SelectedSolarSystemElementKind, SelectedPgmCtgID, SelectedPgmID, -1);
        
        //populate default rockets with current player rockets saved for the selected msn cnfg
        DefaultRocketsForSelectedMsnCnfg = GamePlayerScriptRef.Player.GetDefaultRocketsForMsnCnfgAsStringList(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionsConfigurationsManagerRef);

        //populate the msn cnfgs thumbnails
        PopulateMsnCnfgsThumbnails();
		
		RefreshScreen();
        
        //hq scene last program management screen opened necessary updates
        GamePlayerScriptRef.Player.UpdateLastProgramManagementScreenOpenedPerProgram(_selectedPgmCtgID, _selectedPgmID, Player.ProgramManagementScreenTypeT.MissionConfigurationsInfoScreen);
	}

    public override void OnReactivate()
    {
        base.OnReactivate();
        RefreshScreen();
    }

	protected override void Update() 
    {                
		base.Update();

        // The scroll view is reset only after one frame, once the grid built in Initialize has
        // been laid out; from then on each frame checks for messages.
        if (_firstUpdateHasRan == false)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;            

            //perform the necessary processing need to be delayed to the first Update function call
            MsnCmpsRequiredHorizontalPanel.ResetPosition();       
        }
        else
        {
            //check if information messages need to be displayed
            DisplayInformationMessages();            
        }
	}
	
    private void PopulateMissionComponentsRequired()
    {
        Debug.Log("Populating mission components required.");

        //go through the different launches, retrieve their default rockets, populate their scrollable thumbnails portraying them and then the payload and upper stages required        
        MissionsConfigurationsManager msnCnfgsMngr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        int numLaunches = msnCnfgsMngr.GetMissionConfigurationNumLaunches(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

        //retrieve the default rockets for the selected msn cnfg
        DefaultRocketsForMsnCnfg defaultRockets = GamePlayerScriptRef.Player.GetDefaultRocketsForMsnCnfg(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionsConfigurationsManagerRef);        
        bool currPlayerHasDefaultRocketForEveryLaunchRequired = true;

        //because some assignements to "DefaultRocketsForSelectedMsnCnfg" are happening here and some in other places like when the "RemoveRocket" on grid entries is called, we need at this point to clear the list (notice this is just a temporary variable that will be filled here and written into the "Player" object when the Schedule command is issued)
        DefaultRocketsForSelectedMsnCnfg.Clear();

        //reset the thumbnails grid and portraying scrollable view                
        ClearTableOrGrid(MsnCmpsRequiredThumbnails);
        // The grid is repositioned right after clearing, so new entries are laid out from an empty
        // grid.
        MsnCmpsRequiredThumbnailsGrid.Reposition();                

        //retrieve the launch information for the different launches, add entries for the rockets (or required upper stage), and then the payload, for different launches
        GameObject thumbnailGO;
        HQMsnCnfgsReqMsnCmpThumbnailEntry hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef;        
        for (int i = 0; i < numLaunches; i++)
        {
            LaunchInformation launchInformation = msnCnfgsMngr.GetMissionConfigurationLaunchInformation(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, i);
           
            //add launch vehicle entry for the current launch, only if the required launch vehicle metadata for the vehicle is something different than N/A
            if (launchInformation.HistoricalRocketUsedID.Equals("N/A") == false)
            {
                //add rocket entry                
                thumbnailGO = InstantiateAndPositionThumbnailEntry(HQMsnCmpsRequiredThumbnailEntryPrefab, MsnCmpsRequiredThumbnailsGrid, MsnCmpsRequiredHorizontalPanel);                
                // The zero-padded name, e.g. "007", keeps NGUI's name-sorted grid in launch order.
                thumbnailGO.name = string.Format("{0:000}", i);
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef = thumbnailGO.GetComponent<HQMsnCnfgsReqMsnCmpThumbnailEntry>();
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef.Initialize();
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef.SetValues(defaultRockets.DefaultRockets[i], this, i, launchInformation);

                // One empty rocket slot is enough to disable the schedule button below.
                if (defaultRockets.DefaultRockets[i].Equals(string.Empty))
                    currPlayerHasDefaultRocketForEveryLaunchRequired = false;

                //add the rocket so far selected to the default rockets for the selected msn cnfg list
                DefaultRocketsForSelectedMsnCnfg.Add(defaultRockets.DefaultRockets[i]);
            }            

            //add all the entries of mission components required
            foreach (string missionComponentID in launchInformation.MissionComponentsIDs)
            {
                // Payload entries get no name, so for each launch they follow the rocket entry in
                // instantiation order.
                thumbnailGO = InstantiateAndPositionThumbnailEntry(HQMsnCmpsRequiredThumbnailEntryPrefab, MsnCmpsRequiredThumbnailsGrid, MsnCmpsRequiredHorizontalPanel);                
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef = thumbnailGO.GetComponent<HQMsnCnfgsReqMsnCmpThumbnailEntry>();
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef.Initialize();
                //it's normal for the launch information to not be present here (pass null), because it's not a rocket entry but a payload one
                hqMsnCnfgsReqMsnCmpThumbnailEntryScriptRef.SetValues(missionComponentID, this, i, null);               
            }
        }
        MsnCmpsRequiredThumbnailsGrid.Reposition();
        MsnCmpsRequiredHorizontalPanel.ResetPosition();

        //enable or disable the schedule mission button
        ScheduleMissionButton.isEnabled = currPlayerHasDefaultRocketForEveryLaunchRequired;        
    }

    /*! \brief Public function to call from children (e.g HQMsnCnfgsReqMsnCmpThumbnailEntry) that need to set a default rocket.
    * 
    *  This function needs to be repeated here because the HQMsnCnfgsReqMsnCmpThumbnailEntry do not actually call "GamePlayerScriptRef.Player.SetDefaultRocketForMsnCnfg" since the call the other way
    *  around is more appropriate since the HQMsnCnfgsOverlay object updates the robust "DefaultRocketsForMsnCnfg" object that will finally be saved and not the primitive data type list "DefaultRocketsForSelectedMsnCnfg".
    */
    public void SetRocket(int launchIndex, string rocketMissionComponentID)
    {
        //save first in the robust "DefaultRocketsForMsnCnfg" Player object to be able to retrieve it what the scene is re-entered        
        GamePlayerScriptRef.Player.SetDefaultRocketForMsnCnfg(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionsConfigurationsManagerRef, launchIndex, rocketMissionComponentID);
                
        //refresh screen
        PopulateMissionComponentsRequired();
        // Both the grid and the summary are rebuilt, because the rocket choice changes reliability
        // and cost. Goals and the schedule button are left untouched.
        UpdateDataForSelectedMsnCnfg();        
    }
    
    /*! \brief Public function to call from children (e.g HQMsnCnfgsReqMsnCmpThumbnailEntry) that need to remove an already set default rocket.
    * 
    *  This function just sets the rocket for a specific launch to an empty string (backend script will take care of it).
    */
    public void RemoveRocket(int launchIndex)
    {
        // An empty ID is stored as the rocket, which shows the slot as unassigned and disables
        // scheduling.
        SetRocket(launchIndex, string.Empty);
    }
    
    private void PopulateMsnCnfgsThumbnails()
    {
        MissionsConfigurationsManager msnCnfgMngr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        _numMsnCnfgs = msnCnfgMngr.GetNumberOfMissionsConfigurations(SelectedPgmCtgID, SelectedPgmID);

        //enable/disable next/prev selection buttons accordingly
        UpdateLeftPanelPreviousNextSelectedElementButtons(_numMsnCnfgs);  
    }
        
	private void UpdateDataForSelectedMsnCnfg()
	{
        //left panel (image)                
        AssetsProviderScriptRef.GetMissionConfigurationTexture(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, delegate(Object value)
        {
            // The texture arrives through a callback and may be applied after the other labels are
            // set.
            MainMsnCnfgImage.mainTexture = (Texture)value;
        });
        //left panel (text)        
		MissionsConfigurationsManager msnsCnfgsMngr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		MainMsnCnfgNameLabel.text = msnsCnfgsMngr.GetMissionConfigurationName(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

        //compute the "mission component average reliability with penalizations".
        //This is done here during the refresh period (because the user can changed the rockets required and that changes that value) and not only once in Initialize()
        float avgMsnCmpsRelWithPenalizations;
        float avgMsnCmpsRel;
        // Fills two figures: reliability with penalizations, which goes to the advisor button, and
        // the raw reliability, which is shown in the label.
        msnsCnfgsMngr.GetMissionComponentsAverageReliabilityWithPenalizations(DefaultRocketsForSelectedMsnCnfg, /* this contains the default rockets set so far */ SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GamePlayerScriptRef.Player, out avgMsnCmpsRelWithPenalizations, out avgMsnCmpsRel);

        //buttons --                
        //info button from the left panel                
        HQMsnCnfgInfoButtonERScriptRef.SetValues(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);  
		//advisors' info button from the right panel                
		HQMsnCnfgAdvisorInfoButtonERScriptRef.SetValues(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, avgMsnCmpsRelWithPenalizations);
				
		//right panel (text)
		//-left column
        Player player = GamePlayerScriptRef.Player;
        // Shown as "granted/deducted". The granted part depends on the run count and on goals.
        PrestigeEarnedDeductedValueLabel.text = msnsCnfgsMngr.GetPrestigeGrantedIncludingGoals(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID,
            player.GetMissionRunCount(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), GameWorldScriptRef.GoalsManagerRef, player).ToString() + "/" + 
			msnsCnfgsMngr.GetPrestigeDeducted(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID).ToString();
		
		//go through all the launches and fill accordingly        
        string payloadsMassesPerLaunchStr = string.Empty;
        string launchTypePerLaunchStr = string.Empty;
        string extraBoostProvidedByPayloadForLaunchStr = string.Empty;
        //retrieve for the different launches (selected by the player as their default rockets to use (which is retrieved already when the InitializeGameWorldAndPlayer function is called),
        //and for missions with more than one launch, for all their payloads required and the launch types of each, and also the extra boost required from the payloads for each launch in the mission    
        List<float> payloadsMassesPerLaunch;
        List<LaunchInformation.LaunchTypeT> launchTypesPerLaunch;
        List<float> extraBoostProvidedByPayloadPerLaunch;
        msnsCnfgsMngr.GetAllMissionComponentsPayloadsMassesAndLaunchTypesPerLaunch(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionComponentsManagerRef, out payloadsMassesPerLaunch, out launchTypesPerLaunch, out extraBoostProvidedByPayloadPerLaunch);
        
        int i;
        // Every launch but the last gets a trailing " / "; two launches of 5 and 3 give "5 / 3"
        // after formatting. An empty payload list would make index i = 0 out of range after the
        // loop.
        for (i = 0; i < payloadsMassesPerLaunch.Count - 1; i++)
        {
            payloadsMassesPerLaunchStr += StringsFormatter.GetMassOrPayloadFormattedString(payloadsMassesPerLaunch[i]) + " / ";
            launchTypePerLaunchStr += LaunchInformation.LaunchTypeToString(launchTypesPerLaunch[i]) + " / ";
            extraBoostProvidedByPayloadForLaunchStr += StringsFormatter.GetMassOrPayloadFormattedString(extraBoostProvidedByPayloadPerLaunch[i]) + " / ";
        }
        //add the payload mass for the last launch
        payloadsMassesPerLaunchStr += StringsFormatter.GetMassOrPayloadFormattedString(payloadsMassesPerLaunch[i]);
        launchTypePerLaunchStr += LaunchInformation.LaunchTypeToString(launchTypesPerLaunch[i]);
        extraBoostProvidedByPayloadForLaunchStr += StringsFormatter.GetMassOrPayloadFormattedString(extraBoostProvidedByPayloadPerLaunch[i]);
                        
		PayloadsMassesPerLaunchValueLabel.text = payloadsMassesPerLaunchStr;
		LaunchTypesPerLaunchValueLabel.text = launchTypePerLaunchStr;
		ExtraBoostPerLaunchValueLabel.text = extraBoostProvidedByPayloadForLaunchStr;
        
        FlightControllersRequiredValueLabel.text = NumFlightControllersRequired.ToString();
        AstronautsRequiredValueLabel.text = NumAstronautsRequired.ToString();
        //the value for mission components average reliability is shown without the penalizations. The max gets rectricted in the computation
        //input of advisor 
        MsnCmpsAvgRelValueLabel.text = (float.IsNaN(avgMsnCmpsRel) == false) ? StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(avgMsnCmpsRel) : "?";
        OverallDifficultyValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(msnsCnfgsMngr.GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasonsAsPercentage(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionsSimulationsManagerRef));
        // The cost is kept in a field so that MsnCnfgCost can expose it to other code. NaN is
        // shown as "?".
        _msnCnfgCost = msnsCnfgsMngr.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, DefaultRocketsForSelectedMsnCnfg, player);
        MissionCostValueLabel.text = (float.IsNaN(_msnCnfgCost) == false) ? StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_msnCnfgCost) : "?";
	}
	
    /*! \brief Populates goals entries after clearing the table.
     */
	private void PopulateGoals()
	{							
        //reset the vertical panel of goals by destroying all prefabs instantiated and populated in the table (and rescrolling up)
        ClearTableOrGrid(GoalsGrid);
		// Scrolled back to the top before repopulating, so a shorter list is not left scrolled out
		// of view.
		RightVerticalPanelScrollBar.scrollValue = 0;
			
        //reposition the grid so that everything gets cleared up properly, after the reset is done
        GoalsGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
				
		//add every tab        
		GoalsManager goalsMngr = GameWorldScriptRef.GoalsManagerRef;
        List<string> goalIDs = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetGoalsAchievedIDs(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GoalsRetrieveModeT.GetGoalsAndAllUnachievedCancelledGoals, goalsMngr, GamePlayerScriptRef.Player);
        GameObject goalEntryGO;
        for (int i = 0; i < goalIDs.Count; i++)
		{			
			goalEntryGO = InstantiateAndPositionGridEntry(HQGoalEntryPrefab, GoalsGrid);
			goalEntryGO.name = string.Format("{0:000}", i);
            HQMsnCnfgsGoalEntry hqMsnCnfgsGoalEntryScriptRef = goalEntryGO.GetComponent<HQMsnCnfgsGoalEntry>();
            // Achieved or cancelled goals map to state 0, all others to state 1. The cast relies
            // on the enum's numeric order.
            hqMsnCnfgsGoalEntryScriptRef.SetValues(goalIDs[i], this, goalsMngr.GetGoalName(goalIDs[i]), goalsMngr.GetPrestigeGrantedNextTimeGoalGetsAchieved(goalIDs[i]), (HQMsnCnfgsGoalEntry.GoalEntryStateKindT)(GamePlayerScriptRef.Player.HasAchievedOrCancelledGoal(goalIDs[i])? 0 : 1), AssetsProviderScriptRef);
            hqMsnCnfgsGoalEntryScriptRef.Initialize();
            //assign drag functionality
            UIDragScrollView uiDragScrollViewScriptRef = goalEntryGO.GetComponent<UIDragScrollView>();
            // Without this each entry would swallow drags, and the list could not be scrolled by
            // dragging an entry.
            uiDragScrollViewScriptRef.scrollView = VerticalPanel;
		}
        GoalsGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();  
	}
	
    /*! \brief This function checks if any information messages that have to be displayed are not being displayed all ready, and then calls the functions that will present them to the player
     */
	private void DisplayInformationMessages()
	{				
		//check first that there isn't any other message all ready being displayed
		if(SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed() == true)		
			return;		
	}			
}
