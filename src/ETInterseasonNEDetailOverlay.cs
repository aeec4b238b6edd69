/*
 * Shows one news item in full: SetValues copies the given thumbnail, title and full text into the
 * three widgets.
 */
using UnityEngine;

public class ETInterseasonNEDetailOverlay : UIScreenOrOverlay
{
    public UITexture ThumbnailImage;
    public UILabel TitleLabel;
    public UILabel TextLabel;

    public void SetValues(Texture newsEntryTexture, string title, string fullNewsItemText)
    {
        ThumbnailImage.mainTexture = newsEntryTexture;
        TitleLabel.text = title;
        TextLabel.text = fullNewsItemText;
    }
}
