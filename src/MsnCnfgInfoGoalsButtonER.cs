/*
 * Opens the goals list overlay from the configuration info screen on click.
 */
using UnityEngine;

public class MsnCnfgInfoGoalsButtonER : MsnCnfgInfoButtonER {

	#region Event Receiver
	void OnClick() {
		MsnCnfgInfoOverlayScriptRef.DisplayGoalsListOverlay();
	}
	#endregion
}
