/*
 * On the first Update after enabling, moves the GibManager's gibs back to their saved places, then
 * disables itself.
 */
using UnityEngine;

namespace D2.Gibs
{
	[AddComponentMenu("D2/Gibs/Restorer")]
	public class GibsRestore : MonoBehaviour
	{
		public GibManager manager;
		
		void Awake()
		{
			if (manager == null)
				manager = GetComponentInChildren<GibManager>();
		}
		
		void Update()
		{
			manager.Restore();
			enabled = false;
		}
	}
}
