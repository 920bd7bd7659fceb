/*
 * Keeps the static Active list in step with which Player components are enabled, adding on enable
 * and removing on disable or destroy. FindClosest scans that list for the player nearest a given
 * transform.
 */
using System.Collections.Generic;
using Lornedor;
using UnityEngine;

namespace D2.Actors
{
    [AddComponentMenu("D2/Actors/Player")]
    public class Player : Actor
    {
        public static List<Player> Active = new List<Player>();

        /// <summary>
        /// Guards Activate and Deactivate so the list holds each player at most once, and OnDestroy
        /// after OnDisable removes nothing twice.
        /// </summary>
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
        /// Returns the active player closest to the transform, or null when none is active.
        /// </summary>
        public static Player FindClosest(Transform transform)
        {
            Player closest = null;
            // Compares squared distances, which order players the same as true distances without a
            // square root; starting at Infinity lets the first player be taken.
            float distance = Mathf.Infinity;

            foreach (Player player in Active)
            {
                float distanceSQR = (player.transform.position - transform.position).sqrMagnitude;
                // A tie keeps the earlier player: with squared distances 4, 4 and 9 the first is
                // returned.
                if (distanceSQR >= distance)
                {
                    continue;
                }

                closest = player;
                distance = distanceSQR;
            }

            return closest;
        }
    }
}
