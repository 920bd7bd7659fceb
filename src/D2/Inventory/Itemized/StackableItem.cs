using D2.Inventory.Blueprinting;

namespace D2.Inventory.Itemized
{
    /// <summary>
    /// An item with a count, limited by its blueprint's stackMax.
    /// </summary>
    public abstract class StackableItem : Item
    {
        public int amount = 1;
        
        public int amountMax { get { return blueprint.stackMax; } }

        public StackableItem(Blueprint blueprint)
            : base(blueprint)
        { }
        
        /// <summary>
        /// Returns false when the stack has no room for them all, so the caller can place the item
        /// somewhere else.
        /// </summary>
        public bool AddToStack(int count)
        {
            if (amount + count > amountMax) return false;
            
            amount += count;
            return true;
        }
    }
}
