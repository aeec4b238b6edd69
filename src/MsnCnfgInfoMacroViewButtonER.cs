/*
 * Shows the configuration's macro diagram in the info overlay on each click.
 */
using UnityEngine;

public class MsnCnfgInfoMacroViewButtonER : MsnCnfgInfoButtonER {

	void OnClick() {
		MsnCnfgInfoOverlayScriptRef.ShowMsnCnfgDetailsMacroDiagram();
	}  
}
