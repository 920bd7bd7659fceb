using UnityEngine;

namespace Lornedor.Navigation {
	/// <summary>
	/// A room's navigation map: its child transforms are the waypoints agents may path through.
	/// The room that becomes current makes its map Current.
	/// </summary>
	[AddComponentMenu("Lornedor/Navigation/Map")]
	public class Map : MonoBehaviour {
		public static Map Current = null;
		
		void OnDestroy() {
			if (Current == this) Current = null;
		}
	}
}
