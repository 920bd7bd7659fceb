// Stand-in for NGUI's widgets, sprites and atlas (NGUI not available here): only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of everything drawn by the UI: holds a tint colour. Nothing is drawn here.
/// </summary>
public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	Transform mTrans;

	public Color color { get { return mColor; } set { mColor = value; } }

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
}

/// <summary>
/// A widget that shows text.
/// </summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

/// <summary>
/// A widget that shows one named sprite of an atlas; its local scale is its size in pixels.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>
	/// Scales the widget to the pixel size of its sprite in the atlas; unchanged when the sprite is unknown.
	/// </summary>
	public void MakePixelPerfect ()
	{
		UIAtlas.Sprite s = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (s == null) return;
		cachedTransform.localScale = new Vector3(Mathf.Round(s.outer.width), Mathf.Round(s.outer.height), 1f);
	}
}

/// <summary>
/// A sprite drawn only up to a fraction (0..1) of its area.
/// </summary>
public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>
/// A set of named sprites with their pixel rectangles (the host fills spriteList).
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite (string name) { return spriteList.Find(s => s.name == name); }
}
