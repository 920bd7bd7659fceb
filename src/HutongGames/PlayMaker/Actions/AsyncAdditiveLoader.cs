/*
 * PlayMaker action that starts an additive scene load through AsyncLoader.Load and finishes at
 * once, while the load runs on its own GameObject.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Scene")]
	[Tooltip("Additivly loads a scene")]
	public class AsyncAdditiveLoader : FsmStateAction
	{
		[Tooltip("Scene Name to load")]
		public string sceneName;
		
		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			if(sceneName.Length > 0)
				AsyncLoader.Load(sceneName);
			
			Finish();
		}
	}
}
