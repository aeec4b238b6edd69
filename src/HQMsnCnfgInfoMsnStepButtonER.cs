/*
 * Reacts to a mission step toggle. Activation whitens the label and asks the info overlay linked
 * through the micro diagram to show that step's data. Deactivation restores the blue label color.
 */
using UnityEngine;

public class HQMsnCnfgInfoMsnStepButtonER : WidgetEventReceiver
{
    public HQMsnCnfgMicroDiagramDetail HQMsnCnfgMicroDiagramDetailScriptRef;
    public UILabel Label;
    // Notice: the days are held as day 1 being 1. Therefore, an ID of 3 really represents day 4 in the MissionCalendar system (and others).
    public int MissionStepID;

    private void OnActivate(bool activated)
    {
        if (activated)
        {
            Label.color = new Color(1, 1, 1, 1);

            if (HQMsnCnfgMicroDiagramDetailScriptRef == null)
            {
                Debug.LogError(Label.text);
            }

            // The info overlay takes precedence; with only a simulation results overlay linked,
            // activation merely logs.
            if (HQMsnCnfgMicroDiagramDetailScriptRef.MsnCnfgInfoOverlay != null)
            {
                HQMsnCnfgMicroDiagramDetailScriptRef.MsnCnfgInfoOverlay.PopulateDataForStepID(MissionStepID);
            }
            else if (HQMsnCnfgMicroDiagramDetailScriptRef.MissionSimResultsOverlay != null)
            {
                Debug.Log("Doing something with the MissionSimResultsOverlay!");
            }
        }
        else
        {
            // Color takes components from 0 to 1, so the 0 to 255 values are divided by 255.
            Label.color = new Color(69f / 255f, 143f / 255f, 190f / 255f, 1);
        }
    }
}
