/*
 * Base for components that react to damage. Apply sends an ApplyDamage message to a target, and a
 * receiver ignores it while disabled. Otherwise it records the last Damage, and TakesDamage raises
 * event_DamageTaken and can start the damage overlay.
 */
using UnityEngine;
using Lornedor;

namespace D2 {

    public abstract class DamageReceiver : MonoBehaviour {

        #region Public Members

        public bool notifiesOverlay = false; // Turning this on is useful for player

        public Damage damage;

        #endregion

        #region Delegates

        public delegate void DamageDelegate(Damage damage);
        public event DamageDelegate event_DamageTaken;

        #endregion

        #region Static Functions - Shorthand

        // Send damage to target game object.

        public static void Apply(Damage damage, Component component)
        {
            // DontRequireReceiver makes the call do nothing on objects without a receiver, so
            // damage can be sent to any collider.
            component.SendMessage("ApplyDamage",damage,SendMessageOptions.DontRequireReceiver);
        }
        public static void Apply(Damage damage, GameObject gameObject)
        {
            gameObject.SendMessage("ApplyDamage",damage,SendMessageOptions.DontRequireReceiver);   
        }

        #endregion

        #region Private Function

        void ApplyDamage(Damage damage)
        {
            if(!base.enabled)
                return;

            this.damage = damage;

            TakesDamage(damage);
        }

        /// <summary>
        /// Overrides should call the base method, or subscribers and the overlay are no longer
        /// notified.
        /// </summary>
        protected virtual void TakesDamage(Damage damage)
        {
            if(event_DamageTaken!=null)
                event_DamageTaken(damage); // User defined delegate.

            if(notifiesOverlay)
                DamageOverlay.Begin(1f);
        }

        #endregion
    }
}
