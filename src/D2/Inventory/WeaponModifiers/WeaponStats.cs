/*
 * Applies a serialized Blueprinting.Weapon.Modifier to a weapon's properties; a null weapon is
 * ignored.
 */
using UnityEngine;
using D2.Inventory.Itemized;
using D2.Inventory.Blueprinting;

namespace D2.Inventory.WeaponModifiers
{
	[AddComponentMenu("D2/Inventory/Items/Modifiers/Weapon/Stats")]
	public class WeaponStats : WeaponModifier
	{
		public Blueprinting.Weapon.Modifier modifier = new Blueprinting.Weapon.Modifier();

		public override void Apply(Itemized.Weapon weapon)
        {
			if(weapon == null)				return;
            // The edit goes into the weapon's own properties, not into this modifier.
            modifier.Apply(weapon.properties);
        }
    }
}
