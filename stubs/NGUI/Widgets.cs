// Stands in for the NGUI widget library: the drawn widgets (labels, sprites, textures), panels and
// the UI root. Nothing is drawn; they keep their state for the game and for UICommands' `show`.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>
	/// The text as drawn; nothing wraps or shrinks here.
	/// </summary>
	public string processedText { get { return text; } }
}

public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	[SerializeField] Type mType = Type.Simple;

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}

	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
