/*
 * On its first Update, restores every joint of the ragdoll to its saved pose, then disables itself
 * so this runs only once.
 */
using UnityEngine;

namespace Lornedor.Ragdolls {
	
	[AddComponentMenu("Lornedor/Ragdoll/Managed Ragdoll Restorer")]
	public class ManagedRagdollRestore : MonoBehaviour {
		public ManagedRagdoll manager;
		
		void Awake () {
			if (manager == null) manager = GetComponentInChildren<ManagedRagdoll>();
		}
		
		void Update () {
			manager.Restore();
			enabled = false;
		}
	}
}
