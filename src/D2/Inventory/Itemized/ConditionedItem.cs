/*
 * Declares a readable and writable integer quality for implementing items.
 */
using UnityEngine;

namespace D2.Inventory.Itemized {
	public interface ConditionedItem {
		int quality { get; set; }
	}
}
