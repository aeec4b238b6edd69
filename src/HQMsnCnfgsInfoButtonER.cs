/// <summary>
/// SetValues stores a program category, program and configuration ID, and a click opens the mission
/// configuration info overlay for them.
/// </summary>
public class HQMsnCnfgsInfoButtonER : WidgetEventReceiver
{
    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMsnCnfgInfoOverlayToBaseScreen(_pgmCtgID, _pgmID, _msnCnfgID);
    }

    public void SetValues(string pgmCtgID, string pgmID, int msnCnfgID)
    {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
    }
}
