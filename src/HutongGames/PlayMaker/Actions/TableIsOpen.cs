/*
 * PlayMaker action that sends its event when any table is selected, then always finishes.
 */
using D2.Inventory.UI;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2"), Tooltip("Sends event if table type is currently open")]
    public class TableIsOpen : FsmStateAction
    {
        [Tooltip("Event to send if chest is open")]
        public FsmEvent tableOpenEvent;

        public override void OnEnter()
        {
            // Checks only Table.Selected, not which kind of table it is.
            if (Table.Selected != null)
                Fsm.Event(tableOpenEvent);
            
            Finish();
        }
    }
}
