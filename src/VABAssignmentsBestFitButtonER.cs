/*
 * Forwards a click to the overlay's best-fit flight controller assignment.
 */
using UnityEngine;

public class VABAssignmentsBestFitButtonER : WidgetEventReceiver 
{
	
	public VABAssignmentsOverlay VABAssignmentsOverlayRef;
	
	void OnClick()
	{
		VABAssignmentsOverlayRef.AssignFlightControllersBestFit();
	}
}
