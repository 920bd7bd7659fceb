/*
 * Keyboard and mouse source that, while KeyboardMouse is the current medium, writes WASD movement,
 * mouse look, R for reload, left-click fire and Q/E weapon switching into the shared controls each
 * frame.
 */
using UnityEngine;

[AddComponentMenu("Input/Virtual/FPS/Keyboard")]
public class Virtual_FPS_Keyboard : Virtual_FPS_Input
{
	protected override VirtualInput.Medium medium { get { return VirtualInput.Medium.KeyboardMouse; } }
	
	void Awake()
	{
		Subscribe();
	}
	
	void Start()
	{
		MediumCheck();
	}
	
	void Update()
	{
		// The axis is reset to zero first so that releasing both keys stops movement; if A and D
		// are both held, the later D check wins with 1.
		MoveAxisX.value = 0;
		if (Input.GetKey(KeyCode.A)) MoveAxisX.value = -1;
		if (Input.GetKey(KeyCode.D)) MoveAxisX.value = 1;
		
		MoveAxisY.value = 0;
		if (Input.GetKey(KeyCode.S)) MoveAxisY.value = -1;
		if (Input.GetKey(KeyCode.W)) MoveAxisY.value = 1;
		
		LookAxisX.value = Input.GetAxis("Mouse Axis X");
		LookAxisY.value = Input.GetAxis("Mouse Axis Y");
		
		ReloadButton.value = Input.GetKey(KeyCode.R);
		FireButton.value = Input.GetMouseButton(0);
		
		WeaponPrev.value = Input.GetKeyDown(KeyCode.Q);
		WeaponNext.value = Input.GetKeyDown(KeyCode.E);
	}
}
