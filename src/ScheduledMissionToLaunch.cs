using UnityEngine;
using System.Xml;

/// <summary>
/// Represents a mission waiting to be launched
/// </summary>
public class ScheduledMissionToLaunch : ScheduledMissionBase
{
    private ScheduledMissionStateT _scheduledMissionState;

    //Flag that tells if the mission has already been postponed
    private bool _missionAlreadyPostponedForXDays;

    //Empty constructor - To use in Configuration load
    public ScheduledMissionToLaunch() : base()
    {
    }
    //Copy constructor - To use in simulation
    public ScheduledMissionToLaunch(ScheduledMissionToLaunch scheduledMissionToLaunch) : base(scheduledMissionToLaunch)
    {
        _scheduledMissionState = scheduledMissionToLaunch._scheduledMissionState;
        // Read through the property, which returns the same field.
        _missionAlreadyPostponedForXDays = scheduledMissionToLaunch.MissionAlreadyPostponedForXDays;
    }

    /// <summary>
    /// The state of the scheduled mission
    /// </summary>
    public ScheduledMissionStateT ScheduledMissionState
    {
        get { return _scheduledMissionState; }
        set { _scheduledMissionState = value; }
    }

    //If true, then the mission has already been postponed
    public bool MissionAlreadyPostponedForXDays
    {
        get { return _missionAlreadyPostponedForXDays; }
        set { _missionAlreadyPostponedForXDays = value; }
    }

    /// <summary>
    /// Saves this object
    /// </summary>
    /// <param name="doc">XML document used to create the element</param>
    public override XmlElement SaveData(XmlDocument doc)
    {
        // Extends the base element, so both classes share one "ScheduledMission" element and its
        // attribute names must not clash.
        XmlElement xmlElement = base.SaveData(doc);

        xmlElement.SetAttribute("ScheduledMissionState", _scheduledMissionState.ToString());
        xmlElement.SetAttribute("MissionAlreadyPostponedForXDays", _missionAlreadyPostponedForXDays.ToString());
        return xmlElement;
    }

    /// <summary>
    /// Loads the data for this object
    /// </summary>
    /// <param name="xmlNode">XML node with data stored for this object</param>
    public override void LoadData(XmlNode xmlNode)
    {
        base.LoadData(xmlNode);

        // Unlike the base, these two attributes have no fallback, so a save without them throws.
        _scheduledMissionState = (ScheduledMissionStateT)(int)System.Enum.Parse(typeof(ScheduledMissionStateT), xmlNode.Attributes["ScheduledMissionState"].InnerText);
        _missionAlreadyPostponedForXDays = bool.Parse(xmlNode.Attributes["MissionAlreadyPostponedForXDays"].InnerText);
    }
}
