// Stand-in for NGUI's UICamera event system (NGUI not available here): the members the game calls, plus host Touch / Move.
using UnityEngine;

/// <summary>
/// Put beside a Camera: pointer input at a screen point is ray-cast through it (its culling mask) into the
/// colliders there, and the hit object gets OnHover, OnPress, OnDrag, OnClick, OnDoubleClick and OnDrop.
/// </summary>
public class UICamera : MonoBehaviour
{
	const float doubleClickTime = 0.25f;

	/// <summary>
	/// The camera of the last delivered event; set to this one's camera every frame.
	/// </summary>
	public static Camera currentCamera;

	/// <summary>
	/// The screen point of the last delivered event.
	/// </summary>
	public static Vector2 lastTouchPosition;

	/// <summary>
	/// True while a text input has keyboard focus (no input widget here: the host sets it).
	/// </summary>
	public static bool inputHasFocus;

	internal static GameObject hovered;
	static GameObject pressed, lastClicked;
	static float lastClickTime = float.NegativeInfinity;

	void Update ()
	{
		currentCamera = camera;
	}

	/// <summary>
	/// Stand-in only: the pointer goes down (down = true) or up at a screen point.
	/// </summary>
	public static void Touch (Vector2 screenPoint, bool down)
	{
		if (down)
		{
			Hover(Raycast(screenPoint));
			pressed = hovered;
			Send(pressed, "OnPress", true);
			return;
		}
		if (pressed && screenPoint != lastTouchPosition) Move(screenPoint);
		GameObject hit = Raycast(screenPoint);
		GameObject was = pressed;
		pressed = null;
		if (was)
		{
			Send(was, "OnPress", false);
			if (hit == was)
			{
				Send(was, "OnClick", null);
				float now = Time.unscaledTime;
				if (was == lastClicked && now - lastClickTime < doubleClickTime && now >= lastClickTime)
				{
					Send(was, "OnDoubleClick", null);
					lastClicked = null;
				}
				else
				{
					lastClicked = was;
					lastClickTime = now;
				}
			}
			else if (hit) Send(hit, "OnDrop", was);
		}
		Hover(hit);
	}

	/// <summary>
	/// Stand-in only: the pointer moves to a screen point; drags the pressed object or updates the hover.
	/// </summary>
	public static void Move (Vector2 screenPoint)
	{
		Vector2 delta = screenPoint - lastTouchPosition;
		GameObject hit = Raycast(screenPoint);
		if (pressed) Send(pressed, "OnDrag", delta);
		else Hover(hit);
	}

	static void Hover (GameObject go)
	{
		if (go == hovered) return;
		GameObject old = hovered;
		hovered = go;
		if (old) Send(old, "OnHover", false);
		if (go) Send(go, "OnHover", true);
	}

	static void Send (GameObject go, string message, object value)
	{
		if (go) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Casts through every live UICamera; sets currentCamera to the one that hit (else the first) and
	/// lastTouchPosition, and returns the hit collider's object or null.
	/// </summary>
	static GameObject Raycast (Vector2 screenPoint)
	{
		lastTouchPosition = screenPoint;
		Camera first = null;
		foreach (UICamera ui in FindObjectsOfType<UICamera>())
		{
			Camera cam = ui.camera;
			if (!ui.enabled || cam == null || !cam.enabled) continue;
			if (first == null) first = cam;
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out hit, Mathf.Infinity, cam.cullingMask))
			{
				currentCamera = cam;
				return hit.collider.gameObject;
			}
		}
		if (first != null) currentCamera = first;
		return null;
	}
}
