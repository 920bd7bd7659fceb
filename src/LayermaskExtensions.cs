using System.Collections.Generic;
using UnityEngine;

public static class LayermaskExtensions {
	/// <summary>
	/// Determines whether a LayerMask contains a specific layer.
	/// </summary>
	/// <returns><c>true</c>, if layer was contained, <c>false</c> otherwise.</returns>
	/// <param name="source">Source.</param>
	/// <param name="layer">Layer.</param>
	public static bool HasLayer (this LayerMask source, int layer) {
		// A layer outside 0 to 31 shifts modulo 32, since C# masks an int shift count.
		return ((source.value & (1 << layer)) != 0);
	}
	
	/// <summary>
	/// Add the specified layers to layermask.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="layers">Layers.</param>
	public static LayerMask Add (this LayerMask source, params int[] layers) {
		int layermask = ((int)source);
		foreach (int layer in layers) {
			// Layers already in the mask are skipped; OR-ing them again would leave the mask the
			// same.
			if (!source.HasLayer (layer))
				layermask |= 1 << layer;
		}
		
		return ((LayerMask)layermask);
	}

	/// <summary>
	/// Combines this layermask with another.
	/// </summary>
	/// <returns>The combined layermask.</returns>
	/// <param name="source">Source.</param>
	/// <param name="target">Target.</param>
	public static LayerMask Combine (this LayerMask source, LayerMask target) {
		return source.Add (target.Layers ());
	}

	/// <summary>
	/// Returns a list of layers this layermask has.
	/// </summary>
	/// <returns>A list of integers that are layers of this layermask.</returns>
	/// <param name="source">Source.</param>
	public static int[] Layers (this LayerMask source) {
		List<int> layers = new List<int> ();
		// Checks all 32 bits; a mask of -1 gives every layer 0 to 31.
		for (int i = 0; i < 32; i++) {
			if (source.HasLayer (i))
				layers.Add (i);
		}
		
		return layers.ToArray ();
	}
}
