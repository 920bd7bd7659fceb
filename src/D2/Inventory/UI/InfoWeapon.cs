/*
 * Weapon version of Info that also fills the stat labels; items that are not a Weapon leave the
 * display untouched, title included.
 */
using UnityEngine;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/Info/Weapon")]
	public class InfoWeapon : Info
	{

		public UILabel upgradecost;
		public UILabel damage;
		public UILabel rateOfFire;
		public UILabel accuracy;
		public UILabel range;
		public UILabel reload;
		public UILabel clipSize;
		public UILabel luck;
		
		public override void Refresh()
		{
			if (item == null) {
				return;
			}
			if (! (item is Weapon) ) {
				return;
			}
			Weapon weapon = (Weapon)item;
			titleText = weapon.blueprint.title;
			descriptionText = weapon.blueprint.description;
			iconItem = weapon;
			if (upgradecost != null) {
				upgradecost.text = weapon.properties.upgradeCost.ToString();
			}
			if (damage != null) {
				// Damage x and y are shown as a whole-number range such as "10-15".
				damage.text = weapon.properties.damage.x.ToString("N0")+"-"+weapon.properties.damage.y.ToString("N0");
			}
			if (rateOfFire != null) {
				// fireDelay is the seconds between shots, so 0.1 gives 10 shots a second, shown as
				// 600 rpm.
				rateOfFire.text = ((1f / weapon.properties.fireDelay)*60).ToString("N0") + " rpm";
			}
			if (accuracy != null) {
				// Accuracy is shown as a percentage of 1, so 0.85 reads "85 %".
				accuracy.text = (weapon.properties.accuracy * 100).ToString("N0") + " %";
			}
			if (range != null) {
				range.text = weapon.properties.range.ToString();
			}
			if (reload != null) {
				reload.text = weapon.properties.reloadTime.ToString("N1") + " sec";
			}
			if (clipSize != null) {
				clipSize.text = weapon.properties.clipSize.ToString();
			}
			if (luck != null) {
				luck.text = weapon.properties.luck.ToString();
			}
		}
	}
}
