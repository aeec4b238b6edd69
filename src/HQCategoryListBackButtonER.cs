using UnityEngine;

/// <summary>
/// Back button for the category list; the orchestrator's fade effect closes the list overlay,
/// one overlay, while the screen is black.
/// </summary>
public class HQCategoryListBackButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQCategoryListBackButtonER() {} // HQCategoryListBackButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		SceneOrchestratorScriptRef.PerformFadeOutAndFadeInEffect(1);
		
	} // OnClick()
	
} // End of HQCategoryListBackButtonER
