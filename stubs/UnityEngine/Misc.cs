// Stand-in for UnityEngine's Joint, CharacterJoint, GUI, Gizmos and TextAsset (engine not available here): plain state, nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Ties a body to another one (connectedBody); the stand-in physics does not enforce it.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class CharacterJoint : Joint { }

	/// <summary>
	/// Immediate-mode GUI: nothing is drawn.
	/// </summary>
	public static class GUI
	{
		public static void Label (Rect position, string text) { }
	}

	/// <summary>
	/// Editor drawing: nothing is drawn.
	/// </summary>
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireCube (Vector3 center, Vector3 size) { }

		public static void DrawWireSphere (Vector3 center, float radius) { }
	}

	/// <summary>
	/// A text asset (name and text).
	/// </summary>
	public class TextAsset : Object
	{
		public string text;

		/// <summary>Stand-in only in this form: a text asset holding the text.</summary>
		public TextAsset (string text = "") { this.text = text; }
	}
}
