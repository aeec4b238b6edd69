/*
 * Drives a world-map notification overlay. SetValues picks the background texture for the overlay
 * kind and agency, looks up the title and text strings, and stores the kind. ProceedButtonClicked
 * then reads that stored kind to decide how to leave, so SetValues must run first.
 */
using UnityEngine;

public class WorldMapNotificationOverlay : UIScreenOrOverlay {

    public enum OverlayT {
        SpaceAgencyEstablished,
        AdvisorIntroduction,
        MoonDecision,
        Victory,
        Defeat,
        TotalNumOverlays
    }

    public UITexture    BackgroundTexture;
    public UILabel      TitleLabel;
    public UILabel      TextLabel;

    public Texture[]    SpaceAgencyEstablishedOverlays;
    public Texture[]    AdvisorIntroductionOverlays;
    public Texture[]    MoonDecisionOverlays;
    public Texture[]    VictoryOverlays;
    public Texture[]    DefeatOverlays;

    /// <summary>
    /// Written by SetValues and read by ProceedButtonClicked.
    /// </summary>
    OverlayT _overlayType;

    /// <summary>
    /// spaceAgencyIndexZeroBased indexes the texture arrays and must be within their length;
    /// spaceAgency only builds the string keys.
    /// </summary>
    public void SetValues(GameWorld gameWorld, OverlayT overlayType, SpaceAgencyT spaceAgency, int spaceAgencyIndexZeroBased)
    {
        Texture backgroundTexture = null;

        _overlayType = overlayType;

        // For TotalNumOverlays no case matches, so the background stays null.
        switch (overlayType)
        {
        case OverlayT.SpaceAgencyEstablished:
            backgroundTexture = SpaceAgencyEstablishedOverlays[spaceAgencyIndexZeroBased];
            break;
        case OverlayT.AdvisorIntroduction:
            backgroundTexture = AdvisorIntroductionOverlays[spaceAgencyIndexZeroBased];
            break;
        case OverlayT.MoonDecision:
            backgroundTexture = MoonDecisionOverlays[spaceAgencyIndexZeroBased];
            break;
        case OverlayT.Victory:
            backgroundTexture = VictoryOverlays[spaceAgencyIndexZeroBased];
            break;
        case OverlayT.Defeat:
            backgroundTexture = DefeatOverlays[spaceAgencyIndexZeroBased];
            break;
        }

        BackgroundTexture.mainTexture = backgroundTexture;

        // Keys join the enum names, so Victory with NASA gives "Victory-Title-NASA".
        TitleLabel.text = gameWorld.GetCommonGameWorldOrUIString(overlayType.ToString() + "-Title-" + spaceAgency.ToString());
        TextLabel.text = gameWorld.GetCommonGameWorldOrUIString(overlayType.ToString() + "-Text-" + spaceAgency.ToString());
    }

    public void ProceedButtonClicked()
    {
        switch (_overlayType)
        {
        case OverlayT.SpaceAgencyEstablished:
        case OverlayT.AdvisorIntroduction:
        case OverlayT.MoonDecision:
            // These three kinds only remove the topmost overlay, while Victory and Defeat pop the
            // whole scene.
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
            break;
        case OverlayT.Victory:
        case OverlayT.Defeat:
            SceneOrchestratorScriptRef.PopScene(true, true);
            break;
        }
    }
}
