/*
 * Holds back emission of every child particle system for one frame, then re-enables and restarts
 * them with their children.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	
	private ParticleSystem[] systems;

	void Awake() {
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
			ps.enableEmission = false;
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame() {
		// Resumes one frame later.
		yield return null;
		foreach(ParticleSystem ps in systems) {
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
