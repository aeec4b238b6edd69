using UnityEngine;

/// <summary>
/// During execution of a mission step a mission component might receive a penalization on its effective upgrade
/// </summary>
public class MissionComponentUpgradeFactorPenalization
{
    /// <summary>
    /// Holds an int, while other mission component IDs in these files are strings.
    /// </summary>
    private int m_MissionComponentID; //The mission component ID
    private float m_EffectiveUpgrade; //The effective penalization

    public MissionComponentUpgradeFactorPenalization()
    {
    }

    /// <summary>
    /// The mission component ID
    /// </summary>
    public int MissionComponentID
    {
        get { return m_MissionComponentID; }
        set { m_MissionComponentID = value; }
    }

    /// <summary>
    /// The effective upgrade penalization
    /// </summary>
    public float EffectiveUpgrade
    {
        get { return m_EffectiveUpgrade; }
        set { m_EffectiveUpgrade = value; }
    }
}
