/*
 * Feeds a joystick's control vector into two named NGUI_Input axes whenever the joystick reports a
 * change. The axes are looked up once in Awake, where the change event is also subscribed, and
 * OnDestroy drops the subscription.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_Joystick_Control_Vector")]
public class NGUI_Joystick_Control_Vector : MonoBehaviour
{
	public string xAxisName = "NGUI Axis 1";
	public string yAxisName = "NGUI Axis 2";

	public EBJoystick joystick;

	public bool isPan;

	private NGUI_Input.Axis xAxis;
	private NGUI_Input.Axis yAxis;

	void Awake()
	{
		xAxis = NGUI_Input.FindAxis(xAxisName);
		yAxis = NGUI_Input.FindAxis(yAxisName);

		Subscribe();
	}

	void OnDestroy()
	{
		Unsubscribe();
	}

	private void Subscribe()
	{
		if(joystick == null)
			return;

		joystick.event_ControlChanged.Subscribe(Delegate_JoystickChanged);
	}

	private void Unsubscribe()
	{
		if(joystick == null)
			return;
		
		joystick.event_ControlChanged.Unsubscribe(Delegate_JoystickChanged);
	}

	public void Delegate_JoystickChanged()
	{
		Vector2 vector = joystick.controlVector;

		xAxis.value = vector.x;
		yAxis.value = vector.y;

		// With isPan set, the joystick is reset after each read.
		if(isPan)
		{
			joystick.ResetControl();
		}
	}
}
