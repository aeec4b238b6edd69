/*
 * Opens the goals list overlay under the GOALS_LIST title, with this program entry's
 * accomplished-and-unaccomplished and unaccomplished goal IDs.
 */
using UnityEngine;

public class HQPgmCtgsPgmGoalsListButtonER : WidgetEventReceiver
{
    public HQPgmCtgsPgmEntry HQPgmCtgsPgmEntry;
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddGoalsListOverlayToBaseScreen(GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_LIST"), HQPgmCtgsPgmEntry.GoalsAccomplishedAndUnaccomplishedIDs, HQPgmCtgsPgmEntry.GoalsUnaccomplishedIDs);
    }
}
