/*
 * Attaches a table of string keys to integer values to a game object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HutongGames.PlayMaker {
	
	[AddComponentMenu("PlayMaker/Object Data")]
	public class ObjectData : MonoBehaviour {
		public Dictionary<string,int> dataTable = new Dictionary<string, int>();
	}
}
