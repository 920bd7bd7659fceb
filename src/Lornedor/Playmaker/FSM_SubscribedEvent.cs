/*
 * While the component is enabled, Trigger is hooked onto an event supplied by a subclass, so each
 * firing forwards the named event to PlayMaker. Disabling or destroying the component
 * unsubscribes.
 */
using System;

namespace Lornedor.Playmaker
{
	public abstract class FSM_SubscribedEvent : FSM_Event {
		
		public abstract Event subscribedEvent {
			get;
		}
		
		#region Startup / Shutdown
		
		void OnEnable () {
			Subscribe();
		}
		void OnDisable () {
			Unsubscribe();
		}
		void OnDestroy () {
			Unsubscribe();
		}
		
		#endregion
		
		void Subscribe() {
			if (subscribedEvent  == null) return;
			subscribedEvent.Subscribe(new Event.Delegate(this.Trigger));
		}
		void Unsubscribe() {
			if (subscribedEvent  == null) return;
			subscribedEvent.Unsubscribe(new Event.Delegate(this.Trigger));
		}
	}
}
