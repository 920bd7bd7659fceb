/*
 * Weapon template holding base stats plus per-quality and per-upgrade modifiers, which
 * Itemized.Weapon applies to a copy of baseProperties. Each Modifier keeps a Vector2 per stat and
 * multiplies that stat by a factor that Randomize.Float draws from it, so two weapons from one
 * blueprint can differ. maxQuality reports how many quality levels exist, and Itemized.CraftRecipe
 * uses it as the range for a rolled quality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Inventory/Items/Weapon")]
    public class Weapon : Blueprint, Conditioned
    {
        public int index;
        
        public Properties baseProperties = new Properties();

        /// <summary>
        /// Indexed by an item's quality level; a level past the end uses the last entry.
        /// </summary>
        public List<QualityLevel> qualityLevels = new List<QualityLevel>();

        /// <summary>
        /// Indexed by an item's upgrade level, clamped the same way.
        /// </summary>
        public List<Modifier> upgradeLevels = new List<Modifier>();

        public override BlueprintType type
        { get { return BlueprintType.Weapon; } }

        public int maxQuality
        {
            get { return qualityLevels.Count; }
        }
        
        public override Itemized.Item CreateItem()
        {
            return new Itemized.Weapon(this);
        }

        [Serializable]
        public class Properties
        {
            public int upgradeCost = 1;
            public Vector2 damage = new Vector2(1f, 2f);
            public float fireDelay = 0.10f;
            public float accuracy = 0.20f;
            public float range = 100f;
            public float reloadTime = 1f;
            public int clipSize = 6;
            public int slots = 1;
            public float luck = 0.10f;
    
            /// <summary>
            /// Returns a new Properties with the same values, so modifiers change the copy and
            /// never the blueprint's baseProperties; damage is a struct and is copied by value.
            /// </summary>
            public Properties Copy()
            { return new Properties() { upgradeCost = upgradeCost, damage = damage, fireDelay = fireDelay, accuracy = accuracy, range = range, reloadTime = reloadTime, clipSize = clipSize, slots = slots, luck = luck }; }
        }

        [Serializable]
        public class Modifier
        {
            public Vector2 upgradeCost = Vector2.one;
            public Vector2 damage = Vector2.one;
            public Vector2 fireDelay = Vector2.one;
            public Vector2 accuracy = Vector2.one;
            public Vector2 range = Vector2.one;
            public Vector2 reloadTime = Vector2.one;
            public Vector2 clipSize = Vector2.one;
            public Vector2 slots = Vector2.one;
            public Vector2 luck = Vector2.one;

            /// <summary>
            /// Integer stats are multiplied and then rounded with Mathf.RoundToInt: clipSize 6 with
            /// a factor of 1.3 gives 7.8, which is stored as 8. Damage scales both ends of its
            /// range, so (1, 2) times 1.5 becomes (1.5, 3).
            /// </summary>
            public void Apply(Properties p)
            {
                p.upgradeCost = Mathf.RoundToInt(p.upgradeCost * Lornedor.Randomize.Float(upgradeCost));
                p.damage *= Lornedor.Randomize.Float(damage);
                p.fireDelay *= Lornedor.Randomize.Float(fireDelay);
                p.accuracy *= Lornedor.Randomize.Float(accuracy);
                p.range *= Lornedor.Randomize.Float(range);
                p.reloadTime *= Lornedor.Randomize.Float(reloadTime);
                p.luck *= Lornedor.Randomize.Float(luck);
                p.clipSize = Mathf.RoundToInt(p.clipSize * Lornedor.Randomize.Float(clipSize));
                p.slots = Mathf.RoundToInt(p.slots * Lornedor.Randomize.Float(slots));
            }
        }
        
        [Serializable]
        public class QualityLevel
        {
            public float quality = 0.5f;
            public Modifier modifier = new Modifier();
        }
    }
}
