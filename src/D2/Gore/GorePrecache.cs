/*
 * Touching CachedGore at Start forces its one-time asset load and precache then.
 */
using UnityEngine;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Precache")]
	public class GorePrecache : MonoBehaviour
	{
		void Start()
		{
			CachedGore.Precache();
		}
	}
}
