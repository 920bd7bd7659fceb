/*
 * Opens the configured URL once on entering the state, then finishes straight away; an empty URL
 * opens nothing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Application")]
	[Tooltip("Opens URL in a browser")]
	public class ApplicationURL : LornedorFsmAction
	{
		public string url;
		
		public override void OnEnter()
		{
			DoAction();
			Finish();
		}

		private void DoAction()
		{
			if (url.Length == 0)
				return;

			Application.OpenURL(url);
		}
	}
}
