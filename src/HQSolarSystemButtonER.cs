/*
 * Button for one solar system element whose kind is held in a public field. A click logs the kind
 * and opens the solar system list overlay showing the program categories for that kind.
 */
using UnityEngine;

public class HQSolarSystemButtonER: WidgetEventReceiver
{
	public SolarSystemElementsKindT	SolarSystemElementKind;
	
	//----------------------------------------------------------------
	public HQSolarSystemButtonER() {} // HQSolarSystemButtonER()
	#region HQSolarSystemButtonER
	#endregion // HQSolarSystemButtonER
	
	//----------------------------------------------------------------
	private void OnClick()
	{
		Debug.Log("Clicking " + SolarSystemElementKind);
		SceneOrchestratorScriptRef.AddHQSolarSystemListOverlayToBaseScreen(
			SolarSystemElementKind,
			HQPgmCtgsOpenedPgmsListOverlay.ListType.ProgramCategories);
		
	} // OnClick()
	
} // End of HQSolarSystemButtonER
