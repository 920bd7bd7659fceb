/*
 * Adds an enabled state to the colour-tinting button, taken from whether its collider exists and
 * is enabled. While disabled, the button ignores hover and press and shows disabledColor. Changing
 * isEnabled fades the tween target between the default and disabled colours.
 */
using UnityEngine;

/// <summary>
/// Basic button that tints its target color on hover and press, and shows the disabled color while its collider is disabled.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;

    protected override void OnEnable()
    {
        // A button that is disabled when enabled snaps straight to disabledColor instead of
        // running the base enable logic.
        if (isEnabled) base.OnEnable();
        else UpdateColor(false, true);
    }

    public override void OnHover(bool isOver)
    {
        if (isEnabled) base.OnHover(isOver);
    }

    public override void OnPress(bool isPressed)
    {
        if (isEnabled) base.OnPress(isPressed);
    }

    /// <summary>
    /// Whether the collider is enabled and the widget can be interacted with.
    /// </summary>

    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col && col.enabled;
        }
        set
        {
            Collider col = collider;
            // With no collider, or when the value is unchanged, nothing happens, so repeated
            // assignments start no new fade.
            if (!col) return;

            if (col.enabled != value)
            {
                col.enabled = value;
                UpdateColor(value, false);
            }
        }
    }

    /// <summary>
    /// Update the button's color based on whether it's enabled or not.
    /// </summary>

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        if (tweenTarget)
        {
            // Runs Init only once and marks mStarted so that it is not repeated.
            if (!mStarted)
            {
                mStarted = true;
                Init();
            }

            Color c = shouldBeEnabled ? defaultColor : disabledColor;
            // A 0.15-second colour tween is always begun. When immediate is set, the colour is
            // written as the final value and the tween is disabled, so the change shows at once.
            TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);

            if (immediate)
            {
                tc.color = c;
                tc.enabled = false;
            }
        }
    }
}
