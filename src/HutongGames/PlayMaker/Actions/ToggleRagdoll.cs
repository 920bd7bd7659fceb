/*
 * Enables or disables the Ragdoll on the owner target when the state is entered, then finishes at
 * once. The component is looked up again only when the target object changes.
 */
using UnityEngine;
using Lornedor.Ragdolls;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory("Ragdoll")]
	[Tooltip("Toggles a ragdoll on or off")]
	public class ToggleRagdoll : FsmStateAction 
	{
		[CheckForComponent(typeof(Ragdoll))]
		[RequiredField]
		[Tooltip("Target Ragdoll")]
		public FsmOwnerDefault gameObject;
		private GameObject _go;
		private Ragdoll _rd;
		
		[RequiredField]
		[Tooltip("Should be Active or not")]
		public FsmBool active;
		
		public override void Reset()
		{
			gameObject = null;
			active = true;
		}
		
		public override void OnEnter()
		{
			// cache ragdoll
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (_go != go) {
				_go = go;
				_rd = (_go != null) ? _go.GetComponent<Ragdoll>() : null;
			}
			
			// toggle ragdoll
			if (_rd != null) _rd.enabled = active.Value;
			
			Finish();
		}
	}
}
