/*
 * Calls DoBomb(1.0f) on the assigned controller on each frame the Z key goes down.
 */
using UnityEngine;

[AddComponentMenu("eFPS/Effect Tester")]
public class EffectTester : MonoBehaviour
{
	public eFPS_Controller controller;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if(!Input.GetKeyDown(KeyCode.Z))
			return;

		controller.DoBomb(1.0f);
	}
}
