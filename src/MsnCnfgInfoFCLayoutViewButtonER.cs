/*
 * Shows the flight crew layout when the toggle turns on; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoFCLayoutViewButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			MsnCnfgInfoOverlayScriptRef.ShowFlightCrewLayout();
		}
   }
}
