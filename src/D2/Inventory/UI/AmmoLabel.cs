/*
 * Shows the current weapon's ammo as clip over clip size, such as 4/6, refreshed every frame.
 */
using D2.Inventory.Itemized;
using UnityEngine;

namespace D2.Inventory.UI
{
    [AddComponentMenu ("D2/Inventory/UI/Current Ammo Label")]
    public class AmmoLabel : MonoBehaviour
    {
        private Weapon _weapon;

        public UILabel label;

        void Update()
        {   
            weapon = Weapon.Current;
            if (weapon == null)
                return;

            text = weapon.clip.ToString() + "/" + weapon.properties.clipSize.ToString();
        }

        public Weapon weapon
        {
            get { return _weapon; }
            set
            {
                if (_weapon == value) return;
                _weapon = value;

                // Dashes are written once when the weapon becomes null; Update then returns early
                // and leaves them in place.
                if (_weapon == null)
                    this.text = "----";
            }
        }

        public string text
        {
            set
            {
                // Without a label, the text is dropped.
                if (label == null) return;
                label.text = value;
            }
        }
    }
}
