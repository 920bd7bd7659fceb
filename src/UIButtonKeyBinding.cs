/*
 * Lets a key stand in for tapping this button. Pressing the key sends OnPress(true), and releasing
 * it sends OnPress(false) and then OnClick to the components on this GameObject.
 */
using UnityEngine;

/// <summary>
/// Attaching this to any button will make it trigger on the specified key.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
    public KeyCode keyCode;

    void Update()
    {
        // Skipped while an NGUI input has focus, so typing does not fire buttons, and skipped when
        // no key is set.
        if (!UICamera.inputHasFocus && keyCode != KeyCode.None)
        {
            // DontRequireReceiver prevents an error when no component handles the message.
            if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (Input.GetKeyUp(keyCode))
            {
                SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
