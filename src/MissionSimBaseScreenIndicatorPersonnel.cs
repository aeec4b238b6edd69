/*
 * A distinct indicator type that inherits all base behaviour unchanged.
 */
using UnityEngine;


public class MissionSimBaseScreenIndicatorPersonnel : MissionSimBaseScreenIndicator
{
}
