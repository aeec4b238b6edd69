/// <summary>
/// Represents a failure that may happen during a mission step
/// </summary>
public class MissionFailure
{
    //The string id (language) of the failure description
    private string _descriptionStringID;
    public string DescriptionStringID
    {
        get { return _descriptionStringID; }
        set { _descriptionStringID = value; }
    }

    //The non localized string description
    private string _description;
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    //The step to skip to
    private int _skipToStepID = -1;
    public int SkipToStepID
    {
        get { return _skipToStepID; }
        set { _skipToStepID = value; }
    }

    //The animation to show for this failure.
    private string _associatedAnimation = string.Empty;
    public string AssociatedAnimation
    {
        get { return _associatedAnimation; }
        set { _associatedAnimation = value; }
    }

    //The mission component associated to the failure
    private string _associatedMissionComponentID = string.Empty;
    public string AssociatedMissionComponentID
    {
        get { return _associatedMissionComponentID; }
        set { _associatedMissionComponentID = value; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public MissionFailure(string descriptionStringID)
    {
        DescriptionStringID = descriptionStringID;
    }

    /// <summary>
    /// Translates into a log format
    /// </summary>
    public override string ToString()
    {
        string returnValue = _descriptionStringID + " (" + _description +") ";
        if (_skipToStepID >= 0)
        {
            returnValue += " - " + _skipToStepID.ToString();
        }
        if (!_associatedAnimation.Equals(string.Empty))
        {
            returnValue += " - " + _associatedAnimation.ToString();
        }
        return returnValue;
    }
}
