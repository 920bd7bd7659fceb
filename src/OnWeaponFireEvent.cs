/*
 * Relays an eFPS_Weapon's fired event to a PlayMaker event, using a child weapon when none is
 * assigned.
 */
using Lornedor.Playmaker;
using UnityEngine;

[AddComponentMenu ("D2/Playmaker/Events/On Weapon Fired")]
public class OnWeaponFireEvent : FSM_Event
{
    public eFPS_Weapon target;

    void Awake()
    {
        if (target == null) target = GetComponentInChildren<eFPS_Weapon>();
        if (target == null) return;

        target.event_Fired.Subscribe(Delegate_Fired);
    }
    void OnDestroy()
    {
        // Unsubscribing on destroy stops the weapon from calling into a destroyed component.
        if (target != null) target.event_Fired.Unsubscribe(Delegate_Fired);
    }
    public void Delegate_Fired() { Trigger(); }
}
