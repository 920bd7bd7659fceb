/*
 * Fires its PlayMaker event when the selected chest changes: on becoming set for ZoneEnter, on
 * becoming null for ZoneExit.
 */
using D2.Inventory.UI;
using Lornedor.Playmaker;
using UnityEngine;

[AddComponentMenu ("D2/Playmaker/Events/On Chest Fired")]
public class OnChestEvent : FSM_Event
{
    public enum Type { ZoneEnter, ZoneExit }

    public Type type;

    void Update()
    {
        chest = Chest.Selected;
    }

    private Chest _chest;
    private Chest chest
    {
        set
        {
            // Switching straight from one chest to another fires ZoneEnter again but no ZoneExit.
            if (_chest == value) return;
            _chest = value;

            if (_chest == null && type == Type.ZoneExit) 
                Trigger();

            if (_chest != null && type == Type.ZoneEnter) 
                Trigger();
        }
    }
}
