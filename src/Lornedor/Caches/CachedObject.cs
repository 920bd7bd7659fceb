/*
 * A pooled asset that records the state of its colliders, renderers, particles, rigidbodies and
 * behaviours in a map at Awake, before the base Awake runs. When the cache raises event_OnCache it
 * calls OnCached and then disables the mapped state. Restore reapplies the saved state and raises
 * event_OnRestore. Disable switches off only the map's minimal set.
 */
using UnityEngine;
using Lornedor.StateMaps;

namespace Lornedor.Caches
{
	/// <summary>
	/// provides a cachable object
	/// </summary>
	[AddComponentMenu("Lornedor/Asset Cache/Object")]
	public class CachedObject : CachedAsset
	{
		public Event event_OnRestore = new Event();
		
		private Map stateMap = new Map();
		
		private void Awake () 
		{
			eCachedBehaviour_Awake ();
		}
		
		protected void eCachedBehaviour_Awake () 
		{
			// setup state map
			stateMap.Add(new CollidersMap(this));
			stateMap.Add(new RenderersMap(this));
			stateMap.Add(new ParticlesMap(this));
			stateMap.Add(new RigidbodiesMap(this));
			stateMap.Add(new BehavioursMap(this));
			
			stateMap.Save();
			
			// event delegate assignments
			eCachedAsset_Awake ();
			// The subscription comes after the base Awake, so a cache event raised during that
			// call does not reach Delegate_OnCache.
			event_OnCache.Subscribe(Delegate_OnCache);
		}
		
		protected virtual void OnCached ()
		{
			
		}
		
		private void Delegate_OnCache ()
		{
			OnCached();
			stateMap.Disable();
		}
		
		public void Restore () 
		{
			stateMap.Restore();
			event_OnRestore.Trigger();
		}
		
		public void Disable ()
		{
			stateMap.DisableMinimum();
		}
	}
}
