/*
 * Fills a sprite by progress from the current level's XP threshold toward the next one.
 */
using UnityEngine;
using D2;
using Lornedor;

[AddComponentMenu("Scripts/ExperienceMeter")]
public class ExperienceMeter : NGUI_FilledSprite
{
    void Update()
    {
        int level           = Progression.Level;
        int xpAtLevel       = Progression.XPForLevel(level);
        int xpForNextLevel  = Progression.XPForLevel(level + 1);
        // Thresholds 1000 and 1500 with 1250 XP give delta 0.5.
        delta = Mathf.Clamp01(((float)(Progression.XP - xpAtLevel) / (float)(xpForNextLevel - xpAtLevel)));
    }
}
