/*
 * Abstract MonoBehaviour base that fetches common components on first access through properties
 * and caches them, plus setters that switch groups of child components on or off. Single-component
 * caches are checked with Unity's overloaded ==, so a lookup that finds nothing, or finds a
 * destroyed component, is retried on the next access. Array caches are filled once; an empty array
 * is still cached, and components added afterwards are not picked up.
 */
using UnityEngine;

public abstract class EnhancedMonobehaviour : MonoBehaviour {
	
	#region Cached components


	private Transform _Transform;
	private GameObject _GameObject;
	private Rigidbody _Rigidbody;
	private Light _Light;
	private Collider _Collider;
	private Animation _Animation;
	private Animation _ParentAnimation;
	private CharacterController _CharacterController;
	private Camera _MainCamera;
	private Transform _MainCameraTransform;
	private Renderer[] _Renderers;
	private ParticleEmitter[] _ParticleEmitters;
	private ParticleSystem[] _ParticleSystems;
	private Collider[] _Colliders;
	private Rigidbody[] _Rigidbodys;
	private AudioSource[] _AudioSources;




	public Transform Transform {
		get {
			if (_Transform == null)
				_Transform = base.transform;
			return _Transform;
		}
	}

	public GameObject GameObject {
		get {
			if (_GameObject == null)
				_GameObject = base.gameObject;
			return _GameObject;
		}
	}


	public Rigidbody Rigidbody {
		get {
			// base.rigidbody and base.collider read only this object, while Light and Animation
			// also search children.
			if (_Rigidbody == null)
				_Rigidbody = base.rigidbody;
			return _Rigidbody;
		}
	}
	
	public Light Light {
		get {
			if (_Light == null)
				_Light = GetComponentInChildren<Light>();
			return _Light;
		}
	}
	
	public Collider Collider {
		get {
			if (_Collider == null)
				_Collider = base.collider;
			return _Collider;
		}
	}
	
	public Animation Animation {
		get {
			if (_Animation == null)
				_Animation = GetComponentInChildren<Animation>();
			return _Animation;
		}
	}
	
	public Animation ParentAnimation {
		get {
			// Requires a parent transform; it searches that parent and all of its children, which
			// can include this object's own Animation.
			if (_ParentAnimation == null)
				_ParentAnimation = Transform.parent.GetComponentInChildren<Animation>();
			return _ParentAnimation;
		}
	}
	
	public CharacterController CharacterController {
		get {
			if (_CharacterController == null)
				_CharacterController = GetComponent<CharacterController>();
			return _CharacterController;
		}
	}
	
	public Camera MainCamera {
		get {
			// Camera.mainCamera resolves the camera tagged MainCamera.
			if (_MainCamera == null)
				_MainCamera = Camera.mainCamera;
			return _MainCamera;
		}
	}
	
	public Vector3 VectorToCamera {
		get {
			// Points from this object to the main camera, with a length equal to their distance.
			return MainCameraTransform.position - Transform.position;
		}
	}
	
	public Transform MainCameraTransform {
		get {
			if (_MainCameraTransform == null)
				_MainCameraTransform = MainCamera.transform;
			return _MainCameraTransform;
		}
	}
	
	public Renderer[] Renderers {
		get {
			// GetComponentsInChildren includes this object and skips inactive children by default,
			// so the array reflects the hierarchy at first access.
			if (_Renderers == null)
				_Renderers = GetComponentsInChildren<Renderer>();
			
			return _Renderers;
		}
	}
	
	public bool RenderersEnabled {
		set {
			foreach (Renderer x in Renderers)
				x.enabled = value;
		}
	}
	
	public ParticleEmitter[] ParticleEmitters {
		get {
			if (_ParticleEmitters == null)
				_ParticleEmitters = GetComponentsInChildren<ParticleEmitter>();
			
			return _ParticleEmitters;
		}
	}
	
	public bool ParticleEmittersEnabled {
		set {
			foreach (ParticleEmitter x in ParticleEmitters)
				x.enabled = value;
		}
	}
	
	public bool ParticleEmittersEmitting {
		set {
			foreach (ParticleEmitter x in ParticleEmitters)
				x.emit = value;
		}
	}
	
	public ParticleSystem[] ParticleSystems {
		get {
			if (_ParticleSystems == null)
				_ParticleSystems = GetComponentsInChildren<ParticleSystem>();
			
			return _ParticleSystems;
		}
	}
	
	public bool ParticleSystemsEnabled {
		set {
			foreach (ParticleSystem x in ParticleSystems)
				if (value)
					x.Play();
			else
				x.Stop();
		}
	}
	
	public Collider[] Colliders {
		get {
			if (_Colliders == null)
				_Colliders = GetComponentsInChildren<Collider>();
			
			return _Colliders;
		}
	}
	
	public bool CollidersEnabled {
		set {
			foreach (Collider x in Colliders)
				x.enabled = value;
		}
	}
	
	public Rigidbody[] Rigidbodys {
		get {
			if (_Rigidbodys == null)
				_Rigidbodys = GetComponentsInChildren<Rigidbody>();
			
			return _Rigidbodys;
		}
	}
	
	public bool RigidbodysEnabled {
		set {
			foreach (Rigidbody x in Rigidbodys) { 
				// Disabling makes each body kinematic; enabling clears that and wakes the body so
				// it simulates at once.
				x.isKinematic = !value;
				if (value)
					x.WakeUp();
			}
		}
	}
	
	public AudioSource[] AudioSources {
		get {
			if (_AudioSources == null) 
				_AudioSources = GetComponentsInChildren<AudioSource>();
			return _AudioSources;
		}
	}
	#endregion
}
