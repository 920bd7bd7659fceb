/*
 * Joystick source that, while Joystick is the current medium, copies gamepad axes and buttons into
 * the shared FPS controls each frame. It uses one mapping on macOS and another on Windows; on any
 * other platform its Update writes nothing.
 */
using UnityEngine;

[AddComponentMenu("Input/Virtual/FPS/Joystick")]
public class Virtual_FPS_Joystick : Virtual_FPS_Input
{
	protected override VirtualInput.Medium medium { get { return VirtualInput.Medium.Joystick; } }

	void Awake()
	{
		// Subscribing in Awake means a medium change at any time after Awake reaches MediumCheck.
		Subscribe();
	}
	
	void Start()
	{
		MediumCheck();
	}
	
	void Update()
	{
		MacUpdate();
		PcUpdate();
	}
	
	void MacUpdate()
	{
		// Only relevant for MAC!
		bool relevant = false;
			
		if (Application.platform == RuntimePlatform.OSXDashboardPlayer) relevant = true;
		if (Application.platform == RuntimePlatform.OSXEditor) relevant = true;
		if (Application.platform == RuntimePlatform.OSXPlayer) relevant = true;
		if (Application.platform == RuntimePlatform.OSXWebPlayer) relevant = true;
		
		if (!relevant) return;
			
		MoveAxisX.value = Input.GetAxis("Joystick Axis 1");
		MoveAxisY.value = -Input.GetAxis("Joystick Axis 2");
		LookAxisX.value = Input.GetAxis("Joystick Axis 3");
		LookAxisY.value = Input.GetAxis("Joystick Axis 4");
		ReloadButton.value = Input.GetKey(KeyCode.JoystickButton18);
		// Fire counts as held while the raw axis is above 0.1; for example, 0.05 reads as not
		// firing and 0.5 reads as firing.
		FireButton.value = Input.GetAxisRaw("Joystick Axis 6") > 0.1f;
	}
	
	void PcUpdate()
	{
		// Only relevant for PC
		bool relevant = false;
			
		if (Application.platform == RuntimePlatform.WindowsEditor) relevant = true;
		if (Application.platform == RuntimePlatform.WindowsPlayer) relevant = true;
		if (Application.platform == RuntimePlatform.WindowsWebPlayer) relevant = true;
		
		if (!relevant) return;
			
		MoveAxisX.value = Input.GetAxis("Joystick Axis 1");
		MoveAxisY.value = -Input.GetAxis("Joystick Axis 2");
		// Look input is halved on Windows, so a full deflection of 1 becomes 0.5 before
		// LookAxisX's scale is applied.
		LookAxisX.value = Input.GetAxis("Joystick Axis 4") * 0.5f;
		LookAxisY.value = Input.GetAxis("Joystick Axis 5") * 0.5f;
		ReloadButton.value = Input.GetKey(KeyCode.JoystickButton2);
		FireButton.value = Input.GetAxisRaw("Joystick Axis 10") > 0.1f;
		// GetKeyDown is true for a single frame, so the shared button flips on for the press frame
		// and off on the next, giving one valueDown for each press.
		WeaponPrev.value = Input.GetKeyDown(KeyCode.JoystickButton4);
		WeaponNext.value = Input.GetKeyDown(KeyCode.JoystickButton5);
	}
}
