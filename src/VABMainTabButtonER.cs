/*
 * Switches the assembly building overlay to this button's tab when its toggle turns on. The toggle
 * turning off is ignored.
 */
using UnityEngine;

public class VABMainTabButtonER : WidgetEventReceiver 
{
	public VABMainOverlay VABMainOverlay;
	public VABMainOverlay.TabTypeT TabType;
	public UIToggle Toggle;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	public void OnChange()
	{
		var value = Toggle.value;
		
		if (value)
		{
			VABMainOverlay.SelectedTabType = TabType;
		}
	}
}
