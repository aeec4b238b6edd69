/// <summary>
/// On click, moves the linked programs overlay back to its previous program.
/// </summary>
public class HQPgmsPreviousPgmButtonER : WidgetEventReceiver
{
	public HQPgmsOverlay PgmsOverlayGameLogicScriptRef;
	
	private void OnClick()
	{
		PgmsOverlayGameLogicScriptRef.SelectPreviousPgm();
	}
}
