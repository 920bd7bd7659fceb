/*
 * Minimap piece whose Show and Hide enable or disable the renderers of its object.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Dungeons.Random;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/Mini Map Room")]
	public class MiniMapRoom :eMonobehaviour {
		public void Show (Transform transform) {
			renderers.enabled = true;
		}
		
		public void Hide (Transform transform) {
			renderers.enabled = false;
		}
	}
}
