/*
 * Login form for players without a stored serial number; it adds only the first-update timestamp.
 */
using UnityEngine;

public class MPLoginUnregisteredSerialOverlay : MPLoginBaseOverlay, PBEMObserver
{
	public override void Initialize()
	{
		base.Initialize();
	}

	protected override void Update()
	{
		base.Update();
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
	}
}
