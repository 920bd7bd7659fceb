/*
 * Feeds keyboard and mouse input into the FPSControl found as "physical", which Awake marks as
 * digital with cursor lock. Each Update overwrites the look and movement vectors, then sets the
 * action flags. Run, jump, crouch and reload follow key down and key up events. Fire follows
 * whether the left button is held. Zoom is true only on the frame a right or middle button goes
 * down. Q/E and the number row set weaponCycle and weaponSet without clearing them.
 */
using UnityEngine;

[AddComponentMenu("Scripts/FPSControlPhysical")]
public class FPSControlPhysical: MonoBehaviour
{
	private FPSControl fpsControl;
		
	
	private void Awake () 
	{		
		fpsControl = FPSControl.Find("physical");
		fpsControl.isDigital = true;
		fpsControl.cursorLock = true;
	}
	
	void Start ()
	{
		
	}
	
	private void Update () 
	{
		// GetAxisRaw skips Unity's axis smoothing, so look gets the unfiltered mouse movement for
		// this frame.
		fpsControl.lookVector = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
		
		// Starts from zero, so an axis is 0 while none of its keys is held. If W and S are both
		// held, S wins; if A and D are both held, D wins.
		Vector2 xy = Vector2.zero;
			
		// Forward
		if (Input.GetKey(KeyCode.W)) xy.y = 1;
		// Left
		if (Input.GetKey(KeyCode.A)) xy.x = -1;
		// Backward
		if (Input.GetKey(KeyCode.S)) xy.y = -1;
		// Right
		if (Input.GetKey(KeyCode.D)) xy.x = 1;
		
		fpsControl.movementVector = xy;
		
		// Paired down and up checks keep the flag true from the press frame until the release
		// frame.
		if (Input.GetKeyDown(KeyCode.LeftShift))
			fpsControl.run = true;
		if (Input.GetKeyUp(KeyCode.LeftShift))
			fpsControl.run = false;
		
		if (Input.GetKeyDown(KeyCode.Space)) 			
			fpsControl.jump = true;
		if (Input.GetKeyUp(KeyCode.Space)) 			
			fpsControl.jump = false;
		
		if (Input.GetKeyDown(KeyCode.C))
			fpsControl.crouch = true;
		if (Input.GetKeyUp(KeyCode.C))
			fpsControl.crouch = false;
		
		if (Input.GetMouseButton(0))
			fpsControl.fire = true;
		else
			fpsControl.fire = false;
		
		// Only the press frame counts here, so zoom is true for a single frame per click, even if
		// the button stays held.
		if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
			fpsControl.zoom = true;
		else
			fpsControl.zoom = false;
		
		if (Input.GetKeyDown(KeyCode.R))
			fpsControl.reload = true;
		if (Input.GetKeyUp(KeyCode.R))
			fpsControl.reload = false;
		
		if (Input.GetKeyDown(KeyCode.E))
			fpsControl.weaponCycle = 1;
		if (Input.GetKeyDown(KeyCode.Q))
			fpsControl.weaponCycle = -1;
		
		//numbers
		if (Input.GetKeyDown(KeyCode.Alpha1))
			fpsControl.weaponSet = 1;
		if (Input.GetKeyDown(KeyCode.Alpha2))
			fpsControl.weaponSet = 2;
		if (Input.GetKeyDown(KeyCode.Alpha3))
			fpsControl.weaponSet = 3;
		if (Input.GetKeyDown(KeyCode.Alpha4))
			fpsControl.weaponSet = 4;
		if (Input.GetKeyDown(KeyCode.Alpha5))
			fpsControl.weaponSet = 5;
		if (Input.GetKeyDown(KeyCode.Alpha6))
			fpsControl.weaponSet = 6;
		if (Input.GetKeyDown(KeyCode.Alpha7))
			fpsControl.weaponSet = 7;
		if (Input.GetKeyDown(KeyCode.Alpha8))
			fpsControl.weaponSet = 8;
		if (Input.GetKeyDown(KeyCode.Alpha9))
			fpsControl.weaponSet = 9;
		// Key 0 selects set 10, after keys 1 to 9 select sets 1 to 9.
		if (Input.GetKeyDown(KeyCode.Alpha0))
			fpsControl.weaponSet = 10;
	}
}
