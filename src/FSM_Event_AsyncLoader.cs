/*
 * Forwards one of AsyncLoader's static events to a PlayMaker FSM as a named event. Awake picks the
 * subscription from type and subscribes, OnDestroy unsubscribes, and each call of Delegate_Changed
 * sends fsmName to fsm.
 */
using UnityEngine;

[AddComponentMenu("Scripts/FSM_Event_AsyncLoader")]
public class FSM_Event_AsyncLoader : MonoBehaviour
{
	public enum Type
	{
		OnBegin,
		OnEnd,
		OnChanged,
	}
	
	public Type type;
	
	public string fsmName = string.Empty;
	public PlayMakerFSM fsm;
	
	private Subscription subscription;
	
	void Awake()
	{
		// type is read only here, so changing it after Awake does not switch events.
		subscription = FindSubscription();
		
		Subscribe();
	}
	
	void OnDestroy()
	{
		Unsubscribe();
	}
	
	private Subscription FindSubscription()
	{
		switch(type)
		{
		case Type.OnBegin:
			return AsyncLoader.Event_LoaderBegan;
		case Type.OnEnd:
			return AsyncLoader.Event_LoaderEnded;
		case Type.OnChanged:
			return AsyncLoader.Event_LoaderProgress;
		}
		
		// The fallback is an instance nothing else holds, so no other code publishes to it.
		return new Subscription();
	}
	
	private void Subscribe()
	{
		if(subscription == null)
			return;
		
		subscription.Subscribe(Delegate_Changed);
	}
	
	private void Unsubscribe()
	{
		if(subscription == null)
			return;
		
		subscription.Unsubscribe(Delegate_Changed);
	}
	
	public void Delegate_Changed()
	{
		if(fsm == null)
			return;
		
		if(fsmName.Length <= 0)
			return;
		
		fsm.SendEvent(fsmName);
	}
}
