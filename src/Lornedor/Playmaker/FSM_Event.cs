/*
 * Sends the named event to the assigned FSM or, if none is set, broadcasts it; an empty name sends
 * nothing.
 */
using UnityEngine;

namespace Lornedor.Playmaker
{
	public abstract class FSM_Event : MonoBehaviour {
		
		public PlayMakerFSM fsm;
		public string eventName = "OnEvent";
		
		public void Trigger () {
			if (eventName.Length == 0) return;
			
			if (fsm != null)
				fsm.SendEvent (eventName);
			else PlayMakerFSM.BroadcastEvent(eventName);
		}
	}
}
