/*
 * Runtime crafting ingredient that stacks through StackableItem.
 */
using D2.Inventory.Blueprinting;

namespace D2.Inventory.Itemized
{
    public class RecipeComponent : StackableItem
    {
        public RecipeComponent(Blueprint blueprint)
            : base(blueprint)
        { }
    }
}
