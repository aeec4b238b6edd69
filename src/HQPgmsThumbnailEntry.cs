/*
 * Thumbnail in the programs overlay: SetValues stores the category and program IDs and the owning
 * overlay, and a click reports those IDs back to that overlay as the new selection.
 */
using UnityEngine;
	
public class HQPgmsThumbnailEntry: ThumbnailEntry
{
	private string _pgmCtgID;
	private string _pgmID;
	private HQPgmsOverlay _hqPgmsOverlay;
	
	//----------------------------------------------------------------
	public void SetValues(
		string pgmCtgID,
		string pgmID,
		HQPgmsOverlay hqPgmsOverlay,
		bool entryMustBeCheckedOnLoad)
	{
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_hqPgmsOverlay = hqPgmsOverlay;
		
		// The texture is assigned in a callback, so it may appear only after SetValues has
		// returned.
		AssetsProviderScriptRef.GetProgramThumbnailTexture(
			pgmCtgID,
			pgmID,
			(value) => { ThumbnailTexture.mainTexture = (Texture)value; });
		
		SetValues(entryMustBeCheckedOnLoad);
	}
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		_hqPgmsOverlay.SetNewSelectedPgmID(_pgmCtgID, _pgmID);
		
	} // OnClick()
	
} // End of HQPgmsThumbnailEntry
