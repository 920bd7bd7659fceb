/*
 * Builds a Damage from the action's hp, origin and impact values and applies it to the stored
 * target when TargetValid accepts the owner-default object. CacheTarget stores the given object
 * as-is for DoAction to use.
 */
using D2;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2")]
    [Tooltip("Sends some damage to an object that may receive it")]
    public class ApplyDamage : LornedorFsmAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        [Tooltip("Origin of damage (in world space)")]
        [RequiredField]
        public FsmVector3 origin;

        [Tooltip("Impact position (in world space) of damage")]
        [RequiredField]
        public FsmVector3 impact;

        [RequiredField]
        [Tooltip("HP to remove from object")]
        public FsmFloat hp;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        /// <summary>
        /// Set only through CacheTarget and read by DoAction.
        /// </summary>
        private GameObject cachedObject;

        /// <summary>
        /// Applied on entry and, with everyFrame set, again every frame.
        /// </summary>
        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
            {
                DoAction();
            }

            // Without everyFrame the action finishes after this single application.
            if (everyFrame == false)
            {
                Finish();
            }
        }

        private void DoAction()
        {
            // With no stored object nothing is applied.
            if (cachedObject == null)
            {
                return;
            }

            // force stays at its default of 0.
            var d = new Damage();
            d.amount = hp.Value;
            d.origin = origin.Value;
            d.impact = impact.Value;

            d.ApplyTo(cachedObject);
        }

        protected override void CacheTarget(GameObject target)
        {
            cachedObject = target;
        }
    }
}
