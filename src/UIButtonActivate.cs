/*
 * On click, sets the target's active state to state, which is true by default. Every click applies
 * the same state, so it does not toggle.
 */
using UnityEngine;

/// <summary>
/// Very simple- on click, sets the specified target's active state. Does nothing if no target is specified.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        // A missing target makes the click do nothing.
        if (target != null)
            NGUITools.SetActive(target, state);
    }
}
