/*
 * Runtime health item; all of its behaviour comes from StackableItem.
 */
using D2.Inventory.Blueprinting;

namespace D2.Inventory.Itemized
{
    public class Health : StackableItem
    {
        public Health(Blueprint blueprint)
            : base(blueprint)
        { }
    }
}
