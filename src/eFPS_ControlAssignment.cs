/*
 * Chooses the VirtualInput medium and binds a player to the shared "Default" control state at
 * Start. An explicit defaultType maps to its medium, and PlatformSpecific falls back to
 * GetPlatformType.
 */
using UnityEngine;

[AddComponentMenu("eFPS/Control Assignment")]
public class eFPS_ControlAssignment : MonoBehaviour
{
	public enum DefaultTypes
	{
		PlatformSpecific,
		Touch,
		Keyboard,
		Joystick,
	}

	public DefaultTypes defaultType;
	
	public string playerKey = "Player1";

	void Start()
	{
		VirtualInput.CurrentMedium = GetDefaultType();

		eFPS_Control.FindPlayer(playerKey).control = eFPS_Control.FindState("Default");
	}

	private VirtualInput.Medium GetDefaultType()
	{
		switch(defaultType)
		{
		case DefaultTypes.Keyboard:
			return VirtualInput.Medium.KeyboardMouse;

		case DefaultTypes.Joystick:
			return VirtualInput.Medium.Joystick;

		case DefaultTypes.Touch:
			return VirtualInput.Medium.Touch;
		}

		return GetPlatformType();
	}

	private VirtualInput.Medium GetPlatformType()
	{
		// Mobile players use touch, web players and the OSX editor use keyboard and mouse, the
		// Windows editor uses a joystick, and any other platform uses keyboard and mouse.
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			return VirtualInput.Medium.Touch;
		case RuntimePlatform.WindowsWebPlayer:
		case RuntimePlatform.OSXWebPlayer:
			return VirtualInput.Medium.KeyboardMouse;
		case RuntimePlatform.OSXEditor:
			return VirtualInput.Medium.KeyboardMouse;
		case RuntimePlatform.WindowsEditor:
			return VirtualInput.Medium.Joystick;
		}

		return VirtualInput.Medium.KeyboardMouse;
	}
}
