/*
 * Shows the configuration's micro diagram when the toggle turns on; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoMissionStepsViewButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			MsnCnfgInfoOverlayScriptRef.ShowMsnCnfgDetailsMicroDiagram();
		}
   }
}
