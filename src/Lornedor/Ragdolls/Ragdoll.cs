/*
 * Shared abstract base that ragdoll actions look up and toggle by type.
 */
using UnityEngine;

namespace Lornedor.Ragdolls {
	
	[AddComponentMenu("Lornedor/Ragdoll/Ragdoll")]
	public abstract class Ragdoll : eMonobehaviour {
	}
}
