// Stand-in for UnityEngine's Animation and Animator (engine not available here): the animator keeps the parameters set; nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Legacy animation player; nothing plays.
	/// </summary>
	public sealed class Animation : Behaviour
	{
	}

	/// <summary>
	/// State-machine animator: holds bool, float and int parameters keyed by StringToHash of their names.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		[NonSerialized] private readonly Dictionary<int, object> values = new Dictionary<int, object>();

		/// <summary>A stable hash of the name (32-bit FNV-1a).</summary>
		public static int StringToHash (string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = unchecked((hash ^ c) * 16777619);
			return unchecked((int)hash);
		}

		private T Get<T> (int id) { return values.TryGetValue(id, out object v) && v is T t ? t : default(T); }

		public bool GetBool (int id) { return Get<bool>(id); }
		public void SetBool (int id, bool value) { values[id] = value; }
		public float GetFloat (int id) { return Get<float>(id); }
		public float GetFloat (string name) { return GetFloat(StringToHash(name)); }
		public void SetFloat (int id, float value) { values[id] = value; }
		public void SetFloat (string name, float value) { SetFloat(StringToHash(name), value); }
		/// <summary>Moves the parameter toward value by deltaTime / dampTime of the way, reaching it once deltaTime passes dampTime.</summary>
		public void SetFloat (int id, float value, float dampTime, float deltaTime) { SetFloat(id, Mathf.Lerp(GetFloat(id), value, deltaTime / dampTime)); }
		public int GetInteger (int id) { return Get<int>(id); }
		public void SetInteger (int id, int value) { values[id] = value; }
	}
}
