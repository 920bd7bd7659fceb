/*
 * Declares a component with a menu entry but no members or behavior.
 */
using UnityEngine;

[AddComponentMenu("Scripts/NGUI_FSMEvents")]
public class NGUI_FSMEvents : MonoBehaviour
{
}
