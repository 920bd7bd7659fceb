using UnityEngine;

/// <summary>
/// Shows its widget in its own colour while enabled and greys it, by tinting with disabledColor,
/// while disabled.
/// </summary>
[AddComponentMenu("Scripts/UI Enabler")]
public class UIEnabler : MonoBehaviour
{
	public UIWidget widget;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	private Color shownColor = Color.white;
	private bool greyed;

	/// <summary>
	/// Inactive children are included, so widgets shown later follow the same state.
	/// </summary>
	public static UIEnabler[] AquireChildren(Component component)
	{
		return component.GetComponentsInChildren<UIEnabler>(true);
	}

	public static void SetEnabled(UIEnabler[] array, bool enabled)
	{
		foreach (UIEnabler item in array)
		{
			if (item != null)
				item.enabled = enabled;
		}
	}

	void OnEnable()
	{
		Show(true);
	}

	void OnDisable()
	{
		Show(false);
	}

	/// <summary>
	/// The own colour is taken when greying, so colour changes made while shown are kept.
	/// </summary>
	private void Show(bool show)
	{
		if (widget == null)
			widget = GetComponent<UIWidget>();

		if (widget == null || show != greyed)
			return;

		if (show)
		{
			widget.color = shownColor;
		}
		else
		{
			shownColor = widget.color;
			widget.color = shownColor * disabledColor;
		}
		greyed = !show;
	}
}
