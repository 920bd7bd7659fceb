using UnityEngine;

/// <summary>
/// The on-screen joystick, driven by the UI's press and drag messages. Dragging moves controlVector
/// by the drag over radius pixels, up to length 1; releasing re-centres it. Each change of the
/// vector publishes event_ControlChanged, each press and release event_DownChanged, and a second
/// press within doubleTapTime seconds event_DoubleTap.
/// </summary>
[AddComponentMenu("Scripts/EBJoystick")]
public class EBJoystick : MonoBehaviour
{
	public float radius = 100f;
	public float doubleTapTime = 0.25f;

	public Subscription event_ControlChanged = new Subscription();
	public Subscription event_DownChanged = new Subscription();
	public Subscription event_DoubleTap = new Subscription();

	[System.NonSerialized]
	public Vector2 controlVector = Vector2.zero;
	[System.NonSerialized]
	public bool isDown;

	private float lastPressTime = float.NegativeInfinity;

	void OnPress(bool pressed)
	{
		isDown = pressed;
		event_DownChanged.Publish();

		if (!pressed)
		{
			SetControl(Vector2.zero);
			return;
		}

		// A third quick press starts a new pair instead of tapping twice again.
		float now = Time.unscaledTime;
		if (now - lastPressTime <= doubleTapTime)
		{
			lastPressTime = float.NegativeInfinity;
			event_DoubleTap.Publish();
		}
		else
		{
			lastPressTime = now;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (radius <= 0f)
			return;

		SetControl(controlVector + delta / radius);
	}

	/// <summary>
	/// Re-centres without publishing, so a listener may call it from its ControlChanged handler
	/// (pan mode reads each drag as a delta).
	/// </summary>
	public void ResetControl()
	{
		controlVector = Vector2.zero;
	}

	private void SetControl(Vector2 vector)
	{
		if (vector.sqrMagnitude > 1f)
			vector = vector.normalized;

		if (vector == controlVector)
			return;

		controlVector = vector;
		event_ControlChanged.Publish();
	}
}
