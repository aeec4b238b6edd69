/*
 * Extends WidgetEventReceiver with one public MsnCnfgInfoOverlay reference and declares no logic
 * of its own.
 */
using UnityEngine;

public class MsnCnfgInfoButtonER : WidgetEventReceiver
{
	
	public MsnCnfgInfoOverlay MsnCnfgInfoOverlayScriptRef;
}
