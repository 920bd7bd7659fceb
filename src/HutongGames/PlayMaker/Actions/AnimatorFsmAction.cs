using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Base of the animator actions: takes the target's Animator whenever the target changes, and
	/// holds the parameter hash each action computes once (0 until then).
	/// </summary>
	[Tooltip("Lornedor base animator action - don't use!")]
	public class AnimatorFsmAction : LornedorFsmAction
	{
		protected Animator animator;
		protected int parameterHash;

		override protected void CacheTarget(GameObject target)
		{
			animator = target == null ? null : target.GetComponent<Animator>();
		}
	}
}
