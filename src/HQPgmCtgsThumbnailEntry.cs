/*
 * Thumbnail for one program category in HQPgmCtgsOverlay. SetValues stores the category ID and the
 * owning overlay, loads the thumbnail texture through a callback, shows or hides the lock, and
 * passes the checked-on-load flag to the base SetValues. A click selects this category in the
 * overlay.
 */
using UnityEngine;

public class HQPgmCtgsThumbnailEntry : ThumbnailEntry
{
    // Public Fields --------------------

    // References
    // --
    public GameObject           LockTextureGO;

    // Private Fields --------------------

    // Data
    // --
    private string              _pgmCtgID;
    private HQPgmCtgsOverlay    _hqPgmCtgsOverlay;

    // Public Methods --------------------
    public void SetValues(string pgmCtgID, HQPgmCtgsOverlay hqPgmCtgsOverlay, bool isPgmCtgLocked, bool entryMustBeCheckedOnLoad)
    {
        _pgmCtgID           = pgmCtgID;
        _hqPgmCtgsOverlay   = hqPgmCtgsOverlay;
        AssetsProviderScriptRef.GetProgramCategoryThumbnailTexture(pgmCtgID, delegate(Object value)
                                                                   {
                                                                       ThumbnailTexture.mainTexture = (Texture)value;
                                                                   });

        // The lock overlay is display only; clicking a locked thumbnail still selects its
        // category.
        LockTextureGO.SetActive(isPgmCtgLocked);
        SetValues(entryMustBeCheckedOnLoad);
    }

    // Overriden Methods -------------
    private void OnClick()
    {
        Debug.Log("Clicked PgmCtgID: " + _pgmCtgID);
        // SetNewSelectedPgmCtg ignores a click on the category that is already selected.
        _hqPgmCtgsOverlay.SetNewSelectedPgmCtg(_pgmCtgID);
    }    
}
