/*
 * Polls every half second whether the particle system, children included, has finished, then
 * deactivates or destroys its object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	private ParticleSystem particlesystem;

	void Awake() {
		particlesystem = GetComponent<ParticleSystem>();
	}
	
	void OnEnable()
	{
		// This runs on each enable, so a reactivated object is watched again.
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(!particlesystem.IsAlive(true)) {
				if(OnlyDeactivate) {
					gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(gameObject);
				break;
			}
		}
	}
}
