using System.Collections.Generic;
using Lornedor;
using UnityEngine;

namespace D2.Actors
{
    /// <summary>
    /// Keeps itself in the static Active list while enabled, guarded against double add or remove.
    /// </summary>
    [AddComponentMenu("D2/Actors/Player")]
    public class Player : Actor
    {
        public static List<Player> Active = new List<Player>();

        private bool _isActive;

        private void OnEnable()
        {
            Activate();
        }

        private void OnDisable()
        {
            Deactivate();
        }

        private void OnDestroy()
        {
            Deactivate();
        }

        private void Activate()
        {
            if (_isActive)
            {
                return;
            }

            _isActive = true;

            Active.Add(this);
        }

        private void Deactivate()
        {
            if (!_isActive)
            {
                return;
            }

            Active.Remove(this);

            _isActive = false;
        }

        /// <summary>
        /// Always returns the first active player or null; the transform argument is not used.
        /// </summary>
        public static Player FindClosest(Transform transform)
        {
            return Active.Count == 0 ? null : Active[0];
        }
    }
}
