/*
 * Extends WidgetEventReceiver only to hold a public InGameBaseScreen reference.
 */
using TimeKeeper;
using UnityEngine;


public class InGameAccessorButtonER : WidgetEventReceiver
{
    public InGameBaseScreen InGameBaseScreen;
}
