/*
 * Tracks which active zones contain this object and counts as active while at least one does,
 * calling OnEnter and OnExit only on the transitions. With overlapping zones A and B, activating A
 * calls OnEnter, activating B does nothing, deactivating A does nothing, and deactivating B calls
 * OnExit. Gizmos draw a radius-1 wire sphere, green while the component is enabled.
 */
using System.Collections.Generic;

using UnityEngine;

using Lornedor;

namespace D2.Zones
{
	[AddComponentMenu("D2/Zones/Object")]
	public class ZoneObject : eMonobehaviour
	{
		private List<Zone> zones = new List<Zone>();
		
		void OnDrawGizmos()
		{
			if(!Application.isPlaying) return;
			
			Draw(enabled ? Color.green : Color.red);
		}
		
		void OnDrawGizmosSelected()
		{
			Draw(enabled ? Color.green : Color.red);
		}


		public void ZoneEvent(Zone zone, bool activate)
		{
			if(activate)
				ZoneAdd(zone);
			else
				ZoneRemove(zone);
		}
		
		public void ZoneAdd(Zone zone)
		{
			// Duplicate adds are ignored, so a zone that lists this object twice still counts
			// once.
			if(zones.Contains(zone)) return;
			
			zones.Add(zone);
			
			isActive = (zones.Count > 0);
		}
		
		public void ZoneRemove(Zone zone)
		{
			if(!zones.Contains(zone)) return;
			
			zones.Remove(zone);
			
			isActive = (zones.Count > 0);
		}



		#region exposables


		private bool _isActive;
		
		public bool isActive {
			get { return _isActive; }
			set 
			{
				if(_isActive == value) return;
				
				_isActive = value;
				
				if(_isActive)
					OnEnter();
				else
					OnExit();
			}
		}
		
		public virtual void Draw(Color color)
		{
			Gizmos.color = color;
			Gizmos.DrawWireSphere(transform.position, 1);
		}

		#endregion

		protected virtual void OnEnter()
		{
			Debug.Log("OnEnter", this);
		}

		protected virtual void OnExit()
		{
			Debug.Log("OnExit", this);
		}
		
	}
}
