/*
 * Sends a configurable event to the assigned PlayMaker FSM whenever any collider enters this
 * object's trigger.
 */
using UnityEngine;

[AddComponentMenu("FSM/Event/Zone")]
public class FSM_Event_Zone : MonoBehaviour {
	
	public PlayMakerFSM fsmLogic;
	public string fsmEnterEvent = "TriggerEnter";

	void OnTriggerEnter(Collider other)
	{
		fsmLogic.SendEvent(fsmEnterEvent);
	}
}
