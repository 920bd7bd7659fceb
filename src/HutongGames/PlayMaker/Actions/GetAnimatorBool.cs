/*
 * Reads a bool parameter from the target's Animator into an FSM bool variable, once on state entry
 * or, with everyFrame set, leaving the action running. OnEnter validates the target through the
 * inherited TargetValid, and DoAction turns the parameter name into a hash and queries the shared,
 * inherited animator.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Animator")]
    [Tooltip("Gets the value of a bool parameter")]
    public class GetAnimatorBool : AnimatorFsmAction
    {
        [RequiredField]
        [CheckForComponent(typeof(Animator))]
        [Tooltip("The target. An Animator component is required")]
        public FsmOwnerDefault gameObject;

        [Tooltip("The animator parameter")]
        public FsmString parameter;

        [Tooltip("Will hash the parameter only once and assume it never changes ever again (avoids string compare and re-hash)")]
        public bool singleHash;

        [Tooltip("Repeat every frame. Useful when value is subject to change over time.")]
        public bool everyFrame;

        [ActionSection("Results")] [RequiredField] [UIHint(UIHint.Variable)] [Tooltip("The bool value of the animator parameter")]
        public FsmBool result;

        public override void Reset()
        {
            singleHash = true;

            gameObject = null;
            parameter = null;
            result = null;

            everyFrame = false;
        }

        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
            {
                DoAction();
            }

            // Without everyFrame the action ends after this single read; otherwise Finish is
            // skipped so the action stays active.
            if (!everyFrame)
            {
                Finish();
            }
        }

        void DoAction()
        {
            if (animator == null)
            {
                return;
            }

            // Zero in the inherited parameterHash means nothing is cached yet, so the name is
            // hashed once and reused on later calls; this code never re-hashes once the value is
            // nonzero.
            if (parameterHash == 0 && parameter.Value.Length > 0)
            {
                parameterHash = Animator.StringToHash(parameter.Value);
            }

            // An empty name leaves the hash at zero, so result keeps its previous value.
            if (parameterHash == 0)
            {
                return;
            }

            result.Value = animator.GetBool(parameterHash);
        }
    }
}
