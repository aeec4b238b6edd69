/*
 * Fills one goal row in the missing requirements grid with the goal's name and texture. It links
 * the row to the grid's scroll view, so dragging the row scrolls the list.
 */
using System;
using UnityEngine;

public class HQMissingReqsEntryGoal : WidgetEventReceiver
{
    public UITexture GoalTexture;
    public UILabel GoalLabel;

    public void SetValues(string goalID, string goalName, UIScrollView requirementsGridPanel, bool dehighLightGoalTexture)
    {
        // The label is optional; a row without one still gets its texture.
        if (GoalLabel != null)
        {
            GoalLabel.text = goalName;
        }

        AssetsProviderScriptRef.GetGoalTexture(goalID, delegate(UnityEngine.Object value)
        {
            GoalTexture.mainTexture = (Texture)value;
        });

        GetComponent<UIDragScrollView>().scrollView = requirementsGridPanel;

        if (dehighLightGoalTexture)
        {
            // Halving every channel both dims the texture and makes it half transparent.
            GoalTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
    }
}
