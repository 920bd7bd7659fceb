/*
 * Trigger volume that plays its tween's "Open" when any collider enters and "Close" when one
 * leaves, and records itself as the static Selected table in between.
 */
using UnityEngine;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Items/Table")]
	public class Table : MonoBehaviour
	{
		public static Table Selected = null;
		public Lornedor.SimpleTween showTween = null;

		void Awake()
		{
			if(showTween == null)	showTween = GetComponentInChildren<Lornedor.SimpleTween>();
		}

		void OnTriggerEnter(Collider other)
		{
			Selected = this;
			if(showTween != null)	showTween.Execute("Open");	
		}

		void OnTriggerExit(Collider other)
		{
			if(showTween != null)	showTween.Execute("Close");	
			// Close always plays, but Selected is cleared only if it still points to this table
			// and not to one entered since.
			if(Selected != this)	return;
			Selected = null;
		}
	}
}
