/*
 * Connects an on-screen joystick's events to player input state. In Awake it looks up a control
 * state by controlKey, subscribes to the joystick's change, down and double-tap events, and finds
 * the FPSControl registered as "touch". OnDestroy unsubscribes from the same events. controlType
 * routes the stick vector to movement or look, secondaryControlType copies the pressed state onto
 * FPSControl flags, and doubleControlType sets a flag on the control state. Every handler returns
 * early when no FPSControl was found.
 */
using UnityEngine;

[AddComponentMenu("Lornedor/FPS Control/Joysticks")]
public class FPSControlJoystick : MonoBehaviour 
{	
	public EBJoystick joystick;
	
	public FPSControl.ControlType controlType = FPSControl.ControlType.Movement;
	public FPSControl.ControlType secondaryControlType;
	public FPSControl.ControlType doubleControlType;
	
	public bool isPan = false;
	public float panScale = 2.0f;
		
	private FPSControl fpsControl;
	public string controlKey = "Touch";
	public vp_Control.State control = new vp_Control.State();
	 
	private void Awake () 
	{
		// Replaces the initial state object with the one FindState returns for controlKey;
		// Delegate_JoystickChanged and Delegate_DoubleTap write into it.
		control = vp_Control.FindState(controlKey);
		
		Subscribe ();
		fpsControl = FPSControl.Find("touch");
		
		// Pan mode is passed to FPSControl only when this stick drives look.
		if (controlType == FPSControl.ControlType.Look)
		{
			
			fpsControl.isPanLook = isPan;
		}
	}
	
	private void OnDestroy ()
	{
		Unsubscribe ();
	}
	
	private void Subscribe ()
	{
		// Without an assigned joystick no events are wired, so none of the handlers below ever
		// runs.
		if (joystick == null) return;
		
		joystick.event_ControlChanged.Subscribe(Delegate_JoystickChanged);
		joystick.event_DownChanged.Subscribe(Delegate_DownChanged);
		joystick.event_DoubleTap.Subscribe(Delegate_DoubleTap);
	}
	
	private void Unsubscribe ()
	{
		if (joystick == null) return;
		
		joystick.event_ControlChanged.Unsubscribe(Delegate_JoystickChanged);
		joystick.event_DownChanged.Unsubscribe(Delegate_DownChanged);
		joystick.event_DoubleTap.Unsubscribe(Delegate_DoubleTap);
	}

	/// <summary>
	/// A double tap only sets a flag to true or sets a cycle direction; nothing in this class
	/// clears them afterwards.
	/// </summary>
	public void Delegate_DoubleTap ()
	{
		if (fpsControl == null) return;
		if (doubleControlType == FPSControl.ControlType.None) return;
		
		switch (doubleControlType)
		{
		case FPSControl.ControlType.Fire:
			control.fire = true;
			break;
		case FPSControl.ControlType.Reload:
			control.reload = true;
			break;
		case FPSControl.ControlType.Crouch:
			control.crouch = true;
			break;
		case FPSControl.ControlType.Jump:
			control.jump = true;
			break;
		case FPSControl.ControlType.Run:
			control.run = true;
			break;
		case FPSControl.ControlType.NextWeapon:
			control.weaponCycleDirection = 1;
			break;
		case FPSControl.ControlType.PrevWeapon:
			control.weaponCycleDirection = -1;
			break;
		default:
			break;
		}
	}
	
	public void Delegate_JoystickChanged ()
	{
		if (fpsControl == null) return;
		
		switch (controlType)
		{
		case FPSControl.ControlType.Movement:
			control.movementVector = joystick.controlVector;
			break;
		case FPSControl.ControlType.Look:
			// In pan mode the vector is scaled by panScale; with panScale 2, (0.5, -0.25) becomes
			// (1, -0.5). The joystick is then reset with ResetControl. Without pan mode the raw
			// vector is passed through.
			fpsControl.lookVector = joystick.controlVector * (isPan?panScale:1f);
			if (isPan) joystick.ResetControl();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Hold-style types follow isDown in both directions, so releasing the stick clears the flag.
	/// The weapon cycle types act only on press and never reset weaponCycle.
	/// </summary>
	public void Delegate_DownChanged ()
	{
		if (fpsControl == null) return;
		
		if (secondaryControlType == FPSControl.ControlType.None) return;
		
		switch (secondaryControlType)
		{
		case FPSControl.ControlType.Fire:
			fpsControl.fire = joystick.isDown;
			break;
		case FPSControl.ControlType.Reload:
			fpsControl.reload = joystick.isDown;
			break;
		case FPSControl.ControlType.Crouch:
			fpsControl.crouch = joystick.isDown;
			break;
		case FPSControl.ControlType.Jump:
			fpsControl.jump = joystick.isDown;
			break;
		case FPSControl.ControlType.Run:
			fpsControl.run = joystick.isDown;
			break;
		case FPSControl.ControlType.NextWeapon:
			if (!joystick.isDown) break;
			fpsControl.weaponCycle = 1;
			break;
		case FPSControl.ControlType.PrevWeapon:
			if (!joystick.isDown) break;
			fpsControl.weaponCycle = -1;
			break;
		default:
			break;
		}
	}
}
