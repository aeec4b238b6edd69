/*
 * Holds one bool in a class instance, so every reference sees changes made through Value.
 */
using UnityEngine;

public class BoolWrapper
{
    /// <summary>
    /// Starts false until Value is set.
    /// </summary>
    private bool _value;

    public BoolWrapper()
    {
    }

    public bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }
}
