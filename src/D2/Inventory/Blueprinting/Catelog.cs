/*
 * Loads every blueprint under the Items resource folder, active or not, into a static list, and
 * can precache each one's pickup once per run; its random draw is handed to Blueprints.
 */
using System.Linq;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    public class Catelog : MonoBehaviour
    {
        public static string ResourcePath = "Items";
        public static Blueprint[] Available = new Blueprint[] { };
        private static bool _Cached;

        static Catelog()
        {
            _Cached = false;
            Available = Resources.LoadAll (ResourcePath, typeof(Blueprint)).Cast<Blueprint> ().ToArray();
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
        /// Draws from Blueprints.Available, not from this class's own list.
        /// </summary>
        public static Blueprint RandomBlueprint() { return Blueprints.Random(); } 
    }
}
