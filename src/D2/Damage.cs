/*
 * Carries one hit's origin, impact point, amount and force, and hands itself to
 * DamageReceiver.Apply for either a component or a game object.
 */
using UnityEngine;

namespace D2
{
    public class Damage
    {
        public Vector3 origin;
        public Vector3 impact;
        public float amount;
        public float force;

        public void ApplyTo(Component component)
        {
            DamageReceiver.Apply(this, component);
        }

        public void ApplyTo(GameObject gameObject)
        {
            DamageReceiver.Apply(this, gameObject);
        }
    }
}
