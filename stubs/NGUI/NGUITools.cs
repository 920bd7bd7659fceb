// Stand-in for NGUI's NGUITools helpers (NGUI not available here): only the members the game calls.
using UnityEngine;

/// <summary>
/// Helpers for building and switching UI objects.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// Instantiates prefab as a child of parent with an identity local pose and the parent's layer.
	/// </summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>
	/// The first active, enabled camera whose culling mask draws the layer, or null.
	/// </summary>
	public static Camera FindCameraForLayer (int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if (cam.enabled && (cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}
