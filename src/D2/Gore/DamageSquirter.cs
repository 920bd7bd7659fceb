/*
 * Spawns a squirt effect where damage lands, taken from its own prefabs when any are set and
 * otherwise from the shared cache's Squirt assets.
 */
using UnityEngine;
using Lornedor;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Damage Squirter")]
	public class DamageSquirter : DamageReceiver
	{
		public Squirt[] prefabs = new Squirt[0];
		
		protected override void TakesDamage(Damage damage)
		{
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
			Spawn((Squirt)CachedGore.Random(GoreType.Squirt));
		}
		
		void Spawn(Squirt prefab)
		{
			if (prefab == null)
				return;
			
			var instance = (Squirt)prefab.Retrieve();
			if (instance == null)
				return;
			
			// Placed at the impact point and turned so its forward axis points at the damage
			// origin.
			instance.Transform.position = damage.impact;
			instance.Transform.LookAt(damage.origin);
			instance.enabled = true;
		}
	}
}
