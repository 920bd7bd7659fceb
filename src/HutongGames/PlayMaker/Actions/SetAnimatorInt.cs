/*
 * Writes the int Value into the target's Animator through SetInteger, addressing the parameter by
 * a hash of its name that is computed once and cached.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Animator")]
	[Tooltip("Sets the value of a int parameter")]
	public class SetAnimatorInt : AnimatorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Animator))]
		[Tooltip("The target. An Animator component is required")]
		public FsmOwnerDefault gameObject;

		[Tooltip("The animator parameter")]
		public FsmString parameter;

		[Tooltip("Will hash the parameter only once and assume it never changes ever again (avoids string compare and re-hash)")]
		public bool singleHash;

		[Tooltip("The Int value to assign to the animator parameter")]
		public FsmInt Value;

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
			if (this.TargetValid(base.Fsm.GetOwnerDefaultTarget(this.gameObject)))
			{
				this.DoAction();
			}
			// Unless everyFrame is set, the action finishes right after its single write.
			if (!this.everyFrame)
			{
				base.Finish();
			}
		}

		private void DoAction()
		{
			// No write is attempted when the base class holds no Animator.
			if (base.animator == null)
			{
				return;
			}
			// Once it is non-zero, the hash is never recomputed, so later changes to the parameter
			// name are ignored. An empty name leaves it at 0, and nothing is set.
			if (this.parameterHash == 0 && this.parameter.Value.Length > 0)
			{
				this.parameterHash = Animator.StringToHash(this.parameter.Value);
			}
			if (this.parameterHash == 0)
			{
				return;
			}
			base.animator.SetInteger(this.parameterHash, this.Value.Value);
		}

	}
}
