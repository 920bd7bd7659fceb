/*
 * Spawns at most one enemy per enable: on its first Update it picks a random prefab from
 * allowedPrefabs, or from all loaded Enemies when that array is empty. It takes an instance
 * through AssetCache.Retrieve using the prefab's CachedObject, passes this transform to Mimic,
 * optionally sets a random yaw and calls Restore.
 */
using Lornedor;
using Lornedor.Caches;
using UnityEngine;

namespace D2.Actors
{
    [AddComponentMenu("D2/Actors/Enemy Spawn")]
    public class EnemySpawn : eMonobehaviour
    {
        public Enemy[] allowedPrefabs = new Enemy[0];
        public bool randomRotation;

        void Update()
        {
            // Disabling first makes each early return below end the spawn too.
            enabled = false;

            var prefab = allowedPrefabs.Length == 0
                ? Enemies.Random()
                : allowedPrefabs[Lornedor.Randomize.Integer(allowedPrefabs.Length)];

            if (prefab == null)
            {
                return;
            }

            var co = prefab.GetComponent<CachedObject>();

            if (co == null)
            {
                return;
            }

            co = (CachedObject)AssetCache.Retrieve(co);

            if (co == null)
            {
                return;
            }

            co.Transform.Mimic(Transform);

            if (randomRotation)
            {
                co.Transform.eulerAngles = new Vector3(0, Lornedor.Randomize.Float(360.0f), 0);
            }

            co.Restore();
        }
    }
}
