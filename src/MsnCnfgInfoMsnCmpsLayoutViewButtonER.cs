/*
 * Shows the mission components diagram when the toggle turns on; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoMsnCmpsLayoutViewButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			MsnCnfgInfoOverlayScriptRef.ShowMissionComponentsDiagram();
		}
   }
}
