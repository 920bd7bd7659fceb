/*
 * Runtime item for a mod recipe blueprint; it adds no state.
 */
namespace D2.Inventory.Itemized
{
    public class ModRecipe : Recipe
    {
        public ModRecipe(Blueprinting.Blueprint blueprint)
            : base(blueprint)
        { }
    }
}
