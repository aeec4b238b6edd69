/*
 * Opens the rocket program list overlay on click with no precondition; the rockets button reaches
 * the same overlay after a yes answer.
 */
using UnityEngine;

public class HQOpnRckPgmButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQOpnRckPgmButtonER() {} // HQOpnRckPgmButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		SceneOrchestratorScriptRef.AddHQOpnRckPgmListOverlayToBaseScreen();
		
	} // OnClick()
	
} // End of HQOpnRckPgmButtonER
