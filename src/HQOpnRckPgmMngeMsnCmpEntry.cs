/*
 * Base class for a row in the rocket and mission-component lists. SetValues records the component
 * ID and the owning list overlay for subclasses. It also fills the shared name, reliability,
 * payload and image widgets from a MissionComponent.
 */
using UnityEngine;

public class HQOpnRckPgmMngeMsnCmpEntry : UIScreenOrOverlay
{
    public UILabel NameLabel;
    public UILabel MaxRDAndReliabilityValueLabel;
    public UILabel MaxPayloadToSubOrbital;
    public UILabel MaxPayloadToLEO;
    public UILabel MaxPayloadToTLI;
    public UILabel MaxPayloadToTPI;
    public UITexture MainImage;

    /// <summary>
    /// Set by SetValues. Subclasses use it to rebuild assignments and to look up the player's copy
    /// of the component.
    /// </summary>
    private string _missionComponentID;

    private HQOpnRckPgmMngeMsnCmpsListOverlay _HQOpnRckPgmMngeMsnCmpListOverlay;

    public string MissionComponentID 
    {
        get
        {
            return _missionComponentID;
        }
    }

    public HQOpnRckPgmMngeMsnCmpsListOverlay HQOpnRckPgmMngeMsnCmpListOverlay
    {
        get
        {
            return _HQOpnRckPgmMngeMsnCmpListOverlay;
        }
    }

    protected void SetValues(GameWorld gameWorld, MissionComponent missionComponent, HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmMngeMsnCmpListOverlay, AssetsProvider assetsProvider, MissionComponentsManager missionComponentsManager, string nameLabelExtraText = "")
    {
        _missionComponentID = missionComponent.ID;

        _HQOpnRckPgmMngeMsnCmpListOverlay = hqOpnRckPgmMngeMsnCmpListOverlay;

        // The name reads "Name (Skill)" followed directly by nameLabelExtraText with no separator,
        // so any spacing must be inside the extra text.
        string nameLabelText = missionComponent.Name + " (" + SETEmployee.GetSkillCompetencyName(gameWorld, missionComponent.AssociatedSETSkill) + ")" + nameLabelExtraText;
        NameLabel.text = nameLabelText;

        // Shows the R&D maximum and the overall maximum reliability as two one-decimal percentages
        // separated by a slash.
        MaxRDAndReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.MaxRDReliability) + "/" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.MaxReliability);
        MaxPayloadToSubOrbital.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToSubOrbital);
        MaxPayloadToLEO.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToLEO);
        MaxPayloadToTLI.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToTLI);
        MaxPayloadToTPI.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToTPI);

        // The image is assigned only when the provider invokes the callback.
        assetsProvider.GetMissionComponentTexture(missionComponent.ID, delegate(Object value) { MainImage.mainTexture = (Texture)value; });
    }
}
