/*
 * Forwards the press and release of an on-screen button into the touch FPSControl instance,
 * whatever the platform.
 */
using UnityEngine;

/// <summary>
/// FPS control button.
/// </summary>

[AddComponentMenu("Lornedor/FPS Control/Button")]
public class FPSControlButton : MonoBehaviour 
{
	public FPSControl.ControlType controlType = FPSControl.ControlType.Fire;

	private FPSControl fpsControl;

	void Awake() 
	{ 
		fpsControl = FPSControl.Find("touch"); 
	}
	
	/// <summary>
	/// Used by the UidGui
	/// </summary>

	void OnPress (bool thisDown)
	{
		if (fpsControl == null) return;
		
		// Held actions mirror the press state. Weapon cycling sets weaponCycle to 1 or -1 on press
		// only, and nothing here resets it. Movement, Look, zoom and None change nothing.
		switch (controlType)
		{
			case FPSControl.ControlType.Fire: fpsControl.fire = thisDown; break;
			
			case FPSControl.ControlType.Reload: fpsControl.reload = thisDown; break;
				
			case FPSControl.ControlType.Crouch: fpsControl.crouch = thisDown; break;
			
			case FPSControl.ControlType.Jump: fpsControl.jump = thisDown; break;
			
			case FPSControl.ControlType.Run: fpsControl.run = thisDown; break;

			case FPSControl.ControlType.NextWeapon: if (!thisDown) return; fpsControl.weaponCycle = 1; break;
			
			case FPSControl.ControlType.PrevWeapon: if (!thisDown) return; fpsControl.weaponCycle = -1; break;
			
			case FPSControl.ControlType.Movement: break;
			
			case FPSControl.ControlType.Look: break;
		}
	}
}
