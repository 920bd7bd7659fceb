/*
 * Base class for library components. At Awake it stores its own transform, rigidbody, audio source
 * and collider in public fields and gathers the colliders, renderers and rigidbodies of its
 * hierarchy. Setting isEnabled switches all three groups together, with rigidbodies made kinematic
 * rather than disabled. Derived classes declare their own Awake and reach this setup through the
 * protected eMonobehaviour_Awake call chain.
 */
using UnityEngine;

namespace Lornedor
{
	/// <summary>
	/// provides a custom deformation of a monobheavuour for use in the lornedor library
	/// </summary>
	public abstract class eMonobehaviour : MonoBehaviour 
	{
		/// <summary>
		/// NonSerialized: these are filled at Awake rather than saved with the object.
		/// </summary>
		[System.NonSerialized] public Transform Transform;
		
		[System.NonSerialized] public Rigidbody Rigidbody;
		
		[System.NonSerialized] public AudioSource AudioSource;
		
		[System.NonSerialized] public Collider Collider;
		
		public ColliderCollection colliders = new ColliderCollection();
		public RendererCollection renderers = new RendererCollection();
		public RigidbodyCollection rigidbodies = new RigidbodyCollection();
		
		public abstract class ComponentCollection
		{			
			public abstract bool enabled
			{
				set;
			}
			
			public abstract void Find (MonoBehaviour behaviour);
		}
		
		public class ColliderCollection : ComponentCollection
		{
			public Collider[] objects = new Collider[0];
			
			public override bool enabled
			{
				set
				{
					foreach (Collider obj in objects)
					{
						obj.enabled = value;
					}
				}
			}
			
			public override void Find (MonoBehaviour behaviour)
			{
				// Each Find replaces the whole array. GetComponentsInChildren skips inactive
				// objects by default, so components under inactive children at Awake are never
				// toggled later.
				objects = behaviour.GetComponentsInChildren<Collider>();
			}
		}
		
		public class RendererCollection : ComponentCollection
		{
			public Renderer[] objects = new Renderer[0];
			
			public override bool enabled
			{
				set
				{
					foreach (Renderer obj in objects)
					{
						obj.enabled = value;
					}
				}
			}
			
			public override void Find (MonoBehaviour behaviour)
			{
				objects = behaviour.GetComponentsInChildren<Renderer>();
			}
		}
		
		public class RigidbodyCollection : ComponentCollection
		{
			public Rigidbody[] objects = new Rigidbody[0];
			
			public override bool enabled
			{
				set
				{
					foreach (Rigidbody obj in objects)
					{
						// Enabled means simulated: true sets isKinematic to false so physics moves
						// the body, and false freezes it as kinematic.
						obj.isKinematic = !value;
					}
				}
			}
			
			public override void Find (MonoBehaviour behaviour)
			{
				objects = behaviour.GetComponentsInChildren<Rigidbody>();
			}
		}
		
		/// <summary>
		/// Write-only; there is no getter, so the current state cannot be read back.
		/// </summary>
		public virtual bool isEnabled
		{
			set
			{
				colliders.enabled = value;
				renderers.enabled = value;
				rigidbodies.enabled = value;
			}
		}
		
		private void Awake () 
		{
			eMonobehaviour_Awake ();
		}
		
		protected void eMonobehaviour_Awake () 
		{
			Transform = transform;
			// Uses the legacy shortcut properties; a field stays null when the object has no such
			// component.
			Rigidbody = rigidbody;
			AudioSource = audio;
			Collider = collider;
			
			colliders.Find(this);
			renderers.Find(this);
			rigidbodies.Find(this);
		}
	}
}
