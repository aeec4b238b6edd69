/*
 * Extends the program overlay with a selected mission configuration. On each refresh it recomputes
 * how many flight controllers and astronauts that configuration needs, using its layouts.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQMsnCnfgsRDMsnCmpsOverlay : HQInitiateManageProgramsOverlay
{
	/// <summary>
	/// These counts are set only by ComputePersonnelRequired, so they hold the values from the last
	/// refresh.
	/// </summary>
	private int _numFlightControllersRequired;
	private int _numAstronautsRequired;
	private bool _isMissionConfigurationScheduled = false;

	/// <summary>
	/// -1 means no mission configuration is selected.
	/// </summary>
	protected int _selectedMsnCnfgID = -1;
	private List<string> _defaultRocketsForSelectedMsnCnfg = new List<string>();

	public int SelectedMsnCnfgID { get { return _selectedMsnCnfgID; } }
	/// <summary>
	/// The setter replaces the list reference itself rather than copying the items into the current
	/// list.
	/// </summary>
	public List<string> DefaultRocketsForSelectedMsnCnfg { get { return _defaultRocketsForSelectedMsnCnfg; } set { _defaultRocketsForSelectedMsnCnfg = value; } }
	public int NumFlightControllersRequired { get { return _numFlightControllersRequired; } }
	public int NumAstronautsRequired { get { return _numAstronautsRequired; } }
	public bool IsMissionConfigurationScheduled { get { return _isMissionConfigurationScheduled; } set { _isMissionConfigurationScheduled = value; } }

	/// <summary>
	/// The base refresh runs first, then the personnel counts are recomputed for the current
	/// selection.
	/// </summary>
	protected override void RefreshScreen()
	{
		base.RefreshScreen();

		ComputePersonnelRequired();
	}

	protected void ComputePersonnelRequired()
	{
		MissionsConfigurationsManager mcm = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		MissionAssignmentsManager mam = GameWorldScriptRef.MissionAssignmentsManagerRef;
		//personnel needs
		_numFlightControllersRequired = mam.GetNumSlots(mcm.GetMissionConfigurationMissionControlLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
		// Astronauts are all slots of the flight crew layout plus the ASTRONAUTS slots of the
		// mission control layout. For example, a crew layout with 3 slots and 2 astronaut slots in
		// mission control gives 5.
		_numAstronautsRequired = mam.GetNumSlots(mcm.GetMissionConfigurationFlightCrewLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID)) +
			mam.GetNumSlots(mcm.GetMissionConfigurationMissionControlLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), PersonnelManager.EmployeeTypeT.ASTRONAUTS);
	}
}
