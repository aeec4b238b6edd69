/*
 * When the toggle turns on, logs a line and fills the current mission step's view with astronaut
 * entries; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoViewMsnStepFCButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			Debug.Log("Viewing Astronauts.");
			MsnCnfgInfoOverlayScriptRef.PopulateFlightControllersOrFlightCrewForCurrentMsnStep(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
		}
   }
}
