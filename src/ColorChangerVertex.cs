/*
 * Colours each vertex separately every frame. It uses the same three-rate sine cycle as
 * ColorChanger, but the phase comes from the vertex's distance to the mesh's local origin, so
 * bands of colour ripple outward across the mesh.
 */
using UnityEngine;

public class ColorChangerVertex : MonoBehaviour
{
    Mesh mesh;
    Color[] meshColors;
    
    void Start ()
    {
        mesh = GetComponent<MeshFilter> ().mesh;
        // The colour array is sized once here and must match the vertex count when it is assigned
        // in Update.
        meshColors = new Color[mesh.vertices.Length];
    }
    
    void Update ()
    {
        for (int i = 0; i < meshColors.Length; i++)
        {
            // A vertex 1 unit from the origin runs 1 radian ahead of one at the origin.
            float magnitude = mesh.vertices[i].magnitude;
            float cR = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + magnitude));
            float cG = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + magnitude));
            float cB = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + magnitude));

            Color color = new Color(cR, cG, cB);
            meshColors[i] = color;
        }
    
        mesh.colors = meshColors;
    }
}
