/*
 * Draws a random direction once at Start and moves the object along it every frame, with optional
 * gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	
	public bool gravity = false;
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	private Vector3 dir;

	void Start () {
		dir = new Vector3(
			Random.Range(0f, 360f),
			Random.Range(0f, 360f),
			Random.Range(0f, 360f)
			).normalized;
		// This is a per-component multiply, so with the default axis (0,0,1) only the z part
		// survives.
		dir.Scale(axis);
		dir = dir + baseDir;
	}
	
	void Update () {
		transform.Translate(dir*speed*Time.deltaTime);
		
		if(gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
