/*
 * Thumbnail for one mission component in the program info overlay; SetValues stores the component
 * ID and the owning HQPgmInfoOverlay for this entry.
 */
using UnityEngine;

public class HQPgmInfoMsnCmpThumbnailEntry : WidgetEventReceiver
{
    // Public Fields --------------------

    // References
    // --
    public GameObject           ThumbnailImage;

    // Private Fields --------------------

    // Data
    // --
    private string              _msnCmpID;
    private HQPgmInfoOverlay    _hqPgmInfoOverlay;

    // Public Methods --------------------
    public void SetValues(string msnCmpID, HQPgmInfoOverlay hqPgmInfoOverlay)
    {
        // Only stores values; the thumbnail image is not assigned here.
        _msnCmpID           = msnCmpID;
        _hqPgmInfoOverlay   = hqPgmInfoOverlay;
    }

    // Overriden Methods -------------
    private void OnClick()
    {
    }
}
