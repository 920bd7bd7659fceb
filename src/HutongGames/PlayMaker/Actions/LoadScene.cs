/*
 * Loads the named scene once on entering the state and finishes; an empty name loads nothing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory("Application")]
	[Tooltip("Loads a scene")]
	public class LoadScene : LornedorFsmAction
	{
		public string sceneName;
		
		public override void OnEnter()
		{
			DoAction();
			Finish();
		}

		private void DoAction()
		{
			if (sceneName.Length == 0)
				return;

			Application.LoadLevel(sceneName);
		}
	}
}
