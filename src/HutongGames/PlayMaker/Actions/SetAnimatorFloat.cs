/*
 * Writes the float Value into the target's Animator parameter. OnEnter checks the target, then
 * DoAction addresses the parameter by a cached hash of its name and calls SetFloat, the same path
 * the bool and int actions take.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Animator")]
	[Tooltip("Sets the value of a float parameter")]
	public class SetAnimatorFloat : AnimatorFsmAction
	{
		[Tooltip("The target. An Animator component is required")]
		[CheckForComponent(typeof(Animator))]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[Tooltip("The animator parameter")]
		public FsmString parameter;

		[Tooltip("Will hash the parameter only once and assume it never changes ever again (avoids string compare and re-hash)")]
		public bool singleHash;

		[Tooltip("The float value to assign to the animator parameter")]
		public FsmFloat Value;

		[Tooltip("Optional: The time allowed to parameter to reach the value. Requires everyFrame Checked on")]
		public FsmFloat dampTime;

		[Tooltip("Repeat every frame. Useful when changing over time.")]
		public bool everyFrame;

		public override void Reset()
		{
			singleHash = true;
			gameObject = null;
			parameter = null;
			Value = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			// Nothing is written unless the base class accepts the target, but the finish check
			// below still runs either way.
			if (this.TargetValid(base.Fsm.GetOwnerDefaultTarget(this.gameObject)))
			{
				this.DoAction();
			}
			if (!this.everyFrame)
			{
				base.Finish();
			}
		}

		private void DoAction()
		{
			if (base.animator == null)
			{
				return;
			}
			// Hashing happens only while the cached hash is 0 and the name is non-empty. For
			// example, an empty name leaves it at 0, so the SetFloat call is skipped. A non-zero
			// hash is never recomputed.
			if (this.parameterHash == 0 && this.parameter.Value.Length > 0)
			{
				this.parameterHash = Animator.StringToHash(this.parameter.Value);
			}
			if (this.parameterHash == 0)
			{
				return;
			}
			// With everyFrame and a dampTime, each frame moves the parameter part of the way.
			if (this.everyFrame && this.dampTime.Value > 0f)
				base.animator.SetFloat(this.parameterHash, this.Value.Value, this.dampTime.Value, Time.deltaTime);
			else
				base.animator.SetFloat(this.parameterHash, this.Value.Value);
		}

	}
}
