/*
 * On each hit, sends ApplyForce a push pointing from the damage origin toward the impact point.
 */
using UnityEngine;

namespace D2 {
    [AddComponentMenu("D2/Damage/Force")]
    public class DamageForce : DamageReceiver {
        public Vector2 clampingRange = new Vector2(1.0f, 5.0f);

        protected override void TakesDamage(Damage damage) {
            // A force of 8 is clamped to 5; an object without an ApplyForce receiver is left
            // alone.
            SendMessage("ApplyForce", (damage.impact - damage.origin).normalized * Mathf.Clamp(damage.force, clampingRange.x, clampingRange.y), SendMessageOptions.DontRequireReceiver);
        }
    }
}
