using UnityEngine;
using System.Collections.Generic;

namespace Lornedor.Timers
{
	/// <summary>
	/// A numbered clock that timers read; Layer returns the same layer for the same number. Every
	/// layer follows the game time, so it slows and pauses with Time.timeScale.
	/// </summary>
	public class TimeLayer
	{
		private static Dictionary<int, TimeLayer> Layers = new Dictionary<int, TimeLayer>();
		
		public static TimeLayer Layer (int index)
		{
			TimeLayer layer;
			if (!Layers.TryGetValue(index, out layer))
			{
				layer = new TimeLayer();
				Layers.Add(index, layer);
			}
			return layer;
		}
		
		public float time
		{
			get
			{
				return Time.time;
			}
		}
	}
}
