using UnityEngine;

public class HQMsnCnfgInfoSeasonButtonER : WidgetEventReceiver
{
    public HQMsnCnfgMacroDiagramDetail HQMsnCnfgMacroDiagramDetailScriptRef;
    // Starts at zero!
    // Notice that this is the scenario 'Season' number on the calendar, not the 'Season to be shown on the screen'.
    // They also start at zero, but having different values.
    public int SeasonNumber;

    private void OnClick()
    {
        Debug.Log("Clicking on season: " + SeasonNumber);
        // Passes the calendar season number, not the number shown on screen.
        HQMsnCnfgMacroDiagramDetailScriptRef.MsnCnfgInfoOverlayScriptRef.ShowMsnCnfgDetailsMicroDiagram(SeasonNumber);
    }
}
