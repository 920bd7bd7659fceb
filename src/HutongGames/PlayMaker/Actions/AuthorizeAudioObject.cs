/*
 * Sets the enabled flag of the first AudioObject on the target or its children to the action's
 * bool value. The value is applied on entry when TargetValid accepts the owner-default object.
 */
using D2.Audio;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Audio")]
    [Tooltip("Enables or disables an audio object")]
    public class AuthorizeAudioObject : LornedorFsmAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        
        [RequiredField]
        [Tooltip("Enabled or disabled?")]
        public FsmBool enabled;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        private AudioObject cachedObject;

        /// <summary>
        /// Clears the target and value and turns off per-frame repetition.
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            enabled = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
            {
                DoAction();
            }

            // With everyFrame set the state stays active and OnEnter applies the value every frame.
            if (everyFrame == false)
            {
                Finish();
            }
        }

        private void DoAction()
        {
            // A target with no AudioObject leaves this null, so the action changes nothing.
            if (cachedObject == null)
            {
                return;
            }

            cachedObject.enabled = enabled.Value;
        }

        protected override void CacheTarget(GameObject target)
        {
            // GetComponentInChildren looks at the target itself before its children.
            cachedObject = (target == null) ? null : target.GetComponentInChildren<AudioObject>();
        }
    }
}
