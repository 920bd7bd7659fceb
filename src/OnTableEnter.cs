/*
 * Polls Table.Selected each frame and fires its event on change: ZoneEnter when a table becomes
 * selected, ZoneExit when none is.
 */
using D2.Inventory.UI;
using Lornedor.Playmaker;
using UnityEngine;

[AddComponentMenu ("D2/Playmaker/Events/On Craft Fired")]
public class OnTableEnter : FSM_Event
{
    public enum Type { ZoneEnter, ZoneExit }
    
    public Type type;
    
    void Update()
    {
        table = Table.Selected;
    }
    
    private Table _table;
    private Table table
    {
        set
        {
            // An unchanged value triggers nothing; moving directly from one table to another fires
            // only ZoneEnter.
            if (_table == value) return;
            _table = value;
            
            if (_table == null && type == Type.ZoneExit) 
                Trigger();
            
            if (_table != null && type == Type.ZoneEnter) 
                Trigger();
        }
    }
}
