using UnityEngine;

namespace Lornedor.Caches
{
	/// <summary>
	/// provides an eaisly precashable asse type
	/// </summary>
	[AddComponentMenu("Lornedor/Asset Cache/Asset")]
	public class CachedAsset : eMonobehaviour
	{
		private AssetCache.Cache cache;
		
		/// <summary>
		/// Gets a value indicating whether this instance is a prefab reference.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is prefab reference; otherwise, <c>false</c>.
		/// </value>
		public bool isPrefabReference
		{
			get
			{
				return _isPrefabReference;
			}
		}
		/// <summary>
		/// True until SetCache is called; only prefab references may precache or retrieve.
		/// </summary>
		private bool _isPrefabReference = true;
		
		private bool _sceneObject = false;
		public bool scneObject
		{
			get
			{
				return _sceneObject;
			}
		}
		
		public bool autoCache;
		
		[System.NonSerialized]
		public bool autoCached = false;
		
		public Event event_OnCache = new Event();
		public int cachedCount = 1;
			
		private void Awake () 
		{
			eCachedAsset_Awake ();
		}
		
		/// <summary>
		/// Every Awake run marks this object as a scene object, so the cache activates it around
		/// Instantiate.
		/// </summary>
		protected void eCachedAsset_Awake () 
		{
			_sceneObject = true;
			eMonobehaviour_Awake ();
	
			if(autoCache)
			{
				autoCached = true;
				Precache ();
			}	
		}
		
		public void Precache ()
		{
			// Copies that belong to a pool never start a pool of their own.
			if (!_isPrefabReference) return;
			AssetCache.Precache(this);
		}
		
		public void Return ()
		{
			if (cache == null) return;
			cache.Return(this);
		}
		
		public void SetCache (AssetCache.Cache cache)
		{
			this.cache = cache;
			_isPrefabReference = false;
		}
		
		public CachedAsset Retrieve ()
		{
			// Returns null when called on a pooled copy rather than on the prefab reference.
			if (!_isPrefabReference) return null;
			return AssetCache.Retrieve(this);
		}
	}
}
