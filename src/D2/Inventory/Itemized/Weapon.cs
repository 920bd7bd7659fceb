/*
 * Runtime weapon whose properties are rebuilt from its blueprint whenever quality, upgrade level
 * or mods change. Apply copies the base stats, applies one quality modifier and one upgrade
 * modifier, then every WeaponModifier under each installed mod. Because modifiers roll random
 * factors, each rebuild can produce different values. Available and Current are shared with the
 * weapon-cycling PlayMaker action and the ammo label.
 */
using System.Collections.Generic;
using D2.Inventory.Blueprinting;
using D2.Inventory.WeaponModifiers;
using UnityEngine;

namespace D2.Inventory.Itemized
{
    public class Weapon : Item, ConditionedItem, ModableItem, UpgradableItem
    {
        public static List<Weapon> Available = new List<Weapon>();
        public static Weapon Current = null;

        public int clip = 0;
        public Blueprinting.Weapon.Properties properties = new Blueprinting.Weapon.Properties();
        
        private int qualityLevel;
        private int upgradeLevel;
        private List<Blueprinting.ModRecipe> mods = new List<Blueprinting.ModRecipe>();
        
        /// <summary>
        /// The first Apply runs with quality and upgrade both 0, and the clip starts full at the
        /// resulting clipSize; later rebuilds leave clip as it is.
        /// </summary>
        public Weapon(Blueprint blueprint)
            : base(blueprint)
        {
            Apply();
            clip = properties.clipSize;
        }

        public int index { get { return blueprint == null ? -1 : ((Blueprinting.Weapon) blueprint).index; } }

        public void Apply()
        {
            Blueprinting.Weapon b = (Blueprinting.Weapon) blueprint;

            properties = b.baseProperties.Copy();
            // Levels are clamped to the last entry: with three quality levels and qualityLevel 5,
            // Min(5, 2) picks index 2.
            if (b.qualityLevels.Count > 0) b.qualityLevels[Mathf.Min(qualityLevel, b.qualityLevels.Count - 1)].modifier.Apply(properties);
            if (b.upgradeLevels.Count > 0) b.upgradeLevels[Mathf.Min(upgradeLevel, b.upgradeLevels.Count - 1)].Apply(properties);

            foreach (Blueprinting.ModRecipe m in mods)
            {
                var modifiers = m.GetComponentsInChildren<WeaponModifier>();
                foreach (var modifier in modifiers)
                    modifier.Apply(this);
            }
        }

        public int quality
        {
            get { return qualityLevel; }
            set
            {
                if (qualityLevel == value) return;
                qualityLevel = value;

                Apply();
            }
        }

        public int upgrade
        {
            get { return upgradeLevel; }
            set
            {
                if (upgradeLevel == value) return;
                upgradeLevel = value;

                Apply();
            }
        }
        
        public int modsMax { get { return properties.slots; } }
        
        public int modsCount { get { return mods.Count; } }

        public Blueprinting.ModRecipe[] modsList { get { return mods.ToArray(); } }

        public void ModsAdd(Blueprinting.ModRecipe mod)
        {
            // The limit is the current slots stat, so once every slot is used a new mod is
            // silently ignored.
            if (modsCount >= modsMax) return;
            
            mods.Add(mod);

            Apply();
        }

        public void ModsRemove(int index)
        {
            if (mods.Count <= index) return;

            mods.RemoveAt(index);

            Apply();
        }
    }
}
