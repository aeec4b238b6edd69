/*
 * Quits the application on click; Unity ignores this call in the editor.
 */
using UnityEngine;

public class QuitButtonEventER : WidgetEventReceiver
{
    #region Methods
    void OnClick()
    {
        Application.Quit();
    }
    #endregion
}
