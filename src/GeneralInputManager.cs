/*
 * Gates Unity's per-frame mouse-button and key queries behind one switch, returning false from
 * each query while the switch is off.
 */
using UnityEngine;

public class GeneralInputManager : MonoBehaviour
{
    /// <summary>
    /// Public field, so other scripts or the Inspector can toggle it.
    /// </summary>
    public bool EnableInput = true;
 
    public bool GetMouseButtonDown(int mouseButtonNumber)
    {
        if (EnableInput) return Input.GetMouseButtonDown(mouseButtonNumber);

        return false;
    }

    public bool GetMouseButtonUp(int mouseButtonNumber)
    {
        if (EnableInput) return Input.GetMouseButtonUp(mouseButtonNumber);

        return false;
    }

    public bool GetKeyDown(KeyCode keyCode)
    {
        if (EnableInput) return Input.GetKeyDown(keyCode);

        return false;
    }
}
