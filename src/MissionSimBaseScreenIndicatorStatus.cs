/*
 * Indicator type with unchanged base behaviour, used for the failure overlay's status lights.
 */
using UnityEngine;


public class MissionSimBaseScreenIndicatorStatus : MissionSimBaseScreenIndicator
{
}
