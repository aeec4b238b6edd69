/*
 * Forwards clicks on an entry's image to the linked HQVerticalPanelEntry's ImageClickAction after
 * logging them; the reference must be assigned, or the click throws.
 */
using UnityEngine;

public class HQVerticalPanelEntryImageER: WidgetEventReceiver
{
	public HQVerticalPanelEntry		HQVerticalPanelEntryScriptRef;
	
	//----------------------------------------------------------------
	public HQVerticalPanelEntryImageER() {} // HQVerticalPanelEntryImageER()
	
	//----------------------------------------------------------------
	private void OnClick()
	{
		Debug.Log("Image clicked!");
		HQVerticalPanelEntryScriptRef.ImageClickAction();
		
	} // OnClick()

} // End of HQVerticalPanelEntryImageER
