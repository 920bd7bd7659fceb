/*
 * Writes the bool Value into the target's Animator parameter. OnEnter has the base class check the
 * owner-default target, then DoAction turns the name into a hash and calls SetBool.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Animator")]
	[Tooltip("Sets the value of a bool parameter")]
	public class SetAnimatorBool : AnimatorFsmAction
	{
		[Tooltip("The target. An Animator component is required")]
		[RequiredField]
		[CheckForComponent(typeof(Animator))]
		public FsmOwnerDefault gameObject;

		[Tooltip("The animator parameter")]
		public FsmString parameter;

		[Tooltip("Will hash the parameter only once and assume it never changes ever again (avoids string compare and re-hash)")]
		public bool singleHash;

		[Tooltip("The Bool value to assign to the animator parameter")]
		public FsmBool Value;

		[Tooltip("Repeat every frame. Useful when value is changing over time.")]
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
			if (this.TargetValid(base.Fsm.GetOwnerDefaultTarget(this.gameObject)))
			{
				this.DoAction();
			}
			// Without everyFrame the action finishes at once; with it, the action stays active
			// after this first write.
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
			// The hash is cached: once it is non-zero it is reused, so renaming the parameter
			// later has no effect. An empty name keeps it at 0, and the write is skipped.
			if (this.parameterHash == 0 && this.parameter.Value.Length > 0)
			{
				this.parameterHash = Animator.StringToHash(this.parameter.Value);
			}
			if (this.parameterHash == 0)
			{
				return;
			}
			base.animator.SetBool(this.parameterHash, this.Value.Value);
		}

	}
}
