/// <summary>
/// Moves the linked overlay to the previous mission configuration when clicked.
/// </summary>
public class HQMsnCnfgsPreviousMsnCnfgButtonER : WidgetEventReceiver
{
    public HQMsnCnfgsOverlay HQMsnCnfgsOverlayGameLogicScriptRef;

    private void OnClick()
    {
        HQMsnCnfgsOverlayGameLogicScriptRef.SelectPreviousMsnCnfg();
    }
}
