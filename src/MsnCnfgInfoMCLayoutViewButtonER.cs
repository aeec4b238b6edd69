/*
 * Shows the mission control layout when the toggle turns on; turning it off does nothing.
 */
using UnityEngine;

public class MsnCnfgInfoMCLayoutViewButtonER : MsnCnfgInfoCheckboxER {

	public void OnChange() {
		bool selected = Toggle.value;
		if (selected) {
			MsnCnfgInfoOverlayScriptRef.ShowMissionControlLayout();
		}
   }
}
