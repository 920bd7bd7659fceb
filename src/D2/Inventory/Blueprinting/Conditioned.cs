/*
 * Declares a read-only maxQuality value that implementing blueprint types must supply.
 */
using UnityEngine;

namespace D2.Inventory.Blueprinting { 
	public interface Conditioned {
		int maxQuality { get; }
	}
}
