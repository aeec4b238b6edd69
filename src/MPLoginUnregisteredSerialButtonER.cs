/// <summary>
/// Forwards a click to the assigned login overlay, which then starts authentication.
/// </summary>
public class MPLoginUnregisteredSerialButtonER : WidgetEventReceiver {
    /// <summary>
    /// Must be set before a click arrives, since OnClick uses it unchecked.
    /// </summary>
    public MPLoginBaseOverlay MPLoginOverlay;

    private void OnClick() {
        MPLoginOverlay.ActionButtonHasBeenClicked();
        MPLoginOverlay.PerformAuthentication();
    }
}
