/*
 * Runtime item built from a blueprint, with a type test used by PlayMaker actions and static
 * selection state shared across the inventory UI.
 */
using D2.Inventory.Blueprinting;
using D2.Inventory.UI;

namespace D2.Inventory.Itemized
{
    public class Item
    {
        public Blueprint blueprint;
        
        public Item(Blueprint blueprint)
        {
            this.blueprint = blueprint;
        }
        
        /// <summary>
        /// ItemType.Item matches any instance, the other values test the runtime subclass, and
        /// unknown values return false.
        /// </summary>
        public bool IsType(ItemType type)
        {
            switch (type)
            {
                case ItemType.Item: return this is Item;
                case ItemType.Recipe: return this is Recipe;
                case ItemType.ModRecipe: return this is ModRecipe;
                case ItemType.CraftRecipe: return this is CraftRecipe;
                case ItemType.RecipeComponent: return this is RecipeComponent;
                case ItemType.Stackable: return this is StackableItem;
                case ItemType.Upgradable: return this is UpgradableItem;
                case ItemType.Weapon: return this is Weapon;
            }
            return false;
        }

        // Static
        public static Item Details; // latest selected item
        private static Item _Selected;
        /// <summary>
        /// Details changes only when the new selection is non-null, so clearing Selected leaves
        /// Details on the last chosen item.
        /// </summary>
        public static Item Selected { get { return _Selected; } set { _Selected = value; Details = _Selected != null ? _Selected : Details; } } 
        
        /// <summary>
        /// Does nothing unless both an item and a container are selected.
        /// </summary>
        public static void ReturnSelected()
        {
            if (Selected == null) return;
            if (Container.Selected == null) return;
            
            Container.Selected.ItemReturn();
        }
    }
}
