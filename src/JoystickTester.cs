/*
 * Debug overlay listing joystick axes 1 to 10 and KeyCode values 330 to 349 with their current
 * state, one 20-pixel row each.
 */
using UnityEngine;

[AddComponentMenu("Scripts/JoystickTester")]
public class JoystickTester : MonoBehaviour
{
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnGUI()
	{
		int y = 0;
		
		for (int i = 1; i < 11; i++)
		{
			GUI.Label(new Rect(0, y, 400, 20), "Axis " + i + ":" + Input.GetAxis("Joystick Axis " + i));
			
			y += 20;
		}
		
		// Ten axis rows end at y = 200, so the button rows run from 200 to 580.
		for (int i = 330; i <= 349; i++)
		{
			GUI.Label(new Rect(0, y, 400, 20), "Button " + (KeyCode)i + ":" + Input.GetKey((KeyCode)i));
			
			y += 20;
		}
	}
}
