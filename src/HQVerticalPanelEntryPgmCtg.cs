/*
 * A program category panel entry: clicking its image only writes a debug log, and its field check
 * always passes.
 */
using UnityEngine;

public class HQVerticalPanelEntryPgmCtg : HQVerticalPanelEntry 
{
	public override void ImageClickAction()
	{
		Debug.Log("HQVerticalPanelEntryPgmCtg clicked!");
	}
	
	//--------------------- class parents themed functions ---------------
		
	protected override bool CheckForPublicFieldsValidity()
	{
		return true;
	}
}
