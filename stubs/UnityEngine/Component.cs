// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; } }

		public bool CompareTag (string value) { return owner.CompareTag(value); }

		public Component GetComponent (string type) { return owner.GetComponent(type); }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }

		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T>(); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessage(methodName, value, options);
		}

		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }

		// The engine's old shortcuts to sibling components.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	/// <summary>
	/// A component that can be switched on and off.
	/// </summary>
	public class Behaviour : Component
	{
		[SerializeField] private bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (awoken && owner.activeInHierarchy && !owner.isAsset) Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	/// <summary>
	/// Base of the game's scripts: the engine sends them its messages.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		/// <summary>
		/// Starts the coroutine method of this name.
		/// </summary>
		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
		}
	}

	/// <summary>
	/// A running coroutine; yield it to wait for it.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object waiting;
	}

	public class YieldInstruction { }

	/// <summary>
	/// Yields until the game time has passed.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
