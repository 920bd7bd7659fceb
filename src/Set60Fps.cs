/*
 * Requests a 60 frames-per-second target once, when the component starts.
 */
using UnityEngine;

public class Set60Fps : MonoBehaviour
{
	void Start ()
	{
		Application.targetFrameRate = 60;
	}
}
