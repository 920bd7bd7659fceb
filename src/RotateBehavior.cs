/*
 * Spins a transform, by default its own, at rate degrees per second about its local axes.
 */
using UnityEngine;

[AddComponentMenu("Scripts/RotateBehavior")]
public class RotateBehavior : MonoBehaviour
{
	public Transform target;
	public Vector3 rate = Vector3.zero;

	void Awake()
	{
		if(target == null)
			target = transform;
	}

	void Start()
	{
	}

	void Update()
	{
		// A zero rate disables the component, and it stays off until re-enabled.
		if(rate == Vector3.zero)
			enabled = false;

		target.Rotate(rate * Time.deltaTime, Space.Self);
	}
}
