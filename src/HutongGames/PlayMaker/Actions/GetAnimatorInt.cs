/*
 * Reads an integer parameter from the target's Animator into an FSM int variable, once on state
 * entry or, with everyFrame set, leaving the action running. OnEnter validates the target through
 * the inherited TargetValid, then DoAction resolves the name to a hash and queries the shared,
 * inherited animator.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Animator")]
    [Tooltip("Gets the value of a int parameter")]
    public class GetAnimatorInt : AnimatorFsmAction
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

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ActionSection("Results")]
        [Tooltip("The int value of the animator parameter")]
        public FsmInt result;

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

            // Without everyFrame the action finishes after one read; with it, the action is left
            // running.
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

            // A zero hash means none is cached yet, so the name is hashed here once and kept;
            // later changes to parameter are not re-hashed.
            if (parameterHash == 0 && parameter.Value.Length > 0)
            {
                parameterHash = Animator.StringToHash(parameter.Value);
            }

            // An empty name leaves the hash at zero, so the read is skipped and result is
            // unchanged.
            if (parameterHash == 0)
            {
                return;
            }

            result.Value = animator.GetInteger(parameterHash);
        }
    }
}
