/*
 * Thumbnail for one R&D'd mission component. SetValues stores its ID and the owning overlay and
 * sets up the base checkbox, and a click asks the overlay to select that component.
 */
using UnityEngine;

public class ETRDResultsRDedMsnCmpThumbnailEntry : ThumbnailEntry
{
	#region Private class variables
	private string _msnCmpID;
	
	private ETRDResultsOverlay _ETRDResultsOverlayScriptRef;
	#endregion
	
	#region Public API functions
	public void SetValues(string msnCmpID, ETRDResultsOverlay etRDResultsOverlay, bool entryMustBeCheckedOnLoad)
	{
		_msnCmpID = msnCmpID;
		_ETRDResultsOverlayScriptRef = etRDResultsOverlay;
		
		SetValues(entryMustBeCheckedOnLoad);
	}
	#endregion
	
	#region Private functions
	void OnClick()
	{
		Debug.Log("Clicked MsnCmpID: " + _msnCmpID);
		_ETRDResultsOverlayScriptRef.SetNewSelectedMsnCmpID(_msnCmpID);
	}
	#endregion
}
