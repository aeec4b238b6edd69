/*
 * Thumbnail for one mission component in the RD overlay. SetValues stores the ID and the owner and
 * loads the thumbnail texture. The overlay calls UpdateAssignedSETRDTexture to show or hide a
 * badge for the number of assigned SET employees, and a click hands the ID back to the overlay as
 * the new selection.
 */
using UnityEngine;
	
public class HQRDMsnCmpsThumbnailEntry: ThumbnailEntry
{
	// From inspector
	public GameObject	NumberOfAssignedSET;
	public UITexture	NumberOfAssignedSETTexture;
	
	// Local variables
	private string			_msnCmpID;
	private HQRDMsnCmpsOverlay	_hqRDMsnCmpsOverlay;
	
	//----------------------------------------------------------------
	public void SetValues(
		string msnCmpID,
		HQRDMsnCmpsOverlay hqRDMsnCmpsOverlay,
		bool entryMustBeCheckedOnLoad)
	{
		_msnCmpID = msnCmpID;
		_hqRDMsnCmpsOverlay = hqRDMsnCmpsOverlay;
		
		AssetsProviderScriptRef.GetMissionComponentThumbnailTexture(
			msnCmpID,
			(value) => { ThumbnailTexture.mainTexture = (Texture)value; });
		
		SetValues(entryMustBeCheckedOnLoad);
		
	} // End of SetValues()
	
	//----------------------------------------------------------------
	public void UpdateAssignedSETRDTexture(int numberOfAssignedSET)
	{
		// A count of zero or less hides the badge; a positive count shows it and loads a texture
		// chosen by that number, so 2 loads the one for two employees.
		if (numberOfAssignedSET > 0) {
			NumberOfAssignedSET.SetActive(true);
			
			AssetsProviderScriptRef.GetNumberOfAssignedSETRDOverlay(
				numberOfAssignedSET,
				(value) => { NumberOfAssignedSETTexture.mainTexture = (Texture)value; });
			
		} else {
			NumberOfAssignedSET.SetActive(false);
		}
		
	} // End of UpdateAssignedSETRDTexture()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		Debug.Log ("Clicked MsnCmpID: " + _msnCmpID);
		// The overlay returns early if this ID is already selected.
		_hqRDMsnCmpsOverlay.SetNewSelectedMsnCmpID(_msnCmpID);
		
	} // OnClick()
	
} // End of HQRDMsnCmpsThumbnailEntry
