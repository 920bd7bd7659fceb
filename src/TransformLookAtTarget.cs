/*
 * Turns the base class's Transform to face target every frame while one is assigned.
 */
using UnityEngine;

[AddComponentMenu("Scripts/TransformLookAtTarget")]
public class TransformLookAtTarget : EnhancedMonobehaviour
{
	public Transform target;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if(target == null)
			return;

		Transform.LookAt(target);
	}
}
