/*
 * Loads every Enemy prefab under the resource path once and calls Precache on each prefab's
 * CachedObject. Random then picks one of those prefabs, or returns null when none loaded.
 */
using System.Linq;
using Lornedor;
using Lornedor.Caches;
using UnityEngine;

namespace D2.Actors
{
    public class Enemies
    {
        public static string ResourcePath = "Enemies";

        public static Enemy[] Available = new Enemy[0];

        /// <summary>
        /// Runs before the first use of Enemies, including reading or setting ResourcePath, so
        /// changing the path afterwards never reloads Available.
        /// </summary>
        static Enemies()
        {
            Available = Resources.LoadAll(ResourcePath, typeof(Enemy)).Cast<Enemy>().ToArray();

            Precache();
        }

        public static Enemy Random()
        {
            return Available.Length == 0 ? null : Available[Lornedor.Randomize.Integer(Available.Length)];
        }

        public static void Precache()
        {
            foreach (var e in Available)
            {
                var co = e.GetComponent<CachedObject>();

                if (co != null)
                {
                    co.Precache();
                }
            }
        }
    }
}
