/*
 * Forwards a click to the overlay to clear every assigned position.
 */
using UnityEngine;

public class VABAssignmentsClearAllButtonER : WidgetEventReceiver 
{
	
	public VABAssignmentsOverlay VABAssignmentsOverlayRef;
	
	void OnClick()
	{
		VABAssignmentsOverlayRef.ClearAllPositions();
	}
}
