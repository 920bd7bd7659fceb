/*
 * Base component whose subclasses change a given weapon in Apply.
 */
using UnityEngine;
using D2.Inventory.Itemized;

namespace D2.Inventory.WeaponModifiers
{
	[AddComponentMenu("D2/Inventory/Items/Weapon Modifiers/Modifier")]
	public abstract class WeaponModifier : MonoBehaviour
	{
		public abstract void Apply(Weapon weapon);

    }
}
