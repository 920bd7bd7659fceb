/*
 * Holds a process-wide list of blueprint assets loaded from Resources under ResourcePath, keeping
 * only those whose GameObject is active. It also offers a one-time precache of their pickups and a
 * random draw.
 */
using System.Linq;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    public class Blueprints
    {
        public static string ResourcePath = "Items/Blueprints";
        public static Blueprint[] Available = new Blueprint[] { };
        private static bool _Cached = false;

        static Blueprints()
        {
            Available = Resources.LoadAll(ResourcePath, typeof (Blueprint)).Cast<Blueprint>().ToArray();

            // Inactive blueprint objects are dropped, so they never come out of Random.
            var activeList = new System.Collections.Generic.List<Blueprint>();
            
            foreach (Blueprint b in Available)
                if (b.gameObject.activeSelf)
                    activeList.Add(b);

            Available = activeList.ToArray();
        }

        public static void Cache()
        {
            if (_Cached) return;
            _Cached = true;
            foreach (Blueprint blueprint in Available)
                if (blueprint.pickup != null)
                    blueprint.pickup.Precache();
        }

        /// <summary>
        /// Returns null when nothing is loaded; otherwise the index comes from Randomize.Integer
        /// with the count as its bound.
        /// </summary>
        public static Blueprint Random() { return Available.Length == 0 ? null : Available[Lornedor.Randomize.Integer(Available.Length)]; }
    }
}
