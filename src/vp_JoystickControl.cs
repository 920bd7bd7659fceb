/*
 * Every unpaused frame, copies joystick axes and buttons into the shared State for controlKey and
 * sets that State's cursor flag to enabled.
 */
using UnityEngine;

public class vp_JoystickControl : MonoBehaviour
{
	public string controlKey = "Joystick";

	public vp_Control.State control = new vp_Control.State();

	void Awake()
	{
		// Swaps the placeholder for the shared State, so any reader calling FindState with the
		// same key sees these values.
		control = vp_Control.FindState(controlKey);
	}

	void Start()
	{
	}

	void Update()
	{

		// While the game is paused, the State keeps its last values.
		if (Time.timeScale == 0.0f) {
			return ;
		}


		vp_Control.State c = control;

		c.cursorEnabled = true;

		c.lookVector = new Vector2(
			Input.GetAxisRaw("Look X"),
			Input.GetAxisRaw("Look Y")
		);
		Debug.Log("thisControl.lookVector:" + c.lookVector);

		c.movementVector = new Vector2(
			Input.GetAxisRaw("Horizontal"),
			Input.GetAxisRaw("Vertical")
		);


		// reload stays true from press until release.
		if (Input.GetButtonDown("Reload")) {
			c.reload = true;
		}
		if (Input.GetButtonUp("Reload")) {
			c.reload = false;
		}

		// Fire also counts an analog trigger pressed past 0.3 on the Fire1 axis.
		if (Input.GetButton("Fire1") || Input.GetAxisRaw("Fire1") > 0.3f) {
			c.fire = true;
		}
		else {
			c.fire = false;
		}

	}
}
