/*
 * When the toggle turns on, logs a line and fills the current mission step's view with its mission
 * components.
 */
using UnityEngine;

public class MsnCnfgInfoViewMsnStepMsnCmpsButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			Debug.Log("Viewing Mission Components.");
			MsnCnfgInfoOverlayScriptRef.PopulateMissionComponentsForCurrentMsnStep();
		}
   }
}
