/*
 * Broadcasts the named event to PlayMaker FSMs when NGUI reports a click on this object; an empty
 * name does nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/FSM/Event/Button")]
public class NGUI_FSM_Button : MonoBehaviour
{
	public string eventName = System.String.Empty;
	
	void OnClick()
	{
		if (eventName.Length <= 0) return;
		PlayMakerFSM.BroadcastEvent(eventName);															
	}
}
