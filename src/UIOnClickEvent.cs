/*
 * Turns NGUI's OnClick message on this object into a call to the inherited Trigger.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Playmaker/Events/On Click")]
public class UIOnClickEvent : Lornedor.Playmaker.FSM_Event
{
    void OnClick () { Trigger(); }
}
