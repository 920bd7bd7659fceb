// Stand-in for the Unity engine's player loop (engine not available here): scene list, messages, frames,
// coroutines, destruction and Instantiate's cloning. Engine itself is stand-in only: the host calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the engine: the host builds a scene, then calls Frame to run frames with a fixed delta.
	/// </summary>
	public static class Engine
	{
		public const float FrameDelta = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>
		/// Live scene objects: not destroyed and not part of a prefab.
		/// </summary>
		internal static IEnumerable<GameObject> Scene () { return objects.Where(go => go && !go.isAsset).ToList(); }

		/// <summary>
		/// Enabled components of type T on active scene objects.
		/// </summary>
		internal static List<T> Live<T> () where T : Component
		{
			return Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>())
				.Where(c => c && (!(c is Behaviour b) || b.enabled)).ToList();
		}

		/// <summary>
		/// Empties the scene and the clock (between tests); prefabs and Resources stay.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in Scene()) go.destroyed = true;
			foreach (GameObject go in objects) foreach (Component c in go.components) if (go.destroyed) c.destroyed = true;
			objects.RemoveAll(go => go.destroyed);
			doomed.Clear();
			coroutines.Clear();
			Time.Reset();
			Input.Reset();
		}

		/// <summary>
		/// Runs frames: FixedUpdate, physics, Update, coroutines, LateUpdate, then end-of-frame destruction.
		/// </summary>
		public static void Frame (int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				Time.Advance(FrameDelta);
				foreach (MonoBehaviour b in Behaviours()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start", null); }
				// FixedUpdate and the physics step run exactly once per frame here, with
				// Time.deltaTime, unlike Unity, which steps them on its own fixed timestep and may
				// run them zero or several times in one frame.
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.deltaTime);
				Broadcast("Update");
				RunCoroutines();
				Broadcast("LateUpdate");
				// OnGUI is sent once per frame here, after LateUpdate, unlike Unity, which calls
				// it once for each GUI event and so usually several times per frame.
				Broadcast("OnGUI");
				foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
				Input.EndFrame();
			}
		}

		private static List<MonoBehaviour> Behaviours ()
		{
			return Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		private static void Broadcast (string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b && b.enabled && b.gameObject.activeInHierarchy)
				{
					if (!b.started) { b.started = true; Send(b, "Start", null); }
					Send(b, message, null);
				}
			}
		}

		private static MethodInfo[] Find (Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				{
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
				}
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>
		/// Calls the named message on one object, the most derived match first; false when it has none.
		/// A method with one parameter takes the value; one with none ignores it.
		/// </summary>
		internal static bool Send (object target, string name, object value)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (value == null || !p[0].ParameterType.IsInstanceOfType(value))) continue;
				try
				{
					object result = m.Invoke(target, p.Length == 1 ? new[] { value } : null);
					if (result is IEnumerator routine && target is MonoBehaviour b) StartCoroutine(b, routine);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// SendMessage: to every behaviour of an active object.
		/// </summary>
		internal static bool SendMessage (GameObject go, string name, object value)
		{
			bool received = false;
			if (!go.activeInHierarchy || go.isAsset) return false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) if (b) received |= Send(b, name, value);
			return received;
		}

		/// <summary>
		/// Awake, then OnEnable when enabled, for a component of an active scene object.
		/// </summary>
		internal static void Wake (Component c)
		{
			if (c.awoken || !c) return;
			c.awoken = true;
			Send(c, "Awake", null);
			if (c && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy) Send(c, "OnEnable", null);
		}

		internal static void ActivationChanged (GameObject go, bool active)
		{
			if (go.isAsset) return;
			List<GameObject> all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Where(g => Chain(g, go)).ToList();
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components.ToList())
				{
					if (active && !c.awoken) Wake(c);
					else if (c.awoken && (!(c is Behaviour b) || b.enabled)) Send(c, active ? "OnEnable" : "OnDisable", null);
				}
			}
			if (!active) coroutines.RemoveAll(r => r.owner.gameObject.IsChildOf(go));
		}

		private static bool IsChildOf (this GameObject a, GameObject b) { return a.transform.IsChildOf(b.transform); }

		/// <summary>
		/// True when g and its parents up to top are active themselves: g follows top's activation.
		/// </summary>
		private static bool Chain (GameObject g, GameObject top)
		{
			for (Transform t = g.transform; t != top.transform; t = t.parent) if (!t.gameObject.activeSelf) return false;
			return true;
		}

		internal static void ScheduleDestroy (Object obj, float when) { doomed.Add(new KeyValuePair<Object, float>(obj, when)); }

		internal static void DestroyNow (Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		private static void DestroyComponent (Component c)
		{
			if (c.awoken && c.gameObject.activeInHierarchy && !c.gameObject.isAsset)
			{
				if (!(c is Behaviour b) || b.enabled) Send(c, "OnDisable", null);
				Send(c, "OnDestroy", null);
			}
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		private static void Step (Coroutine co)
		{
			if (co.waiting is WaitForSeconds w && Time.time < w.seconds) return;
			if (co.waiting is Coroutine inner && !inner.done) return;
			if (!co.routine.MoveNext())
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			if (current is WaitForSeconds wait) current = new WaitForSeconds(Time.time + wait.seconds);
			else if (current is IEnumerator nested) current = StartCoroutine(co.owner, nested);
			// Step only waits on a WaitForSeconds or an unfinished Coroutine. Any other yielded
			// value is stored but never checked, so it resumes at the next frame's coroutine pass.
			// Unity gives its other yield instructions, such as WaitForFixedUpdate or
			// WaitForEndOfFrame, their own timing.
			co.waiting = current;
		}

		private static void RunCoroutines ()
		{
			foreach (Coroutine co in coroutines.ToList()) if (coroutines.Contains(co) && co.owner) Step(co);
		}

		/// <summary>
		/// Instantiate: copies the hierarchy, its components' serialized fields (remapping references to objects
		/// inside the copy), then wakes the copy.
		/// </summary>
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneHierarchy(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, pair.Value, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy) ActivationChanged(clone, true);
			return (Object)map[original];
		}

		private static GameObject CloneHierarchy (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag, activeSelfValue = source.activeSelfValue };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentValue = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		private static bool Serialized (FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			// Any field declared in the assembly that holds Engine counts as serialized, even a
			// private one without SerializeField. Unity's Instantiate would not copy such a field
			// and would leave it at the copy's initialiser.
			return f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly;
		}

		/// <summary>
		/// The kinds of value the engine serializes; fields of other kinds keep the copy's own initialiser.
		/// </summary>
		private static bool Storable (Type type)
		{
			if (type.IsArray) return Storable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Storable(type.GetGenericArguments()[0]);
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && !type.IsGenericType) || type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static void CopyFields (object source, object copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(f) && Storable(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		private static object CopyValue (object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map), i);
				return result;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) result.Add(CopyValue(item, map));
				return result;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType)
			{
				object result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, result, map);
				return result;
			}
			return type.IsValueType ? value : null;
		}
	}
}
