/// <summary>
/// Advances the linked overlay to the next mission configuration when clicked.
/// </summary>
public class HQMsnCnfgsNextMsnCnfgButtonER : WidgetEventReceiver
{
    public HQMsnCnfgsOverlay HQMsnCnfgsOverlayGameLogicScriptRef;

    private void OnClick()
    {
        HQMsnCnfgsOverlayGameLogicScriptRef.SelectNextMsnCnfg();
    }
}
