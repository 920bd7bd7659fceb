using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Lornedor.Caches
{
	/// <summary>
	/// this component stores cache objects
	/// </summary>
	[AddComponentMenu("Lornedor/Asset Cache/Cache")]
	public class AssetCache : eMonobehaviour
	{
		/// <summary>
		/// Lazy singleton: it uses an existing AssetCache in the scene, or else creates one on a
		/// new GameObject.
		/// </summary>
		private static AssetCache _Instance = null;
		private static AssetCache Instance
		{
			get
			{
				if (_Instance != null) return _Instance;
				
				_Instance = FindObjectOfType(typeof(AssetCache)) as AssetCache;
				
				if (_Instance == null) _Instance = new GameObject("Asset Cache").AddComponent<AssetCache>();
				
				return _Instance;
			}
		}
		
		/// <summary>
		/// Keyed by the prefab reference, so each prefab gets one pool.
		/// </summary>
		public Dictionary<CachedAsset, Cache> cacheTable = new Dictionary<CachedAsset, Cache>();
		
		private void Awake () 
		{
			eAssetCache_Awake ();
		}
		
		protected void eAssetCache_Awake () 
		{
			eMonobehaviour_Awake ();
			
			// Moves the cache root far above the scene, which places pooled objects away from the
			// play area.
			Transform.position = Vector3.up * 1000;
		}
		
		/// <summary>
		/// precaches an asset
		/// </summary>
		public static void Precache (CachedAsset prefab)
		{
			Instance._Find(prefab);
		}
		
		/// <summary>
		/// caches an instance of an asset
		/// </summary>
		public static void CacheInstanced (CachedAsset prefab)
		{
			Cache cache = Instance._Find(prefab);
			
			prefab.SetCache(cache);
			prefab.Return();
		}
			
		/// <summary>
		/// finds a cache for a given asset
		/// </summary>
		private Cache _Find (CachedAsset prefab)
		{
			Cache cache = null;
			// Creates a pool on first request, which also pre-instantiates cachedCount copies.
			cacheTable.TryGetValue(prefab, out cache);
			
			if (cache == null) 
			{
				cache = new Cache(prefab, Transform);
				cacheTable.Add(prefab, cache);
			}
			
			return cache;
		}
		
		/// <summary>
		/// retrieves a given object
		/// </summary>
		public static CachedAsset Retrieve (CachedAsset prefab)
		{
			return Instance._Retrieve(prefab);
		}
		
		/// <summary>
		/// retrieves an asset from the cache
		/// </summary>
		private CachedAsset _Retrieve (CachedAsset prefab)
		{
			Cache cache = _Find(prefab);
			return cache.Retrieve();
		}
		
		/// <summary>
		/// this subclass provides an object pool
		/// </summary>
		public class Cache
		{
			/// <summary>
			/// a reference to the asset
			/// </summary>
			private CachedAsset prefab;
			
			/// <summary>
			/// the holders that keep the asset in check
			/// </summary>
			private Holders holders;
			
			/// <summary>
			/// fetches the prefab or object being pooled, and instantiates it
			/// </summary>
			private CachedAsset instantiatedPrefab
			{
				// A scene object may be inactive, so it is switched on for the copy and switched
				// off again so that only the copies live.
				get
				{
					CachedAsset obj = null;
					
					if (prefab.scneObject)
					{
						prefab.gameObject.SetActive(true);
					}
					
					obj = Object.Instantiate(prefab) as CachedAsset;
					
					if (prefab.scneObject)
					{
						prefab.gameObject.SetActive(false);
					}
					
					// Names copies with a padded index, e.g. "Bullet 001", "Bullet 002".
					obj.name = prefab.name + " " + (copyIndex++).ToString().PadLeft(3, '0');
					// Marking the copy as cached also stops it from acting as a prefab reference.
					obj.SetCache(this);
	
					obj.Transform.parent = holders.active;
					
					return obj;
				}
			}
			
			/// <summary>
			/// returns an asset back to cache
			/// </summary>
			public void Return (CachedAsset thisAsset)
			{
				// Parks the asset under the inactive holder at the local origin, keeping its
				// scale, and then raises event_OnCache.
				thisAsset.Transform.parent = holders.inactive;
				thisAsset.Transform.ResetLocalSpatial();
				queue.Enqueue(thisAsset);
				thisAsset.event_OnCache.Trigger();
			}
			
			/// <summary>
			/// queued items that can be pulled from cache
			/// </summary>
			private Queue<CachedAsset> queue = new Queue<CachedAsset>();
			
			/// <summary>
			/// this index marker is used to name new instantiation on the fly
			/// </summary>
			private int copyIndex = 1;
			
			
			/// <summary>
			/// initializes a cache pool for a given object
			/// create holders for the desired object to manage the structure
			/// </summary>
			public Cache (CachedAsset prefab, Transform parent) 
			{
				this.prefab = prefab;
				// Stops later Awake calls on the copies from precaching them again.
				this.prefab.autoCache = false;
								
				holders = new Holders(parent, prefab.name);
				
				// Each warm-up copy goes straight through Return, so it starts in the queue.
				for (int i = 0; i < prefab.cachedCount; i++)
				{
					Return(instantiatedPrefab);
				}
			}
			
			/// <summary>
			/// attempts to retrieve a cached object, and instantiates a new object if one isn't
			/// cached
			/// </summary>
			public CachedAsset Retrieve ()
			{
				CachedAsset obj = null;
				
				if (queue.Count > 0) 
				{
					obj = queue.Dequeue();
				}
				
				// An empty queue means the pool grows by one new instance rather than failing. It
				// goes through Return first, so it comes out disabled as a pooled one does.
				if (obj == null)
				{
					Return(instantiatedPrefab);
					obj = queue.Dequeue();
				}
				
				if (obj != null)
				{
					obj.Transform.parent = holders.active;
				}
				
				return obj;
			}
		}
		
		/// <summary>
		/// Creates a named group under the cache root, with "Active" and "Inactive" children that
		/// separate objects in use from pooled ones.
		/// </summary>
		public class Holders
		{
			private Transform transform;
			public Transform active;
			public Transform inactive;
			
			public Holders (Transform parent, string name)
			{
				transform = parent.CreateChild(name);
				active = transform.CreateChild("Active");
				inactive = transform.CreateChild("Inactive");
			}
		}
	}
}
