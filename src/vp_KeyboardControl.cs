/*
 * Does the same as the joystick reader for keyboard and mouse, writing the R key as reload and the
 * held left mouse button as fire.
 */
using UnityEngine;

public class vp_KeyboardControl : MonoBehaviour
{
	public string controlKey = "Keyboard";

	public vp_Control.State control = new vp_Control.State();

	void Awake()
	{
		control = vp_Control.FindState(controlKey);
	}

	void Update()
	{

		if (Time.timeScale == 0.0f) {
			return;
		}

		vp_Control.State c = control;

		// Only clears the per-instance flag; cursorEnabled still reads true while controlEnabled
		// is off.
		c.cursorEnabled = false;

		c.lookVector = new Vector2(
			Input.GetAxisRaw("Look X"),
			Input.GetAxisRaw("Look Y")
		);

		c.movementVector = new Vector2(
			Input.GetAxisRaw("Horizontal"),
			Input.GetAxisRaw("Vertical")
		);

		if (Input.GetKeyDown(KeyCode.R)) {
			c.reload = true;
		}
		if (Input.GetKeyUp(KeyCode.R)) {
			c.reload = false;
		}

		if (Input.GetMouseButton(0)) {
			c.fire = true;
		}
		else {
			c.fire = false;
		}

	}
}
