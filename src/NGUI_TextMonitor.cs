/*
 * Label base that keeps its text in step with a Subscription: Awake registers Refresh and may
 * refresh once, each later publish copies subscriptionText into the label, and OnDestroy removes
 * the registration.
 */
using UnityEngine;

public abstract class NGUI_TextMonitor : NGUI_Text
{
	protected abstract string subscriptionText { get; }
	
	protected Subscription subscription;
		
	public bool refreshOnAwake = true;

	void Awake()
	{
		NGUI_TextMonitor_Awake();
	}
	
	void OnDestroy()
	{
		NGUI_TextMonitor_OnDestroy();
	}

	protected void Subscribe()
	{
		if (subscription != null) subscription.Subscribe(Refresh);
	}
	
	protected void Unsubscribe()
	{
		if (subscription != null) subscription.Unsubscribe(Refresh);
	}

	public void Refresh()
	{
		textValue = subscriptionText;
	}

	/// <summary>
	/// Subclasses that define their own Awake hide this class's Awake, so they must set
	/// subscription and then call this helper; if subscription is still null, nothing is
	/// registered.
	/// </summary>
	protected void NGUI_TextMonitor_Awake()
	{
		Subscribe();
		// With refreshOnAwake set, the label shows the current value before any publish arrives.
		if (refreshOnAwake) Refresh();
	}

	protected void NGUI_TextMonitor_OnDestroy()
	{
		Unsubscribe();
	}
}
