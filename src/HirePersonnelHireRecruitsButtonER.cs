/*
 * Forwards the click to the hiring overlay, which asks for confirmation before the selected
 * recruits are hired.
 */
using UnityEngine;

//--
public class HirePersonnelHireRecruitsButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public HirePersonnelOverlay HirePersonnelOverlayScriptRef;

	//----------------------------------------------------------------------
	void OnClick ()
	{
		Debug.Log ("Acknowledging batch of type " + this.HirePersonnelOverlayScriptRef.EmployeeTypeToHire);
		this.HirePersonnelOverlayScriptRef.ShowHireRecruitsConfirmationDialog ();
	}
}
