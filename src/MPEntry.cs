/*
 * List row base whose selection highlight can be shown or hidden.
 */
using UnityEngine;

public class MPEntry : WidgetEventReceiver
{
	public GameObject GuidanceUnderlayGO;

	public GameObject SelectedUnderlay;

	public void SetSelected(bool selected)
	{
		SelectedUnderlay.SetActive(selected);
	}
}
