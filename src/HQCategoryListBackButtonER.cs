using UnityEngine;

/// <summary>
/// Back button for the category list; it runs the orchestrator's fade effect and closes no overlay
/// itself.
/// </summary>
public class HQCategoryListBackButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQCategoryListBackButtonER() {} // HQCategoryListBackButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		SceneOrchestratorScriptRef.PerformFadeOutAndFadeInEffect();
		
	} // OnClick()
	
} // End of HQCategoryListBackButtonER
