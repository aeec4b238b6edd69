/// <summary>
/// On click, opens the information overlay for the linked entry's category, program and
/// configuration.
/// </summary>
public class HQPgmsMsnCnfgInfoButtonER : WidgetEventReceiver
{
	public HQPgmsMsnCnfgEntry HQMsnCnfgEntryScriptRef;
	
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMsnCnfgInfoOverlayToBaseScreen(HQMsnCnfgEntryScriptRef.PgmCtgID, HQMsnCnfgEntryScriptRef.PgmID, HQMsnCnfgEntryScriptRef.MsnCnfgID);
	}
}
