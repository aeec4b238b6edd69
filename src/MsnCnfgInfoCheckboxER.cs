/*
 * Inherits the overlay reference from MsnCnfgInfoButtonER and adds one public UIToggle field.
 */
using UnityEngine;

public class MsnCnfgInfoCheckboxER : MsnCnfgInfoButtonER
{
	
	public UIToggle Toggle;
}
