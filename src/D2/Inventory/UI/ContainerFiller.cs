/*
 * Inspector test tool: ticking insert creates one item from blueprint, sets its stack amount to
 * stackSize when it is stackable, and adds it to the container. Insert is then cleared, so each
 * tick adds a single item.
 */
using UnityEngine;

using D2.Inventory.Itemized;
using D2.Inventory.Blueprinting;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Testing/Container Filler")]
	public class ContainerFiller: MonoBehaviour
	{
		public Container container;
		public Blueprint blueprint;
		public bool insert;
		public int stackSize = 1;
		
		void Awake()
		{
			container = container != null ? container : GetComponentInChildren<Container>();
		}
		
		void Update()
		{
			if (container == null) {
				return;
			}
			if (!insert) {
				return;
			}
			if (blueprint == null) {
				return;
			}
			insert = false;
			Item item = blueprint.CreateItem();
			if (item is StackableItem) {
				((StackableItem)item).amount = stackSize;
			}
			container.ItemAdd( item );
		}
		
	}
}
