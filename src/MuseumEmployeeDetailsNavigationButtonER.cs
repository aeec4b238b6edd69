/*
 * On click, moves the employee details overlay to the previous or next employee, depending on this
 * button's configured direction.
 */
using UnityEngine;

public class MuseumEmployeeDetailsNavigationButtonER : WidgetEventReceiver
{
	public enum ButtonTypeT {Previous, Next}
	public ButtonTypeT ButtonType;
	public MuseumEmployeeDetailsOverlay MuseumEmployeeDetailsOverlay;

	private void OnClick()
	{
		if (ButtonType == ButtonTypeT.Previous)
		{
			MuseumEmployeeDetailsOverlay.DisplayPreviousEmployee();
		}
		else
		{
			MuseumEmployeeDetailsOverlay.DisplayNextEmployee();
		}
	}
}
