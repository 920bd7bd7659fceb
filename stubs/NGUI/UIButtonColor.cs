// Stand-in for NGUI's UIButtonColor and TweenColor (NGUI not available here): only the members the game calls.
using UnityEngine;

/// <summary>
/// Tints the target widget on hover and press, fading with TweenColor, and back to its starting colour.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.85f, 0.85f, 0.85f, 1f);
	public Color pressed = new Color(0.6f, 0.6f, 0.6f, 1f);
	public float duration = 0.2f;

	protected Color mColor = Color.white;
	protected bool mStarted;

	/// <summary>
	/// The target's colour when the button started.
	/// </summary>
	public Color defaultColor { get { return mColor; } set { mColor = value; } }

	/// <summary>
	/// Takes this object as the target when none is set, and its widget colour as the default colour.
	/// </summary>
	protected void Init ()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mColor = w.color;
	}

	void Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			Init();
		}
	}

	protected virtual void OnEnable ()
	{
		if (mStarted && UICamera.hovered == gameObject) OnHover(true);
	}

	void OnDisable ()
	{
		if (!mStarted || tweenTarget == null) return;
		TweenColor tc = tweenTarget.GetComponent<TweenColor>();
		if (tc == null) return;
		tc.color = mColor;
		tc.enabled = false;
	}

	public virtual void OnHover (bool isOver)
	{
		if (!enabled) return;
		Start();
		if (tweenTarget) TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
	}

	public virtual void OnPress (bool isPressed)
	{
		if (!enabled) return;
		Start();
		Color c = isPressed ? pressed : (UICamera.hovered == gameObject ? hover : mColor);
		if (tweenTarget) TweenColor.Begin(tweenTarget, duration, c);
	}
}

/// <summary>
/// Fades the colour of the widget on its object to a target over a duration (real time, so also while paused).
/// </summary>
public class TweenColor : MonoBehaviour
{
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;
	float mStart;
	UIWidget mWidget;

	/// <summary>
	/// The widget's colour, read and written at once.
	/// </summary>
	public Color color
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : to;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	/// <summary>
	/// Starts (or restarts) a fade on go from its current colour to color; a zero duration applies it at once.
	/// </summary>
	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor tc = go.GetComponent<TweenColor>();
		if (tc == null) tc = go.AddComponent<TweenColor>();
		tc.from = tc.color;
		tc.to = color;
		tc.duration = duration;
		tc.mStart = Time.unscaledTime;
		tc.enabled = duration > 0f;
		if (duration <= 0f) tc.color = color;
		return tc;
	}

	void Update ()
	{
		float t = duration > 0f ? Mathf.Clamp01((Time.unscaledTime - mStart) / duration) : 1f;
		color = Color.Lerp(from, to, t);
		if (t >= 1f) enabled = false;
	}
}
