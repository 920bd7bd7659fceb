/*
 * Reads a float parameter from the target's Animator into an FSM float variable, once on state
 * entry or, with everyFrame set, leaving the action running. OnEnter validates the target through
 * the inherited TargetValid, then DoAction resolves the parameter name to a hash and reads the
 * shared, inherited animator, logging a warning whenever it has to skip the read.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Animator")]
    [Tooltip("Gets the value of a float parameter")]
    public class GetAnimatorFloat : AnimatorFsmAction
    {
        [RequiredField]
        [CheckForComponent(typeof(Animator))]
        [Tooltip("The target. An Animator component is required")]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [Tooltip("The animator parameter")]
        public FsmString parameter;

        [Tooltip("Will hash the parameter only once and assume it never changes ever again (avoids string compare and re-hash)")]
        public bool singleHash;

        [Tooltip("Repeat every frame. Useful when value is subject to change over time.")]
        public bool everyFrame;

        [ActionSection("Results")] [RequiredField] [UIHint(UIHint.Variable)] [Tooltip("The float value of the animator parameter")]
        public FsmFloat result;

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

            // Skipping Finish when everyFrame is set keeps the action active after the first read.
            if (!everyFrame)
            {
                Finish();
            }
        }

        private void DoAction()
        {
            if (animator == null)
            {
                Debug.LogWarning("No animator specified");
                return;
            }

            // The hash is computed only while parameterHash is still zero, so later edits to
            // parameter are not picked up once a hash is cached.
            if (parameterHash == 0 && parameter.Value.Length > 0)
            {
                parameterHash = Animator.StringToHash(parameter.Value);
            }

            // An empty name never produces a hash, so the read is skipped with a warning and
            // result keeps its old value.
            if (parameterHash == 0)
            {
                Debug.LogWarning("No parameterHash Available");
                return;
            }

            result.Value = animator.GetFloat(parameterHash);
        }
    }
}
