/*
 * Handles cancel on the hiring overlay: if the player already employs this type, it runs a fade
 * effect; otherwise it pops the scene.
 */
using UnityEngine;

//--
public class HirePersonnelCancelButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public HirePersonnelOverlay HirePersonnelOverlayScriptRef;

	//----------------------------------------------------------------------
	void OnClick ()
	{
		if (this.GamePlayerScriptRef.Player.GetPersonnelCount(HirePersonnelOverlayScriptRef.EmployeeTypeToHire) > 0)
		{
			this.SceneOrchestratorScriptRef.PerformFadeOutAndFadeInEffect (1);
		}
		else
		{
			this.SceneOrchestratorScriptRef.PopScene (true, true);
		}
	}
}
