/*
 * Keeps the object under its parent with colliders off and a kinematic rigidbody until it is
 * enabled. Enabling detaches it, turns physics on and launches it along the last damage's
 * origin-to-impact direction.
 */
using Lornedor;
using UnityEngine;

namespace D2.Actors
{
    [AddComponentMenu("D2/Actors/Player Camera")]
    public class PlayerCamera : eMonobehaviour
    {
        public Health health;

        private Transform parent;

        private void Awake()
        {
            eMonobehaviour_Awake();

            if (health == null)
            {
                health = transform.root.GetComponentInChildren<Health>();
            }

            parent = transform.parent;

            // Disabling in Awake keeps OnEnable's detach from running at load.
            enabled = false;
            Transform.parent = parent;
            colliders.enabled = false;
            Rigidbody.isKinematic = true;
        }

        private void OnEnable()
        {
            Transform.parent = null;
            colliders.enabled = true;
            Rigidbody.isKinematic = false;

            if ((health != null) && (health.damage != null))
            {
                // VelocityChange ignores mass, so the body gains exactly 5 units per second of
                // speed.
                Rigidbody.AddForce((health.damage.impact - health.damage.origin).normalized * 5.0f, ForceMode.VelocityChange);
            }
        }

        private void OnDisable()
        {
        }
    }
}
