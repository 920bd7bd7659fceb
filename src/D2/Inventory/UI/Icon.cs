/*
 * Shows one item in the UI. Setting item copies the blueprint's atlas and sprite name, shows the
 * stack count only above 1, and sizes the sprite and window either from constraint's local scale
 * or from the blueprint's cell size times scale. Grid reads size to center the icon on its cells.
 * Enabling and disabling the object toggles the child UIEnablers, so pooled icons hide their
 * widgets.
 */
using UnityEngine;
using Lornedor;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Item Icon")]
	public class Icon : MonoBehaviour
	{
		public UISprite window;
		public UISprite icon;
		public UILabel stackLabel;
		public Transform stack;
		public Vector2 scale = new Vector2( 40, 40 );
		public bool syncAspect;
		public Transform constraint;
		
		[System.NonSerialized]
		public Transform cTransform;
		
		UIEnabler[] eWidgets = new UIEnabler[0];
		
		Item _item;
		
		void Awake()
		{
			cTransform = transform;
			if (stack == null) {
				stack = stackLabel == null ? null : stackLabel.transform;
			}
			eWidgets = UIEnabler.AquireChildren( this );
		}
		
		void OnEnable()
		{
			UIEnabler.SetEnabled( eWidgets, true );
		}
		
		void OnDisable()
		{
			UIEnabler.SetEnabled( eWidgets, false );
		}
				
		public Item item
		{
			get { return _item; }
			set {
				// A null item is ignored, and the previous one stays shown.
				if (value == null) {
					return;
				}
				_item = value;
				// With a 2x3 uiSize and the default scale of 40, size is 80x120.
				Vector2 size = constraint != null ? (Vector2)constraint.localScale : Vector2.Scale(value.blueprint.uiSize, scale);
				iconAtlas = value.blueprint.uiAtlas;
				iconName = value.blueprint.uiIcon;
				stackCount = (value is StackableItem) ? ((StackableItem)value).amount : 1;
				iconSize = size;
				// With syncAspect, the window takes the icon's size after Constrain rather than
				// the raw target size.
				windowSize = syncAspect ? iconSize : size;
				// Puts the stack label half a size from the icon's center, at a corner.
				stackPosition = size * 0.5f;
			}
		}
		
		public Vector2 GetSize( Vector2 uiSize )
		{
			return Vector2.Scale( uiSize, scale );
		}
		
		public Vector2 size
		{
			get {
				if (item == null) {
					return Vector2.zero;
				}
				return constraint != null ? (Vector2)constraint.localScale : Vector2.Scale( item.blueprint.uiSize, scale );
			}
		}
		
		public int stackCount
		{
			set {
				if (stack == null) {
					return;
				}
				stackLabel.text = value.ToString();
				stack.gameObject.SetActive( value > 1 );
			}
		}
		
		public Vector2 stackPosition
		{
			set {
				if (stack == null) {
					return;
				}
				stack.localPosition = new Vector3( value.x, value.y, stack.localPosition.z );
			}
		}
		
		public UIAtlas iconAtlas
		{
			set {
				if (icon == null) {
					return;
				}
				icon.atlas = value;
			}
		}
		
		public string iconName
		{
			set {
				if (icon == null) {
					return;
				}
				icon.spriteName = value;
			}
		}
		
		public Vector2 windowSize
		{
			set {
				if (window == null) {
					return;
				}
				window.cachedTransform.localScale = value;
			}
		}
		
		public Vector2 iconSize
		{
			get {
				if (icon == null) {
					return Vector2.zero;
				}
				return icon.cachedTransform.localScale;
			}
			set {
				if (icon == null) {
					return;
				}
				// Resets to the sprite's pixel size first, so Constrain works from the native size
				// rather than from the previous item's size.
				icon.MakePixelPerfect();
				Vector2 result = ((Vector2)icon.cachedTransform.localScale).Constrain( value );
				icon.cachedTransform.localScale = new Vector3( result.x, result.y, 1 );
			}
		}
	}
}
