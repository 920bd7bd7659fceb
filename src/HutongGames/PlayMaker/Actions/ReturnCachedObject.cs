/*
 * PlayMaker action that calls Return on the CachedObject of its target GameObject, then finishes
 * at once.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Caches;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Cache")]
	[Tooltip("Returns a cached object")]
	public class ReturnCachedObject : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault	gameObject;
		
		private GameObject				_go;
		private CachedObject			_o;
		
		public override void Reset()
		{
			gameObject = null;
		}
		
		public override void OnEnter()
		{				
			GameObject cGO = Fsm.GetOwnerDefaultTarget(gameObject);

			// The component lookup reruns only when the target changes, so repeated entries on the
			// same object reuse the cached component.
			if(_go != cGO)
			{
				_go = cGO;

				_o = (_go != null) ? _go.GetComponent<CachedObject>() : null;
			}
			
			if(_o != null)
			{
				_o.Return();
			}
			
			Finish();
		}

	}
}
