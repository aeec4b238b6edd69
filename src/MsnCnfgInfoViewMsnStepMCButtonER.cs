/*
 * When the toggle turns on, logs a line and fills the current mission step's view with flight
 * controller entries; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoViewMsnStepMCButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			Debug.Log("Viewing Flight Controllers.");
			MsnCnfgInfoOverlayScriptRef.PopulateFlightControllersOrFlightCrewForCurrentMsnStep(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
		}
   }
}
