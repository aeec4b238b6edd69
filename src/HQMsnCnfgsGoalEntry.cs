/*
 * Holds one goal row in the mission configuration overlay. SetValues fills the name and prestige
 * labels, stores the goal ID, the owning overlay and the accomplished state, and requests the goal
 * texture. Other scripts read GoalID and GoalEntryState, and a click only logs the ID.
 */
using UnityEngine;

public class HQMsnCnfgsGoalEntry : WidgetEventReceiver
{
    public GameObject ThumbnailImage;
    public UILabel GoalNameLabel;
    public UILabel PrestigeGrantedValueLabel;
    private string _goalID;
    private HQMsnCnfgsOverlay _hqMsnCnfgsOverlay;
    private string _goalName;
    private GoalEntryStateKindT _goalEntryState;

    public enum GoalEntryStateKindT
    {
        ACCOMPLISHED,
        UNACCOMPLISHED
    }

    public string GoalID
    {
        get { return _goalID; }
    }

    public GoalEntryStateKindT GoalEntryState
    {
        get { return _goalEntryState; }
        set { _goalEntryState = value; }
    }

    public void SetValues(string goalID, HQMsnCnfgsOverlay hqMsnCnfgsOverlay, string goalName, int prestigeGranted,
        GoalEntryStateKindT goalEntryStateKind, AssetsProvider assetsProvider)
    {
        // The callback, not this call, assigns the texture, so the thumbnail is set whenever the
        // provider invokes it.
        assetsProvider.GetGoalTexture(goalID,
            value => { ThumbnailImage.GetComponent<UITexture>().mainTexture = (Texture) value; });
        _goalID = goalID;
        _hqMsnCnfgsOverlay = hqMsnCnfgsOverlay;
        GoalNameLabel.text = goalName;
        PrestigeGrantedValueLabel.text = prestigeGranted.ToString();
        GoalEntryState = goalEntryStateKind;
    }

    private void OnClick()
    {
        Debug.Log("Clicked GoalID: " + _goalID);
    }
}
