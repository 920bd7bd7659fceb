using UnityEngine;

/// <summary>
/// Base for components that drive an NGUI filled sprite's fill amount, clamped to 0–1; with no
/// sprite, reads return 0 and writes are ignored.
/// </summary>
public abstract class NGUI_FilledSprite : EnhancedMonobehaviour
{
	public UIFilledSprite sprite;
	
	protected float delta
	{
		get
		{
			return (sprite == null) ? 0f : sprite.fillAmount;
		}
		set
		{
			if(sprite == null) return;
			sprite.fillAmount = Mathf.Clamp01(value);
		}
	}
}
