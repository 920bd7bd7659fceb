/*
 * Tints the whole mesh one shared colour each frame, cycling red, green and blue at different
 * rates, with a phase set by the object's distance from the world origin.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
	Mesh mesh;
	Color[] meshColors;
	
	void Start ()
	{
	    mesh = GetComponent<MeshFilter>().mesh;
	    // Sized once to the vertex count, and the same array is refilled and reassigned every
	    // frame.
	    meshColors = new Color[mesh.vertices.Length];
	}
	
	void Update ()
	{
	    // Dividing by 3 means objects 3 units apart in distance differ by 1 radian of phase. The
	    // absolute sine keeps each channel between 0 and 1.
	    float magnitude = transform.position.magnitude / 3f;
	    float cR = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + magnitude));
	    float cG = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + magnitude));
	    float cB = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + magnitude));

	    Color color = new Color(cR, cG, cB);
	
	    for (int i = 0; i < meshColors.Length; i++)
	    {
	        meshColors[i] = color;
	    }
	
	    mesh.colors = meshColors;	
	}
}
