/*
 * Draws the selected item's icon under the pointer while it is carried. Awake stores this
 * component in a static field, which the static Show, Hide and Consume use; each of them does
 * nothing when no instance exists. Enabling the component reads Item.Selected into item, whose
 * setter shows the icon and places it. Update then moves the icon to the last touch point each
 * frame and disables the component once nothing is selected. Consume passes an item to a
 * LimboSpawner found in Awake, and a drop on Limbo consumes and clears the selection.
 */
using UnityEngine;
using D2.Inventory.Itemized;
using D2.Inventory.Pickups;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Limbo")]
	public class Limbo : MonoBehaviour
	{
        static Limbo _Instance = null;

		Transform cTransform = null;
		public Icon icon = null;
		public Vector2 scale = new Vector2(50, 50);
		/// <summary>
		/// Original local z of the icon, so repositioning changes only x and y; 0 when there is no
		/// icon.
		/// </summary>
		float localZ = Mathf.Infinity;
		LimboSpawner limboSpawner = null;

		public static void Show()
		{
            if(_Instance == null)       return;
			_Instance.enabled = true;
		}
		public static void Hide()
		{
            if(_Instance == null)       return;
			_Instance.enabled = false;
		}

        public static void Consume(Item item)
        {
            if (_Instance == null) return;
            if (_Instance.limboSpawner == null) return;
            _Instance.limboSpawner.Spawn(item);
        }

		void Awake()
		{
            // May find nothing, in which case Consume silently drops the item.
            limboSpawner = Object.FindObjectOfType(typeof(LimboSpawner)) as LimboSpawner;
            _Instance = this;
            cTransform = transform;
            localZ = icon == null ? 0 : icon.transform.localPosition.z;
		}

		void Update()
		{
            if(!InventoryUI.Enabled)    return;

			// When the selection has been cleared, the icon is hidden and the component turns
			// itself off, though the position is still written this frame.
			item = Item.Selected;
			if(item == null)
			{
				if(icon != null)				icon.gameObject.SetActive(false);
				enabled = false;
			}
			iconPosition = inputPosition;
		}

		void OnEnable()
		{
			item = Item.Selected;
		}

		void OnDisable()
		{
			item = null;
		}

        void OnDestroy()
        {
            if(_Instance == this)   _Instance = null;
        }

        void OnDrop(GameObject original)
        {
            Consume(Item.Selected);
            Item.Selected = null;
            Hide();
        }

		public Vector2 inputPosition
		{
			get
			{
				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
				// Casts a ray through the last touch point and takes the point at a distance equal
				// to this transform's world z, in the parent's local space. The returned Vector3
				// is cut down to x and y.
				return cTransform.parent.InverseTransformPoint(ray.GetPoint(cTransform.position.z));
			}
		}
		Vector2 iconPosition
		{
			set
			{
				if(icon == null)        return;
				icon.cTransform.localPosition = new Vector3(value.x, value.y, localZ);
			}
		}
		Item _item = null;
		public Item item
		{ 
			get { return _item; }
			set
			{
				// Repeated assignment of the same item, as Update does each frame, skips the icon
				// work.
				if(_item == value)      return;
				_item = value;
				
				if(icon == null)        return;
				icon.gameObject.SetActive((_item == null) ? false : true);
				icon.item = _item;
				iconPosition = inputPosition;
			}
		}

	}
}
