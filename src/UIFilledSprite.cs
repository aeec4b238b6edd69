using UnityEngine;

/// <summary>
/// Convenience class that makes it possible to create filled sprites via the "Add Widget" menu
/// </summary>

[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
	/// <summary>
	/// The type is fixed to Filled whatever the inspector holds.
	/// </summary>
	public override Type type { get { return Type.Filled; } }
}
