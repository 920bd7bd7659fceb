/*
 * Turns a joystick double-tap event into a one-frame press of a named NGUI_Input button. The event
 * only sets a flag; Update raises the button on the next frame and lowers it on the frame after.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_Joystick_Control_DoubleTap")]
public class NGUI_Joystick_Control_DoubleTap : MonoBehaviour
{
	public string buttonName = "Reload";

	public EBJoystick joystick;

	private NGUI_Input.Button button;

	private bool downFrame;
	private bool secondFrame;

	void Awake()
	{
		button = NGUI_Input.FindButton(buttonName);

		Subscribe();
	}

	void Update()
	{
		// Checked before downFrame, so a press raised in this Update survives until the next
		// Update.
		if(secondFrame)
		{
			secondFrame = false;

			button.value = false;
		}

		if(downFrame)
		{
			secondFrame = true;

			button.value = true;

			downFrame = false;
		}
	}

	void OnDestroy()
	{
		Unsubscribe();
	}

	private void Subscribe()
	{
		if(joystick == null)
			return;
		
		joystick.event_DoubleTap.Subscribe(Delegate_DoubleTap);
	}
	
	private void Unsubscribe()
	{
		if(joystick == null)
			return;
		
		joystick.event_DoubleTap.Unsubscribe(Delegate_DoubleTap);
	}

	public void Delegate_DoubleTap()
	{
		downFrame = true;
	}
}
