/*
 * While time is running, this copies the virtual axes and buttons each frame into the eFPS_Control
 * state looked up as "Default". The cursor is enabled unless the current medium is keyboard and
 * mouse.
 */
using UnityEngine;

[AddComponentMenu("eFPS/VirtualInput")]
public class eFPS_VirtualInput : MonoBehaviour {

	public eFPS_Control.State control = new eFPS_Control.State();

	private void Awake()
	{
		Virtual_FPS_Input.Init();
    control = eFPS_Control.FindState("Default");
	}
	
	private void Update()
	{
		// Paused frames write nothing, so the last values, including held buttons, stay in the
		// state.
		if(Time.timeScale == 0f)
			return;

		eFPS_Control.State _control = control;
		
		_control.cursorEnabled = VirtualInput.CurrentMedium != VirtualInput.Medium.KeyboardMouse;
		_control.lookVector = new Vector2(Virtual_FPS_Input.LookAxisX.value, Virtual_FPS_Input.LookAxisY.value);
		_control.movementVector = new Vector2(Virtual_FPS_Input.MoveAxisX.value, Virtual_FPS_Input.MoveAxisY.value);
		_control.reload = Virtual_FPS_Input.ReloadButton.valueDown;
		_control.fire = Virtual_FPS_Input.FireButton.value;
		// Prev is checked after Next, so holding both gives -1. Holding neither gives 0.
		if(Virtual_FPS_Input.WeaponNext.value) _control.weaponCycleDirection = 1;
		if(Virtual_FPS_Input.WeaponPrev.value) _control.weaponCycleDirection = -1;
		if(!Virtual_FPS_Input.WeaponNext.value && !Virtual_FPS_Input.WeaponPrev.value) _control.weaponCycleDirection = 0;
	}
}
