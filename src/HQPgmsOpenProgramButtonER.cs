/*
 * On click, forwards to the linked programs overlay's OpenProgramButtonClicked.
 */
using UnityEngine;

public class HQPgmsOpenProgramButtonER : WidgetEventReceiver
{
	public HQPgmsOverlay HQPgmsOverlayScript;
	
	private void OnClick()
	{
		HQPgmsOverlayScript.OpenProgramButtonClicked();
	}
}
