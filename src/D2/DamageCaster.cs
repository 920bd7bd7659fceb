/*
 * Each Update sphere-casts from a local offset along a local direction. On a hit it applies a
 * Damage to the hit collider, with a random amount from damageRange, origin at the cast start and
 * impact at the hit point.
 */
using Lornedor;
using UnityEngine;

namespace D2
{
    [AddComponentMenu("D2/Damage/Caster")]
    public class DamageCaster : eMonobehaviour
    {
        public Vector3 position;
        public Vector3 direction = Vector3.forward;
        public float distance = 3;
        public float radius = 1;
        public LayerMask layers = 1;
        public bool disableOnHit = true;
        public Vector2 damageRange = new Vector2(1, 2);

        private void Update()
        {
            var p = Transform.TransformPoint(position);
            var d = Transform.TransformDirection(direction);

            RaycastHit hit;

            if (!Physics.SphereCast(p, radius, d, out hit, distance, layers))
            {
                return;
            }

            var e = new Damage();
            e.amount = Randomize.Float(damageRange);
            e.origin = p;
            e.impact = hit.point;
            e.ApplyTo(hit.collider);

            // Without disableOnHit it deals damage again every frame something stays in reach.
            if (disableOnHit)
            {
                enabled = false;
            }
        }
    }
}
