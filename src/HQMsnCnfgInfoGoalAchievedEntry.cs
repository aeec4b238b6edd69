/*
 * Displays one achieved goal's patch texture and name, and stores the goal ID.
 */
using UnityEngine;

public class HQMsnCnfgInfoGoalAchievedEntry : WidgetEventReceiver
{
    public UITexture PatchTexture;
    public UILabel GoalNameLabel;

    private string _goalID;

    public void SetValues(string goalID, Texture goalTexture, string goalName)
    {
        _goalID = goalID;
        // The texture is given ready-made here rather than loaded by callback.
        PatchTexture.mainTexture = goalTexture;
        GoalNameLabel.text = goalName;
    }
}
