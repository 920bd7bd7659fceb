/*
 * Holds at most one Fountain instance while enabled, taken from its prefabs or from the shared
 * cache, and hands it back with Return when disabled. The instance is not parented; LateUpdate
 * copies this transform's position and rotation onto it each frame, after every Update has moved
 * this object.
 */
using UnityEngine;
using Lornedor;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Fountain Deployment")]
	public class FountainDeployment : eMonobehaviour
	{
		Fountain fountain;
		
		public Fountain[] prefabs = new Fountain[0];
		
		void OnEnable()
		{
			Spawn();
		}
		
		void OnDisable()
		{
			if (fountain == null)
				return;
			
			fountain.Return();
			fountain = null;
		}
		
		void LateUpdate()
		{
			if (fountain == null)
				return;
			
			fountain.Transform.position = Transform.position;
			fountain.Transform.rotation = Transform.rotation;
		}
		
		void Spawn()
		{
			// A held fountain is never replaced by a second one.
			if (fountain != null)
				return;
			
			if (prefabs.Length == 0)
				SpawnFromGlobal();
			else
				SpawnFromPrefabs();
		}
		
		void SpawnFromPrefabs()
		{
			if (prefabs.Length == 0)
				return;
			
			var prefab = prefabs[Randomize.Integer(prefabs.Length)];
			
			Spawn(prefab);
		}
		
		void SpawnFromGlobal()
		{
			Spawn((Fountain)CachedGore.Random(GoreType.Fountain));
		}
		
		void Spawn(Fountain prefab)
		{
			if (prefab == null)
				return;
			
			var instance = (Fountain)prefab.Retrieve();
			if (instance == null)
				return;
			
			fountain = instance;
			
			fountain.enabled = true;
		}
	}
}
