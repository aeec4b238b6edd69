/*
 * Screen overlay that adds no behavior of its own to the base overlay.
 */
using System;
using Random = UnityEngine.Random;

public class ContestOverlay : UIScreenOrOverlay
{
}
