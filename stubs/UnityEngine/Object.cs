// Stand-in for UnityEngine's Object (engine not available here): identity, names, Destroy, Instantiate and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object; a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		private static int nextId = 1;
		private readonly int id = nextId++;
		internal bool destroyed;
		private string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public int GetInstanceID () { return id; }

		/// <summary>
		/// Writes the short type name, as in "Cube (GameObject)"; Unity's Object.ToString writes
		/// the namespace-qualified type, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && !this; }

		public override int GetHashCode () { return id; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Destroys at the end of the frame (or after t seconds).
		/// </summary>
		public static void Destroy (Object obj, float t = 0)
		{
			if (obj) Engine.ScheduleDestroy(obj, Time.time + t);
		}

		/// <summary>
		/// Marks the root of the object's hierarchy, so passing a child keeps its whole hierarchy;
		/// Unity applies DontDestroyOnLoad only to root objects and just logs a warning for a
		/// child.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone(original, null, null); }

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = Engine.Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components)
				.Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToList();
			if (type.IsAssignableFrom(typeof(GameObject))) found.AddRange(Engine.Scene().Where(go => go.activeInHierarchy));
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	/// <summary>
	/// Base of data assets created with CreateInstance.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance (Type type)
		{
			ScriptableObject obj = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Send(obj, "Awake", null);
			Engine.Send(obj, "OnEnable", null);
			return obj;
		}
	}
}
