/*
 * Toggle base that runs Refresh again each time its Subscription publishes; Awake registers it and
 * OnDestroy removes it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_ToggleMonitor")]
public abstract class NGUI_ToggleMonitor : NGUI_Toggle
{
	protected Subscription subscription;

	void Awake()
	{
		NGUI_ToggleMonitor_Awake();
	}
	
	void OnDestroy()
	{
		NGUI_ToggleMonitor_OnDestroy();
	}
	
	/// <summary>
	/// A subclass must assign subscription before this helper runs, because a null subscription
	/// leaves Refresh unregistered.
	/// </summary>
	protected void NGUI_ToggleMonitor_Awake()
	{
		Subscribe();
	}
	
	protected void NGUI_ToggleMonitor_OnDestroy()
	{
		Unsubscribe();
	}
	
	protected void Subscribe()
	{
		if (subscription != null) subscription.Subscribe(Refresh);
	}
	
	protected void Unsubscribe()
	{
		if (subscription != null) subscription.Unsubscribe(Refresh);
	}
}
