/*
 * Fills one row of the vehicle assembly list for a mission that is either waiting to launch or
 * already in progress. The owner must call SetValues first, which stores the mission and chooses
 * which action buttons show, and then Initialize, which reads the stored mission to fill the name,
 * picture, duration, component, controller, crew and reliability labels. For a mission waiting to
 * launch, the counts show progress toward being assembled. For a running mission, they show the
 * slots in use in the current season. The scrub button's receiver reads the stored mission back
 * through ScheduledMission.
 */
using UnityEngine;
using System.Collections.Generic;

public class VABMainMissionEntry : UIScreenOrOverlay
{
	public UITexture MissionConfigurationImageTexture;
	public UILabel MissionNameLabel;
	public UILabel DurationInSeasonsLabel;
	public UILabel MissionComponentsValueLabel;
	public UILabel FlightControllersValueLabel;
	public UILabel FlightCrewValueLabel;
	public UILabel ComputedFactorValueLabel;
	public GameObject AssembleMissionButtonGO;
	public GameObject ScrubMissionButtonGO;
	
	/// <summary>
	/// Set only by SetValues. Initialize dereferences it straight away, so SetValues has to run
	/// first.
	/// </summary>
	private ScheduledMissionBase _scheduledMission;
	
	/////////////////////////////
	/// Properties
	/////////////////////////////
	public ScheduledMissionBase ScheduledMission 
	{
		get
		{
			return _scheduledMission;
		}
	}
	
	/////////////////////////
	/// Public Methods
	/////////////////////////
	public void SetValues(ScheduledMissionBase scheduledMission,
	                      Player player)
	{
		_scheduledMission = scheduledMission;

		// A mission waiting to launch can always be scrubbed, but the assemble button is hidden
		// once the player reports it assembled. A mission of neither subtype leaves both buttons
		// in whatever state they already had.
		if (scheduledMission is ScheduledMissionToLaunch)
		{
			var isAssembled = player.IsMissionScheduledAndAssembled(_scheduledMission.PgmCtgID,
			                                                        _scheduledMission.PgmID,
			                                                        _scheduledMission.MsnCnfgID);
			
			AssembleMissionButtonGO.SetActive(!isAssembled);
			ScrubMissionButtonGO.SetActive(true);
		}
		// Message: You cannot cancel or re-assemble an ongoing mission.
		else if (scheduledMission is ScheduledMissionInProgress)
		{
			AssembleMissionButtonGO.SetActive(false);
			ScrubMissionButtonGO.SetActive(false);
		}
	}
	
	/////////////////////////
	/// Overrides
	/////////////////////////
	public override void Initialize()
	{
		base.Initialize();
		
		var mcManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		
		// The name is looked up by MsnCodeID, while every other lookup here uses the category,
		// program and configuration triple.
		MissionNameLabel.text = mcManager.GetMissionConfigurationName(_scheduledMission.MsnCodeID);
		
		// Update texture for mission configuration.
		AssetsProviderScriptRef.GetMissionConfigurationTexture(_scheduledMission.PgmCtgID,
		                                                       _scheduledMission.PgmID,
		                                                       _scheduledMission.MsnCnfgID,
		                                                       value => MissionConfigurationImageTexture.mainTexture = (Texture)value);
		
		// Update mission components.
		var reqMCsCount = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetTotalNumberOfRocketsAndPayloadsRequired(_scheduledMission.PgmCtgID,
		                                                                                                                 _scheduledMission.PgmID,
		                                                                                                                 _scheduledMission.MsnCnfgID);
		
		// Update FCs and FCrew.
		var assignedFCsCount = _scheduledMission.AssignedFlightControllers.Count;
		// These defaults count everyone assigned to the mission. The in-progress branch below
		// replaces them with the slots actually used in the current season.
		var assignedFCrewCount = _scheduledMission.AssignedFlightCrew.Count;
		
		// Message: A mission configuration can only be ready once assembled in the VAB.
		var ready = false;
		
		if (_scheduledMission is ScheduledMissionToLaunch)
		{
			var msn = _scheduledMission as ScheduledMissionToLaunch;
			// Only the assembled state counts as ready. Every other state shows zero progress in
			// the labels below.
			ready = (msn.ScheduledMissionState == ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED);
			
			// A mission waiting to launch shows only its total length in seasons. A running
			// mission also shows its current season.
			DurationInSeasonsLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("TOT_DUR_SEASONS") + " " + _scheduledMission.TotalSeasons;
		}
		else if (_scheduledMission is ScheduledMissionInProgress)
		{
			// A running mission is always treated as ready, so its counts show as full.
			ready = true;
			
			DurationInSeasonsLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ACT_SEASON") + " "
				+ _scheduledMission.CurrSeason + " - "
				+ GameWorldScriptRef.GetCommonGameWorldOrUIString("TOT_SEASONS") + " " + _scheduledMission.TotalSeasons;
			
			HashSet<int> currSeasonFCSlotIDsInUse, currSeasonFCrewSlotIDsInUse;
			
			// The two out sets receive the controller and crew slot IDs occupied in the current
			// season. Their sizes become the counts shown.
			GameWorldScriptRef.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(_scheduledMission.PgmCtgID,
			                                                                       _scheduledMission.PgmID,
			                                                                       _scheduledMission.MsnCnfgID,
			                                                                       _scheduledMission.CurrSeason,
			                                                                       mcManager,
			                                                                       null,
			                                                                       GameWorldScriptRef.GoalsManagerRef,
			                                                                       GameWorldScriptRef.MissionAssignmentsManagerRef,
			                                                                       GamePlayerScriptRef.Player,
			                                                                       out currSeasonFCSlotIDsInUse,
			                                                                       out currSeasonFCrewSlotIDsInUse);
			
			assignedFCsCount = currSeasonFCSlotIDsInUse.Count;
			assignedFCrewCount = currSeasonFCrewSlotIDsInUse.Count;
		}
		
		// Ready rows show each count over itself, for example 3 components as "3 / 3", and unready
		// rows show "0 / 3". Crew shows "-" when the count is zero instead of "0 / 0".
		if (ready)
		{
			MissionComponentsValueLabel.text = reqMCsCount + " / " + reqMCsCount;
			FlightControllersValueLabel.text = assignedFCsCount + " / " + assignedFCsCount;
			FlightCrewValueLabel.text = (assignedFCrewCount > 0) ? (assignedFCrewCount + " / " + assignedFCrewCount) : "-";		
		}
		else
		{
			MissionComponentsValueLabel.text = "0 / " + reqMCsCount;
			FlightControllersValueLabel.text = "0 / " + assignedFCsCount;
			FlightCrewValueLabel.text = (assignedFCrewCount > 0) ? ("0 / " + assignedFCrewCount) : "-";		
		}
		
		// Update computed factor.
		float heignge, computedFactor;
		
		// The reliability figure is computed from the player's default rockets for this
		// configuration, not from the rockets assigned to this mission.
		var mcIDs = GamePlayerScriptRef.Player.GetDefaultRocketsForMsnCnfgAsStringList(_scheduledMission.PgmCtgID,
		                                                                               _scheduledMission.PgmID,
		                                                                               _scheduledMission.MsnCnfgID,
		                                                                               mcManager);
		
		// Two values come back, but only the second, computedFactor, is shown, as a percentage
		// with one decimal place.
		mcManager.GetMissionComponentsAverageReliabilityWithPenalizations(mcIDs,
		                                                                  _scheduledMission.PgmCtgID,
		                                                                  _scheduledMission.PgmID, _scheduledMission.MsnCnfgID,
		                                                                  GamePlayerScriptRef.Player,
		                                                                  out heignge,
		                                                                  out computedFactor);
		
		ComputedFactorValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(computedFactor);
	}
}
