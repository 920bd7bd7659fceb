/*
 * PlayMaker action that retrieves an object for its target's CachedObject through
 * AssetCache.Retrieve, calls Restore on it and stores its GameObject in a variable, then finishes
 * at once.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Caches;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Cache")]
	[Tooltip("Spawns a cached prefab")]
	public class SpawnCachedObject : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault	gameObject;

		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Object to store")]
		public FsmGameObject	gameObjectVar;
		
		private GameObject				_go;
		private CachedObject			_o;
		
		public override void Reset()
		{
			gameObject = null;
		}
		
		public override void OnEnter()
		{				
			GameObject cGO = Fsm.GetOwnerDefaultTarget(gameObject);

			// As in the other cache actions, the component lookup reruns only when the target
			// changes.
			if(_go != cGO)
			{
				_go = cGO;

				_o = (_go != null) ? _go.GetComponent<CachedObject>() : null;
			}
			
			// With no CachedObject on the target, the variable keeps its previous value; a failed
			// retrieval stores null instead.
			if(_o != null)
			{
				CachedObject newObject = AssetCache.Retrieve(_o) as CachedObject;
				gameObjectVar.Value = (newObject == null) ? null : newObject.gameObject;
				
				if(newObject != null)
				{
					newObject.Restore();
				}
			}
			
			Finish();
		}

	}
}
