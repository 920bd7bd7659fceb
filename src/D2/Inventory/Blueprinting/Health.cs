/*
 * Blueprint for health items; CreateItem wraps it in an Itemized.Health, which stacks up to
 * stackMax.
 */
using D2.Inventory.Itemized;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Inventory/Items/Health")]
    public class Health : Blueprint
    {
        public override BlueprintType type
        {
            get { return BlueprintType.Health; }
        }

        public override Item CreateItem()
        {
            return new Itemized.Health(this);
        }
    }
}
