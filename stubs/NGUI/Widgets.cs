// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel),
// the atlas and font assets they point at, and NGUITools.AddWidget. They hold their values;
// nothing is drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;

	// Only widgets that draw a texture of their own have one to set.
	public virtual Texture mainTexture
	{
		get => null;
		set => throw new NotSupportedException(GetType().Name + " has no texture of its own");
	}

	// Whole-pixel position and unit scale.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
		transform.localScale = Vector3.one;
	}
}

public abstract class UIBasicSprite : UIWidget { }

public class UIAtlas : MonoBehaviour { }
public class UIFont : MonoBehaviour { }

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	Texture texture;
	public override Texture mainTexture { get => texture; set => texture = value; }
}

public class UILabel : UIWidget
{
	public string text;
	public UIFont bitmapFont;
	public int fontSize = 16;

	// The text's size as printed, taking each glyph as half the font size wide and each line
	// as the font size high (no wrapping).
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
		}
	}

	// A label is pixel perfect at the size of its text.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Vector2 size = printedSize;
		width = Math.Max(2, Mathf.RoundToInt(size.x));
		height = Math.Max(2, Mathf.RoundToInt(size.y));
	}
}

public static class NGUITools
{
	// A new child of the object carrying a widget of the type, drawn above the widgets already under it.
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Math.Max(depth, w.depth + 1);
		var child = new GameObject(typeof(T).Name);
		child.layer = go.layer;
		child.transform.SetParent(go.transform, false);
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}
}
