/*
 * Back button for the goals list: a click removes the topmost overlay, so it closes the list only
 * while that list is on top.
 */
using UnityEngine;

public class HQGoalsListBackButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQGoalsListBackButtonER() {} // HQGoalsListBackButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnClick()
	
} // End of HQGoalsListBackButtonER
