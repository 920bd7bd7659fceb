/*
 * Fires the FSM event on a click only when it comes within 0.25 s of the press; a press at 10.0
 * followed by a click at 10.3 is ignored.
 */
using UnityEngine;
using D2.Inventory.Itemized;

using Lornedor;
using Lornedor.Playmaker;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/Info/Responder")]
	public class InfoResponder : FSM_Event
	{
		const float timeRequired = 0.25f;
		float pressTime;
		
		void OnPress( bool thisDown )
		{
			if (!thisDown) {
				return;
			}
			pressTime = Time.time;
		}
		
		void OnClick()
		{
			if (Time.time - pressTime > timeRequired) {
				return;
			}
			Trigger();
		}
		
	}
}
