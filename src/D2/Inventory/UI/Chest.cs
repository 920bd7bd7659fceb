/*
 * Makes a trigger-volume chest that holds a random list of items and publishes itself as the
 * shared Chest.Selected while a collider is inside it. Entering plays the door's "Open" tween and
 * sets Selected; leaving plays "Close" and clears Selected only if it still points here.
 * GenerateChildren shuffles every chest under a component and calls Generate on each, which
 * refills items from random blueprints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using D2.Inventory.Itemized;
using D2.Inventory.Blueprinting;

using Lornedor;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Items/Chest")]
	public class Chest : MonoBehaviour
	{
		/// <summary>
		/// Read by ChestReader, which copies this chest's items into its container while it is set.
		/// </summary>
		public static Chest Selected;
		public Vector2 itemRange = new Vector2( 1, 5 );
		public SimpleTween chestDoorTween;
		public List<Item> items = new List<Item>();
		
		Renderer[] renderers;
		Interpolation interpolation = new Interpolation(Interpolation.Type.EaseInCubic);
		/// <summary>
		/// When false, trigger events are ignored and OnEnable hides the renderers.
		/// </summary>
		bool _enabled = true;
		
		public static Chest[] AquireChildren( Component component )
		{
			return component.GetComponentsInChildren<Chest>();
		}
		
		public static void GenerateChildren( Component component )
		{
			List<Chest> list = new List<Chest>( AquireChildren(component) );
			if (list.Count == 0) {
				return;
			}
			Randomizations.Shuffle( list );
			int itemMax = list.Count;
			for (int i = 0; i < list.Count; i++) {
				if (i >= itemMax) {
					list[i]._enabled = false;
					continue;
				}
				list[i].Generate();
			}
		}
		
		void Awake()
		{
			if (chestDoorTween == null) {
				chestDoorTween = GetComponentInChildren<SimpleTween>();
			}
			renderers = eRenderer.AquireRenderers(this);
		}
		
		void OnTriggerEnter( Collider other )
		{
			if (!_enabled)
				return;
			Selected = this;
			if (chestDoorTween != null) {
				chestDoorTween.Execute("Open");
			}
		}
		
		void OnTriggerExit( Collider other )
		{
			if (!_enabled)
				return;
			if (chestDoorTween != null) {
				chestDoorTween.Execute("Close");
			}
			// Another chest may have been entered since, so only the selection this chest owns is
			// cleared.
			if (Selected != this) {
				return;
			}
			Selected = null;
		}
				
		void OnEnable()
		{
			eRenderer.Toggle(renderers, _enabled);
		}
		
		public void Generate()
		{
			_enabled = true;
			items.Clear();
			// The value drawn from itemRange is floored to a count of attempts: a draw of 3.7
			// gives 3, and null blueprints can leave fewer items.
			int length = Mathf.FloorToInt( Randomize.Float( itemRange ) );
			for (int i = 0; i < length; i++) {
				Item item = RandomItem();
				if (item == null) {
					continue;
				}
				items.Add( item );
			}
		}
		
		Item RandomItem()
		{
			Blueprint blueprint = Blueprints.Random();
			if (blueprint == null)
				return null;
			return blueprint.CreateItem();
		}
		
	}
}	
