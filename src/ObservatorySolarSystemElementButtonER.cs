public class ObservatorySolarSystemElementButtonER : WidgetEventReceiver
{
	public ObservatoryOverlay ObservatoryOverlay;
	public SolarSystemElementsKindT SolarSystemElementKind;
	public UIToggle Toggle;

	// This method is called by the Unity event.
	public void OnChange()
	{
		// A toggle fires on both select and deselect; only the newly selected one acts.
		bool isActive = Toggle.value;

		if (isActive)
		{
			ObservatoryOverlay.SelectSolarSystemElement(SolarSystemElementKind);
		}
	}
}
