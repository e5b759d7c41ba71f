// Small replacement for the NGUI library (2.x, with this game's additions): widgets, panels,
// atlases and fonts. They keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	[SerializeField] protected Material mMat;
	[SerializeField] protected Texture mTex;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { return mTex ?? (mMat != null ? mMat.mainTexture : null); } set { mTex = value; } }
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }
	/// <summary>
	/// Every widget, labels included, reports one by one here, where NGUI's labels report the
	/// printed size of their text.
	/// </summary>
	public Vector2 relativeSize { get { return Vector2.one; } }
	/// <summary>
	/// MakePixelPerfect and MarkAsChanged do nothing here; in NGUI they resize the widget to its
	/// art and flag it for rebuilding.
	/// </summary>
	public virtual void MakePixelPerfect() { }
	public virtual void MarkAsChanged() { }
	/// <summary>True when the widget is shown: enabled, active and not fully transparent.</summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && color.a > 0f; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	public UIFont font;
	public int lineWidth;
	public int maxLineCount;
	public bool multiLine = true;
	public bool supportEncoding = true;
	public bool shrinkToFit;
	public bool password;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
	/// <summary>This game's addition: the message id the label's text came from.</summary>
	public int messageId = -1;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
	/// <summary>
	/// Gives the text back as set, with no wrapping to lineWidth, no maxLineCount limit and no
	/// encoding handled, unlike NGUI.
	/// </summary>
	public string processedText { get { return mText; } }
}

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0, 0, 1, 1);
		public Rect inner = new Rect(0, 0, 1, 1);
		public float paddingLeft, paddingRight, paddingTop, paddingBottom;
	}

	public Material spriteMaterial;
	public List<Sprite> spriteList = new List<Sprite>();
	public UIAtlas replacement;
	public Texture texture { get { return spriteMaterial == null ? null : spriteMaterial.mainTexture; } }

	/// <summary>A sprite of the list, or a blank one of that name (the atlas art is a placeholder).</summary>
	public Sprite GetSprite(string name)
	{
		// An unknown name adds a blank sprite of that name to spriteList and returns it, where
		// NGUI returns null; replacement is never followed here either.
		foreach (Sprite s in spriteList) if (s.name == name) return s;
		Sprite n = new Sprite { name = name };
		spriteList.Add(n);
		return n;
	}
	public List<string> GetListOfSprites() { List<string> l = new List<string>(); foreach (Sprite s in spriteList) l.Add(s.name); return l; }
	public void MarkAsDirty() { }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public UIAtlas atlas;
	[SerializeField] string mSpriteName = "";
	public float fillAmount = 1f;
	public bool fillCenter = true;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (atlas == null) return null;
			// A sprite with no name takes the atlas's first.
			if (mSpriteName.Length == 0 && atlas.spriteList.Count > 0) mSpriteName = atlas.spriteList[0].name;
			return atlas.GetSprite(mSpriteName);
		}
		set { mSpriteName = value == null ? "" : value.name; }
	}
	public virtual Type type { get { return Type.Simple; } }
	public override Material material { get { return atlas == null ? mMat : atlas.spriteMaterial; } set { mMat = value; } }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

public class UIFilledSprite : UISprite
{
	public override Type type { get { return Type.Filled; } }
}

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0, 0, 1, 1);
	public Shader shader;
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	public Material material;
	public UIAtlas atlas;
	public UIFont replacement;
	public Font dynamicFont;
	public int size = 32;
	public int horizontalSpacing, verticalSpacing;
	public string spriteName = "";
	/// <summary>This game's addition: the character shown for one the font lacks.</summary>
	public char substitution;
	public Texture2D texture { get { return material == null ? null : material.mainTexture as Texture2D; } }
	/// <summary>Each character is as wide as the font size (the glyphs are art).</summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		// Counts characters and lines only, ignoring encoding and symbolStyle: "hello\nab" gives
		// (5, 2), where NGUI measures glyph widths.
		int lines = 1, widest = 0, cur = 0;
		foreach (char c in text ?? "")
		{
			if (c == '\n') { lines++; cur = 0; continue; }
			cur++;
			if (cur > widest) widest = cur;
		}
		return new Vector2(widest, lines);
	}
}

public class UIPanel : MonoBehaviour
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }

	public float alpha = 1f;
	public int depth;
	public Clipping clipping;
	public Vector4 clipRange;
	public Vector2 clipSoftness;
	public bool widgetsAreStatic;
	/// <summary>
	/// Does nothing here; NGUI rebuilds the panel's geometry.
	/// </summary>
	public void Refresh() { }
	public static UIPanel Find(Transform t) { return NGUITools.FindInParents<UIPanel>(t.gameObject); }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 640, minimumHeight = 320, maximumHeight = 1536;
	public bool automatic;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector2 relativeOffset;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int maxChars;
	public string defaultText = "";
	public bool selected;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public delegate void OnSubmit(string inputString);
	public OnSubmit onSubmit;
	[SerializeField] string mText = "";
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText; }
	}
}

public class UISlider : MonoBehaviour
{
	public Transform foreground, thumb;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public int numberOfSteps;
	[SerializeField] float rawValue = 1f;
	public float sliderValue
	{
		get { return numberOfSteps > 1 ? Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == rawValue) return;
			rawValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Does nothing here: foreground and thumb are never moved to match sliderValue, unlike NGUI.
	/// </summary>
	public void ForceUpdate() { }
}
