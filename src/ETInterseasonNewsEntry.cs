/*
 * Fills one news list entry in the interseason overlay with a thumbnail loaded through the assets
 * provider, a title built from the item type, and trimmed text. The full text, the type and the
 * overlay are kept so the expand button receiver can read them back and open the detail view. Some
 * item types switch the entry to a highlighted background with white text.
 */
using UnityEngine;

public class ETInterseasonNewsEntry : WidgetEventReceiver
{
    public Texture[] BackgroundTextures;
    public UITexture BackgroundTexture;

    public UITexture ThumbnailImage;
    public UILabel TitleLabel;
    public UILabel TextLabel;

    public GameObject ExpandButton;

    private ETInterseasonOverlay _etInterseasonOverlay;
    private ETInterseasonOverlay.NewsItemType _newsItemType;
    private string _fullNewsItemText;

    #region properties
    public ETInterseasonOverlay ETInterseasonOverlay { get { return _etInterseasonOverlay; } }
    public ETInterseasonOverlay.NewsItemType NewsItemType { get { return _newsItemType; } }
    public string FullNewsItemText { get { return _fullNewsItemText; } }
    #endregion

    public void SetValues(ETInterseasonOverlay etInterseasonOverlay,
                          ETInterseasonOverlay.NewsItemType newsItemType,
                          string newsItemTypePlusOptionalSpaceAgencySuffix,
                          string trimmedNewsItemText,
                          string fullNewsItemText,
                          bool expandButtonVisible,
                          SpaceAgencyT spaceAgency,
                          SPMRandom spmRandom)
    {
        _etInterseasonOverlay = etInterseasonOverlay;
        _newsItemType = newsItemType;
        // The texture arrives through a callback, so ThumbnailImage keeps its previous texture
        // until that callback runs.
        AssetsProviderScriptRef.GetNewsItemTexture(newsItemTypePlusOptionalSpaceAgencySuffix, spmRandom, spaceAgency, (value) => ThumbnailImage.mainTexture = (Texture)value);
        TitleLabel.text = _etInterseasonOverlay.NewsItemTypeToString(newsItemType);
        TextLabel.text = trimmedNewsItemText;
        _fullNewsItemText = fullNewsItemText;
        // The caller decides whether the expand button shows, for example when the trimmed text
        // differs from the full text.
        ExpandButton.SetActive(expandButtonVisible);
        if (MustDisplayHighlightedBackground(newsItemType))
        {
            // BackgroundTextures needs at least two entries, because index 1 is the highlighted
            // one; for other types the background and text colour are left as they were.
            BackgroundTexture.mainTexture = BackgroundTextures[1];
            TextLabel.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Returns true only for the seven listed types, which are fallen astronauts plus the missions,
    /// goals and programs items of the opposing or other faction; any other type returns false.
    /// </summary>
    private bool MustDisplayHighlightedBackground(ETInterseasonOverlay.NewsItemType newsItemType)
    {
        if ((newsItemType == ETInterseasonOverlay.NewsItemType.CampaignRTTMMissionsEndedSuccessfullyOpposingFaction) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.CampaignRTTMGoalsAchievedOpposingFaction) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.CampaignRTTMProgramsOpenedOpposingFaction) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.FallenAstronauts) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.MPGoalsAchievedOtherFaction) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.MPMissionsPerformedOtherFaction) ||
            (newsItemType == ETInterseasonOverlay.NewsItemType.MPProgramsOpenedOtherFaction))
            return true;

        return false;
    }
}
