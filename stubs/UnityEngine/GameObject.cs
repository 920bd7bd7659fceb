// Stand-in for UnityEngine's GameObject (engine not available here): components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A named holder of components in the scene (or, as a prefab, an asset that receives no messages).
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isPrefab;
		internal bool keepOnLoad;

		/// <summary>
		/// A plain field here, so any int is kept; Unity's layer property rejects values outside 0
		/// to 31.
		/// </summary>
		public int layer;
		public string tag = "Untagged";

		public GameObject (string name) : this(name, false) { }

		public GameObject (string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject (string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			AttachComponent(new Transform());
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Stand-in only: makes a prefab, an asset that lives outside the scene; only its Instantiate copies run.
		/// </summary>
		public static GameObject CreatePrefab (string name) { return new GameObject(name, true); }

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// True for objects of a prefab's hierarchy: they receive no messages.
		/// </summary>
		internal bool isAsset { get { return transform.root.gameObject.isPrefab; } }

		public void SetActive (bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, activeInHierarchy);
		}

		/// <summary>
		/// Compares the strings only, so any tag is accepted; Unity reports an error when the tag
		/// is not defined in the project.
		/// </summary>
		public bool CompareTag (string value) { return tag == value; }

		internal void AttachComponent (Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in require.types)
				{
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			AttachComponent(component);
			if (activeInHierarchy && !isAsset) Engine.Wake(component);
			return component;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }

		public Component GetComponent (string type) { return components.FirstOrDefault(c => c && c.GetType().Name == type); }

		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents (Type type) { return components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		private void Collect (Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, found);
		}

		public T GetComponentInChildren<T> () { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren (Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }

		public T GetComponentInParent<T> () { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent (Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// Matches the whole name only, so a path such as "Parent/Child" finds nothing here, while
		/// Unity's Find follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.Scene().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
