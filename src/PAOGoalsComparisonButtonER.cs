/// <summary>
/// Opens the goals comparison overlay on click, titled with the localized GOALS_COMPARISON string.
/// </summary>
public class PAOGoalsComparisonButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddGoalsListComparisonOverlayToBaseScreen(GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_COMPARISON"));
	}
}
