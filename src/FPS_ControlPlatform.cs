/*
 * Holds a default control type and three key strings for the Inspector; its Unity callbacks are
 * empty, so it acts on nothing itself.
 */
using UnityEngine;

[AddComponentMenu("Scripts/FPS_ControlPlatform")]
public class FPS_ControlPlatform : MonoBehaviour
{
	public enum DefaultTypes
	{
		PlatformSpecific,
		Touch,
		Keyboard,
	}
	
	public DefaultTypes defaultType;
	
	public string playerKey = "Player1";
	public string touchControlKey = "Touch";
	public string keyboardControlKey = "Keyboard";
	
	void Awake()
	{
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
}
