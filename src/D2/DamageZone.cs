/*
 * Spherical hit area that starts disabled. Once enabled, it checks every frame for colliders
 * inside its SphereCollider and gives each one a Damage with a random amount and force. With
 * disableOnHit it switches itself off after the first frame that finds anything, which makes it a
 * one-shot hit.
 */
using UnityEngine;
using Lornedor;

namespace D2 {
    [RequireComponent(typeof(SphereCollider))]
    [AddComponentMenu("D2/Damage/Zone")]
    public class DamageZone : MonoBehaviour
    {
        #region Public Members

        /// <summary>
        /// Bitmask of layers; the default 1 means layer 0 only.
        /// </summary>
        public LayerMask layerMask = 1;
        public bool disableOnHit = true;
        public Transform originTransform;

        public Vector2 damageRange = new Vector2(1f,2f);
        public Vector2 forceRange = new Vector2(0.2f,2f);

        #endregion

        #region Private Members

        private SphereCollider sphereCollider;
        private Transform cTransform;

        #endregion

        #region Unity Functions

        void Awake()
        {
            sphereCollider = (SphereCollider)collider;
            cTransform = transform;

            enabled = false;
        }
        
        void Update()
        {
            // The center is converted to world space but the radius is passed unscaled, so scaling
            // the transform does not grow the test.
            Collider[] colliders = Physics.OverlapSphere(
                    cTransform.TransformPoint(sphereCollider.center),
                    sphereCollider.radius,
                    layerMask);

            if(colliders.Length == 0)
                return;

            foreach(Collider collider in colliders)
                ApplyDamage(collider);

            if(!disableOnHit)
                return;

            enabled = false;

        }

        #endregion

        #region Functions

        protected void ApplyDamage(Collider collider)
        {
            Damage damage = new Damage();
            // Impact is the point on the target's bounds nearest the origin, so hits land on the
            // side that faces the source.
            damage.origin = originTransform == null ? transform.position : originTransform.position;
            damage.impact = collider.ClosestPointOnBounds(damage.origin);

            damage.amount = Randomize.Float(damageRange);
            damage.force = Randomize.Float(forceRange);

            damage.ApplyTo(collider);
        }
        #endregion
    }
}
