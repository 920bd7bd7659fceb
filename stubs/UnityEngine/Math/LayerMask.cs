// Stand-in for UnityEngine's LayerMask (engine not available here): only the members the game calls.
using System;

namespace UnityEngine
{
	/// <summary>Bit mask of the 32 layers; layer names come from a fixed table of the project's layers.</summary>
	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		int m_Mask;

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "Player";
		}

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		/// <summary>Layer index of the name, or -1 when no layer has that name.</summary>
		public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);
	}
}
