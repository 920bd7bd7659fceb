/*
 * PlayMaker action that sends an event when the last selected item, Item.Details, matches the
 * chosen ItemType, then finishes.
 */
using D2.Inventory.Itemized;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2"), Tooltip("Sends event if item selected is of a certain type")]
    public class ItemIsOfType : FsmStateAction
    {
        public ItemType type;
        [Tooltip("Event to send if item type matches")]
        public FsmEvent itemTypeEvent;

        public override void OnEnter()
        {
            // Details outlives deselection, so a cleared selection can still match.
            if (Item.Details != null)
                if (Item.Details.IsType(type))
                    Fsm.Event(itemTypeEvent);
            Finish();
        }
    }
}
