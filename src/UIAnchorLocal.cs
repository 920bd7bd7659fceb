using UnityEngine;

/// <summary>
/// Anchors script version of the NGUI anchors. It can be used for local widgets, so the UI list can work/scroll.
/// </summary>

[AddComponentMenu("NGUI/UI/Anchor Local")]
[ExecuteInEditMode]
public class UIAnchorLocal : MonoBehaviour
{
	/// <summary>
	/// Which part of the parent's rectangle will the object be attached to.
	/// </summary>

	public Side side = Side.Center;
	
	/// <summary>
	/// Camera to use for UI events. If not set, will use the camera that this object's layer is part of.
	/// </summary>

	public Camera uiCamera;
	
	/// <summary>
	/// Whether the position will be rounded to always result in 1:1 pixel mapping.
	/// </summary>

	public bool halfPixelOffset = true;

	/// <summary>
	/// Depth (z) of the anchored position.
	/// </summary>
	
	public float depthOffset = 0f;

	/// <summary>
	/// Relative offset, relative the parent's bounds. This is the old 'relative' coordinates.
	/// </summary>

	public Vector2 relativeOffset = Vector2.zero;

	private bool mIsWindows = false;

	void Awake() { }
	
	void Start()
	{
		// Cached once in Start; the half-pixel shift applies only on Windows.
		mIsWindows = (Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer);
        
		// Falls back to the camera that renders this layer; if none is found, UpdateAnchor returns
		// early every frame.
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
	}
	
	void Update()
	{
		UpdateAnchor();
	}
	
	void UpdateAnchor()
	{
		Rect rect = new Rect();
		
		bool isOk = false;
			
		if (uiCamera != null)
		{
			isOk = true;
			rect = uiCamera.pixelRect;
		}
		else return;
        
		// Starts at the centre of the camera's pixel rect, for example (0,0,800,600) gives
		// (400,300).
		float cx = (rect.xMin + rect.xMax) * 0.5f;
		float cy = (rect.yMin + rect.yMax) * 0.5f;
        
		Vector3 pos = new Vector3(cx, cy, depthOffset);
        
		if (side != Side.Center)
		{
			// Right-side values take xMax, middle values take the centre, and left-side values
			// take xMin.
			if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
			{
				pos.x = rect.xMax;
			}
			else if (side == Side.Top || side == Side.Center || side == Side.Bottom)
			{
				pos.x = cx;
			}
			else
			{
				pos.x = rect.xMin;
			}
            
			// Top values take yMax, middle values take the centre, and bottom values take yMin.
			if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft)
			{
				pos.y = rect.yMax;
			}
			else if (side == Side.Left || side == Side.Center || side == Side.Right)
			{
				pos.y = cy;
			}
			else
			{
				pos.y = rect.yMin;
			}
		}
        
		float w = rect.width;
		float h = rect.height;
        
		// The offset is a fraction of the screen size: 0.1 on an 800-wide camera moves 80 pixels.
		pos.x += relativeOffset.x * w;
		pos.y += relativeOffset.y * h;
        
		if (isOk)
		{
			if (uiCamera.orthographic)
			{
				// Rounding to whole pixels keeps orthographic UI sharp.
				pos.x = Mathf.RoundToInt(pos.x);
				pos.y = Mathf.RoundToInt(pos.y);
                
				if (halfPixelOffset && mIsWindows)
				{
					// The half-pixel shift moves x left and y up, on Windows only.
					pos.x -= 0.5f;
					pos.y += 0.5f;
				}
			}
            
			// The point is converted from screen to world space, then into the camera's local
			// space, which matches localPosition only when this object shares the camera's frame.
			pos = uiCamera.ScreenToWorldPoint(pos);
			pos = uiCamera.transform.InverseTransformPoint(pos);
            
			// Writes only when the value changes, which avoids marking the transform dirty every
			// frame.
			if (transform.localPosition != pos)
			{
				transform.localPosition = pos;
			}
		}
	}
	
	/// <summary>
	/// Which part of the parent's rectangle this object will be anchored to.
	/// </summary>
	
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}
}
