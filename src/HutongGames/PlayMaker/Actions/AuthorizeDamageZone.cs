/*
 * Turns a DamageZone on or off from the action's bool; searchChildren decides whether the lookup
 * in CacheTarget may go past the target into its children.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2")]
    [Tooltip("Enables or disables a Damage Zone")]
    public class AuthorizeDamageZone : LornedorFsmAction
    {
        [RequiredField]
        [CheckForComponent(typeof (D2.DamageZone))]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [Tooltip("Enabled or disabled?")]
        public FsmBool enabled;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        [Tooltip("Search children of object for this as well")]
        public bool searchChildren;

        private D2.DamageZone cachedObject;

        public override void Reset()
        {
            gameObject = null;
            enabled = null;
            everyFrame = false;
            // After Reset the child search is on; the field alone would start it off.
            searchChildren = true;
        }

        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
            {
                DoAction();
            }

            if (everyFrame == false)
            {
                // Finishing at once unless everyFrame is set ends the action after one write.
                Finish();
            }
        }

        private void DoAction()
        {
            if (cachedObject == null)
            {
                // If no DamageZone was found, the flag is left alone.
                return;
            }

            cachedObject.enabled = enabled.Value;
        }

        protected override void CacheTarget(GameObject target)
        {
            if (searchChildren)
            {
                // Finds the first DamageZone on the target or, failing that, its children.
                cachedObject = (target == null) ? null : target.GetComponentInChildren<D2.DamageZone>();
            }
            else
            {
                cachedObject = (target == null) ? null : target.GetComponent<D2.DamageZone>();
            }
        }
    }
}
