/*
 * Base that shows one of two NGUI sprites depending on a bool the subclass supplies: spriteOn is
 * active when the bool is true and spriteOff when it is false.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_Toggle")]
public abstract class NGUI_Toggle : EnhancedMonobehaviour
{
	public UISprite spriteOn;
	public UISprite spriteOff;
	
	public bool refreshOnStart = true;
	
	protected abstract bool boolValue { get; }
	
	void Awake()
	{
	}

	void Start()
	{
		// Refresh runs once here; after that it runs only when called again, for example on each
		// publish in NGUI_ToggleMonitor.
		if (refreshOnStart) Refresh();
	}
	
	protected virtual void Refresh()
	{
		bool state = boolValue;

		if (spriteOn != null) NGUITools.SetActive(spriteOn.gameObject, state);
		if (spriteOff != null) NGUITools.SetActive(spriteOff.gameObject, !state);
	}
}
