/*
 * Ties child UIEnablers to this component's enabled state: OnEnable turns them on and OnDisable
 * turns them off. The static SetEnabled overloads flip enabled on every CraftButton under a
 * component, which is how Crafter shows or hides crafting from its ready flag.
 */
using UnityEngine;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Craft Button")]
	public class CraftButton : MonoBehaviour
	{
		public UIEnabler[] enablers = new UIEnabler[0];
		
		public static void SetEnabled( CraftButton[] array, bool enabled )
		{
			foreach (CraftButton item in array) {
				item.enabled = enabled;
			}
		}
		
		public static void SetEnabled( Component component, bool enabled )
		{
			if (component == null) {
				return;
			}
			SetEnabled( AquireChildren(component), enabled );
		}

		public static CraftButton[] AquireChildren( Component component )
		{
			return component.GetComponentsInChildren<CraftButton>();
		}
		
		void Awake ()
		{
			if (enablers.Length == 0) {
				enablers = UIEnabler.AquireChildren(this);
			}
		}
		
		void OnEnable()
		{
			UIEnabler.SetEnabled( enablers, true );
		}
		
		void OnDisable()
		{
			UIEnabler.SetEnabled( enablers, false );
		}		
		
	}
}
