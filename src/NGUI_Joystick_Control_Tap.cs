/*
 * Copies the joystick's isDown into a named NGUI_Input button every frame, so the button holds
 * while the joystick is pressed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_Joystick_Control_Tap")]
public class NGUI_Joystick_Control_Tap : MonoBehaviour
{
	public string buttonName = "Fire";

	public EBJoystick joystick;

	private NGUI_Input.Button button;

	void Awake()
	{
		button = NGUI_Input.FindButton(buttonName);
	}

	void Update()
	{
		button.value = joystick.isDown;
	}
}
