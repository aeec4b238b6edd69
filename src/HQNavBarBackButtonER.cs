/*
 * Makes the back button go up one level by calling the OnClick of the navigation button for the
 * deepest level that is set.
 */
using UnityEngine;

public class HQNavBarBackButtonER : WidgetEventReceiver
{
	public HQNavBar HQNavBarScriptRef;

	/// <summary>
	/// Levels are checked from deepest to shallowest, so with a mission configuration ID of 2 the
	/// mission configurations button handles the click. If no level is set, nothing happens.
	/// </summary>
	private void OnClick()
	{
		if (HQNavBarScriptRef.SelectedMsnCnfgID != -1)
		{
			HQNavBarScriptRef.HQNavBarMsnCnfgsButtonERScriptRef.OnClick();
		}
		else if (!HQNavBarScriptRef.SelectedPgmID.Equals(string.Empty))
		{
			HQNavBarScriptRef.HQNavBarPgmsButtonERScriptRef.OnClick();
		}
		else if (!HQNavBarScriptRef.SelectedPgmCtgID.Equals(string.Empty))
		{
			HQNavBarScriptRef.HQNavBarPgmCtgsButtonERScriptRef.OnClick();
		}
		else if (HQNavBarScriptRef.SelectedSolarSystemElementKind != SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED)
		{
			HQNavBarScriptRef.HQNavBarSolarSystemButtonERScriptRef.OnClick();
		}
	}
}
