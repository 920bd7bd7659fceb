/*
 * Base for components that drive an NGUI label's text and color; with no label assigned, reads
 * return an empty string or white and writes are dropped.
 */
using UnityEngine;

public abstract class NGUI_Text : EnhancedMonobehaviour
{
	public UILabel label;
	
	protected string textValue
	{
		get
		{
			if (label == null) return System.String.Empty;
			return label.text;
		}
		set
		{
			if(label == null) return;
			label.text = value;
		}
	}
	
	protected Color textColor
	{
		get
		{
			if (label == null) return Color.white;
			return label.color;
		}
		set
		{
			if(label == null) return;
			label.color = value;
		}
	}
}
