/*
 * Throws one piece of a breakable object and can put it back. GibManager assigns manager and
 * enables the component, which launches the piece; disabling freezes it, and Restore returns it to
 * the parent and local pose saved in Awake.
 */
using UnityEngine;
using Lornedor;
using D2.Gore;

namespace D2.Gibs
{
	[RequireComponent(typeof(Rigidbody))]
	[RequireComponent(typeof(Collider))]
	[AddComponentMenu("D2/Gibs/Gib")]
	public class Gib : eMonobehaviour
	{
		TransformSnapshot snapshot;
		public GibManager manager;
		public bool invertForce = true;
		public FountainDeployment[] goreFountains = new FountainDeployment[0];
		
		void Awake()
		{
			eMonobehaviour_Awake();
			
			// Create restore point
			snapshot = new TransformSnapshot(Space.Self);
				
			Transform.Save(snapshot);
			
			// Searches the whole hierarchy under the parent, not only this object.
			goreFountains = Transform.parent.GetComponentsInChildren<FountainDeployment>();
		}

		void OnDisable()
		{
			Rigidbody.isKinematic = true;
			Collider.enabled = false;
		}
		
		void OnEnable()
		{
			// Pieces enabled before the manager's Awake has set manager do nothing here.
			if (manager == null || manager.Transform == null)
				return;
			
			var launchDirection = Randomize.Vector3(-Vector3.one, Vector3.one);
			
			if (Transform.parent != null)
				launchDirection = Transform.position - Transform.parent.position;
			
			Transform.parent = manager.Transform;

			launchDirection.Normalize();

			// The direction starts out from parent to piece, so inverting it sends the piece
			// toward the parent's position.
			if (invertForce)
				launchDirection *= -1;
			
			Collider.enabled = true;
			Rigidbody.isKinematic = false;
			// VelocityChange ignores mass, so every piece gets the same 5 units per second along
			// the direction.
			Rigidbody.AddForce(launchDirection * 5, ForceMode.VelocityChange);
			
			foreach (var fountain in goreFountains)
				fountain.enabled = true;
		}
		
		public void Restore()
		{
			if (snapshot == null)
				return;
	
			// Reparenting comes first because the snapshot holds local values, which would
			// otherwise apply relative to the manager.
			Transform.parent = snapshot.parent;
			Transform.Restore(snapshot);
		}
	}
}
