/*
 * Declares a readable and writable integer upgrade value for implementing items.
 */
using UnityEngine;

namespace D2.Inventory.Itemized {
	public interface UpgradableItem {
		int upgrade { get; set; }
	}
}
