/*
 * Shows one mission component thumbnail in the historian overlay. Clicking it writes its ID into
 * the overlay's selection, which refreshes the displayed historic fact.
 */
using System;
using UnityEngine;

public class HQHistorianMsnCmpsThumbnailEntry : ThumbnailEntry
{
    private string _msnCmpID;
    private HQHistorianOverlay _hqHistorianOverlay;

    public void SetValues(string msnCmpID, HQHistorianOverlay hqHistorianOverlay, bool entryMustBeCheckedOnLoad)
    {
        _msnCmpID = msnCmpID;
        _hqHistorianOverlay = hqHistorianOverlay;

        // The texture is set inside a callback, so it may appear after SetValues has returned.
        AssetsProviderScriptRef.GetMissionComponentThumbnailTexture(msnCmpID, delegate(UnityEngine.Object value)
        {
            ThumbnailTexture.mainTexture = (Texture)value;
        });

        base.SetValues(entryMustBeCheckedOnLoad);
    }

    private void OnClick()
    {
        Debug.Log("Clicked MsnCmpID: " + _msnCmpID);
        _hqHistorianOverlay.SelectedMsnCmpID = _msnCmpID;
    }
}
