/*
 * Sets a SecondaryTrackTarget's enabled flag from the action's bool. Disabling the component
 * removes it from the targets whose largest delta DualTrack blends with, and zeroes its delta.
 */
using D2.Audio.DualTracks;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Audio")]
	[Tooltip("Enables or disables a Secondary Track Target")]
	public class AuthorizeSecondaryTrackTarget : LornedorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(SecondaryTrackTarget))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;

		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private SecondaryTrackTarget cachedObject;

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

			// Without everyFrame the action ends after one write.
			if (everyFrame == false)
			{
				Finish();
			}
		}

		private void DoAction()
		{
			if (cachedObject == null)
			{
				// Without the component on the target nothing changes.
				return;
			}

			cachedObject.enabled = enabled.Value;
		}

        protected override void CacheTarget(GameObject target)
        {
            // Only the target itself is searched, not its children.
            cachedObject = (target == null) ? null : target.GetComponent<SecondaryTrackTarget>();
        }
    }
}
