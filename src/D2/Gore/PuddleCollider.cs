/*
 * Spawns puddles at this object's position when it starts a collision, up to max per enable;
 * disabling resets count so the limit starts over.
 */
using UnityEngine;
using Lornedor;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Puddle Collider")]
	public class PuddleCollider : eMonobehaviour
	{
		public int count = 0;
		
		public Puddle[] prefabs = new Puddle[0];
		
		public int max = 3;
		
		void OnDisable()
		{
			count = 0;
		}
		
		void OnCollisionEnter()
		{
			// The check runs before incrementing, so up to max puddles spawn: with max 3, three.
			if (count >= max)
				return;
			
			count ++;
			Spawn();
		}
		
		void Spawn()
		{
			// With no local prefabs, puddles come from the shared cache.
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
			Spawn((Puddle)CachedGore.Random(GoreType.Puddle));
		}
		
		void Spawn(Puddle prefab)
		{
			if (prefab == null)
				return;
			
			var instance = (Puddle)prefab.Retrieve();
			if (instance == null)
				return;
			
			// Uses this object's position, not the contact point; Puddle then snaps it down to the
			// ground.
			instance.Transform.position = Transform.position;
			instance.enabled = true;
		}
	}
}
