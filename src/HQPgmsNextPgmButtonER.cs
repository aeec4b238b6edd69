/// <summary>
/// On click, advances the linked programs overlay to its next program.
/// </summary>
public class HQPgmsNextPgmButtonER : WidgetEventReceiver
{
	public HQPgmsOverlay PgmsOverlayGameLogicScriptRef;
	
	private void OnClick()
	{
		PgmsOverlayGameLogicScriptRef.SelectNextPgm();
	}
}
