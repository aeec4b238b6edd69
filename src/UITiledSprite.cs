using UnityEngine;

/// <summary>
/// Convenience class that makes it possible to create tiled sprites via the "Add Widget" menu.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Inherits from the sliced sprite but overrides the type to Tiled.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
