using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/UI/ColorWrapper")]
public class ColorWrapper : MonoBehaviour
{
	// The color I actually want to change.
	public Color color = Color.white;
	
	private UIWidget mWidget;

	void Awake()
	{
		mWidget = GetComponent<UIWidget>();
	}

	void Update()
	{
		// Copied every frame, so anything else that sets the widget color is overwritten.
		mWidget.color = color;
	}
}
