using UnityEngine;

/// <summary>
/// Convenience class that makes it possible to create sliced sprites via the "Add Widget" menu
/// </summary>

[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// The type is fixed to Sliced whatever the inspector holds.
	/// </summary>
	public override Type type { get { return Type.Sliced; } }
}
