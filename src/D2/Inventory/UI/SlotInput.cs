/*
 * Turns UI event messages on a slot's collider into item moves. Pressing an occupied slot picks
 * its item up: the item becomes Item.Selected, the slot becomes Container.Selected, the slot is
 * emptied and Limbo is shown. A drop or click tries to place the selection here. Anything still
 * selected goes through Item.ReturnSelected, and Limbo is hidden.
 */
using UnityEngine;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Slot Collider Input")]
	[RequireComponent(typeof(BoxCollider))]
	public class SlotInput : MonoBehaviour
	{
		public Slot slot;
		float pressTime = 0;

		void OnPress(bool thisDown)
		{
			if(!thisDown)					return;
			if(slot == null)				return;
			if(slot.item == null)			return;
			pressTime = Time.time;

			Item.Selected = slot.item;
			Container.Selected = slot;
			slot.Clear();

			Limbo.Show();
		}

		void OnDrop(GameObject original)
		{
			if(slot == null)				return;
			if(Item.Selected == null)		return;
			
			// receivesDrops gates only drops; OnClick below adds without checking it.
			if(slot.receivesDrops && slot.ItemAdd(Item.Selected))
			{
				Item.Selected = null;
			}
			Item.ReturnSelected();
			Limbo.Hide();
		}
		void OnDoubleClick()
		{
			if(slot == null)				return;
		}
		void OnClick()
		{
			if(slot == null)				return;
			if(Item.Selected == null)		return;
			if(Time.time - pressTime <= 0.25f)
			{	
			}
			if(slot.ItemAdd(Item.Selected))
			{
				Item.Selected = null;
			}
			
			Item.ReturnSelected();
			Limbo.Hide();
		}

		/// <summary>
		/// Fills only inputs with no slot, so slots assigned in the inspector are kept.
		/// </summary>
		public static void Aquire(Component component, Slot slot)
		{
			if(component == null)			return;
			if(slot == null)				return;
			SlotInput[] inputs = component.GetComponentsInChildren<SlotInput>();
			foreach(SlotInput input in inputs)
			{
				if(input.slot == null)		input.slot = slot;
			}
		}
	}
}
