/*
 * Sets a DamageCaster's enabled flag from the action's bool, looking on the target alone or, with
 * searchChildren, on the target and then its children. A disabled caster stops its per-frame
 * sphere casts.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("FPS")]
    [Tooltip("Enables or disables a Damage Caster")]
    public class AuthorizeDamageCaster : LornedorFsmAction
    {
        [RequiredField]
        [CheckForComponent(typeof (D2.DamageCaster))]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [Tooltip("Enabled or disabled?")]
        public FsmBool enabled;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        [Tooltip("Search children of object for this as well")]
        public bool searchChildren;

        private D2.DamageCaster cachedObject;

        public override void Reset()
        {
            gameObject = null;
            enabled = null;
            everyFrame = false;
            // Reset turns searchChildren on, unlike the field's own default of false.
            searchChildren = true;
        }

        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
            {
                DoAction();
            }

            // Without everyFrame the action finishes after one application.
            if (everyFrame == false)
            {
                Finish();
            }
        }

        private void DoAction()
        {
            if (cachedObject == null)
            {
                // No caster found means nothing changes.
                return;
            }

            cachedObject.enabled = enabled.Value;
        }

        protected override void CacheTarget(GameObject target)
        {
            if (searchChildren)
            {
                cachedObject = (target == null) ? null : target.GetComponentInChildren<D2.DamageCaster>();
            }
            else
            {
                // GetComponent looks only at the target, ignoring any caster in its children.
                cachedObject = (target == null) ? null : target.GetComponent<D2.DamageCaster>();
            }
        }
    }
}
