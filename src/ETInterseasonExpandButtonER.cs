/*
 * Opens the news detail overlay for the referenced entry when the button is clicked.
 */
using UnityEngine;

public class ETInterseasonExpandButtonER : WidgetEventReceiver
{
    public ETInterseasonNewsEntry ETInterseasonNewsEntryScriptRef;

    private void OnClick()
    {
        // The title is rebuilt from the entry's type through its overlay, and the full text is
        // passed rather than the trimmed list text.
        SceneOrchestratorScriptRef.AddETInterseasonNEDetailOverlay(ETInterseasonNewsEntryScriptRef.ThumbnailImage.mainTexture, 
                                                                   ETInterseasonNewsEntryScriptRef.ETInterseasonOverlay.NewsItemTypeToString(ETInterseasonNewsEntryScriptRef.NewsItemType), 
                                                                   ETInterseasonNewsEntryScriptRef.FullNewsItemText);
    }
}
