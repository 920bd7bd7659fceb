/*
 * PlayMaker action that cycles Weapon.Current through Weapon.Available, wrapping at the end.
 */
using D2.Inventory.Itemized;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2"), Tooltip("Activates next available weapon from the equipped weapons")]
    public class NextEquipedWeapon : FsmStateAction
    {
        public override void OnEnter()
        {
            if (Weapon.Available.Count == 0)
            { Weapon.Current = null; }
            else
            {
                int index = 0;
                if (Weapon.Current != null)
                {
                    // With three weapons and the current one at index 2, the next index is 3 and
                    // wraps to 0. A current weapon that is not in the list gives -1, so the first
                    // weapon is chosen.
                    index = Weapon.Available.IndexOf(Weapon.Current);
                    index ++;
                    if (index >= Weapon.Available.Count)
                        index = 0;
                } 
                Weapon.Current = Weapon.Available[index];
            }

            Finish();
        }
    }
}
