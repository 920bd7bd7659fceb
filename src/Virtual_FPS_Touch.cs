/*
 * Touch source that looks up on-screen NGUI_Input controls by name in Awake and, while Touch is
 * the current medium, copies them into the shared FPS controls each frame.
 */
using UnityEngine;

[AddComponentMenu("Input/Virtual/FPS/Touch")]
public class Virtual_FPS_Touch : Virtual_FPS_Input
{
	NGUI_Input.Axis moveAxisX;
	NGUI_Input.Axis moveAxisY;
	NGUI_Input.Axis lookAxisX;
	NGUI_Input.Axis lookAxisY;
	NGUI_Input.Button reloadButton;
	NGUI_Input.Button fireButton;
	
	protected override VirtualInput.Medium medium { get { return VirtualInput.Medium.Touch; } }
	
	void Awake()
	{
		moveAxisX = NGUI_Input.FindAxis("NGUI Axis 1");
		moveAxisY = NGUI_Input.FindAxis("NGUI Axis 2");
		lookAxisX = NGUI_Input.FindAxis("NGUI Axis 3");
		lookAxisY = NGUI_Input.FindAxis("NGUI Axis 4");
		reloadButton = NGUI_Input.FindButton("Reload");
		fireButton = NGUI_Input.FindButton("Fire");
		Subscribe();
	}
	
	void Start()
	{
		MediumCheck();
	}
	
	void Update()
	{
		MoveAxisX.value = moveAxisX.value;
		MoveAxisY.value = moveAxisY.value;
		// Look values are multiplied by 4 and the NGUI look axes are then zeroed, so each frame
		// passes on only what built up since the last frame; for example, 0.1 becomes 0.4 once and
		// then 0.
		LookAxisX.value = lookAxisX.value * 4f;
		LookAxisY.value = lookAxisY.value * 4f;
		lookAxisX.value = 0;
		lookAxisY.value = 0;
		// Reload follows the NGUI button's valueDown, unlike fire, which follows the held value.
		ReloadButton.value = reloadButton.valueDown;
		FireButton.value = fireButton.value;
	}
}
