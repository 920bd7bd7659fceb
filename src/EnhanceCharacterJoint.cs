using UnityEngine;

/// <summary>
/// Character joint visualizer.
/// </summary>
[AddComponentMenu("Physics/Character Joint Visualizer")]
[RequireComponent(typeof(CharacterJoint))]
public class EnhanceCharacterJoint : MonoBehaviour
{
	/// <summary>
	/// Optional parameter to force the visualization to use a particular size.
	/// </summary>
	public float size = 1f;

	/// <summary>
	/// Whether arcs should be shown.
	/// </summary>
	public bool showArcs = true;
}
