/*
 * Abstract base for recipe items, checked by the ItemType.Recipe test.
 */
using D2.Inventory.Blueprinting;

namespace D2.Inventory.Itemized
{
    public abstract class Recipe : Item
    {
        public Recipe(Blueprint blueprint)
            : base(blueprint)
        { }
    }
}
