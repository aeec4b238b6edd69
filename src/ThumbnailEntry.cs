/*
 * Base for selectable thumbnails. SetValues puts the checkbox in toggle group 1, so checking one
 * entry unchecks the others, and OnChange shows the opacity overlay while the entry is unchecked.
 */
using UnityEngine;

public class ThumbnailEntry : WidgetEventReceiver
{
    #region Unity Editor variables
	public UIToggle Checkbox;
	public UITexture ThumbnailTexture;
	public GameObject ThumbnailOpacityOverlay;
	#endregion
	
	#region Public API Functions
	public void SetValues(bool entryMustBeCheckedOnLoad)
	{
		Checkbox.group = 1;
		Checkbox.startsActive = entryMustBeCheckedOnLoad;
	}
	
	public void OnChange()
	{
		ThumbnailOpacityOverlay.SetActive(! Checkbox.value);
	}
	#endregion
}
