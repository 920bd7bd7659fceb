/*
 * Static player progression. XP is kept between 0 and XPMax. Level is derived from it through an
 * ease-in sine curve scaled to 0..LevelMax, and the level setter and XPForLevel map back with the
 * reverse curve.
 */
using UnityEngine;
using Lornedor;

namespace D2
{
	public class Progression
	{
        public static int LevelMax = 20;
		public static int XPMax = 8000;
		
		public static int Level
		{
			get
			{
				float value 	=  Mathf.Clamp01((float)XP/(float)XPMax);
				float value_interped = Interpolation.EaseInSine(0,1,value);
				// Floor means a level counts only once its threshold is passed. A curved fraction
				// of 0.5 gives Floor(Lerp(0, 20, 0.5)) = level 10.
				return Mathf.FloorToInt(Mathf.Lerp(0, LevelMax, value_interped));
			}
			set
			{
				float level = Mathf.Clamp01((float)value/(float)LevelMax);
				float value_interped = Interpolation.EasInSineR(level);
				// Rounding up gives XP that reaches the level, not just short of it.
				XP = Mathf.CeilToInt(Mathf.Lerp(0, XPMax, value_interped));
			}
		}
        public static int XPForLevel(int level)
        {
            float value = Mathf.Clamp01((float)level/(float)LevelMax);
            float value_interped = Interpolation.EasInSineR(value);
            return Mathf.CeilToInt(Mathf.Lerp(0, XPMax, value_interped));
        }
		
		static int _XP = 0;
		public static int XP
		{
			get { return _XP; }
			set { _XP = Mathf.Clamp(value, 0, XPMax); }
		}
	}
}
