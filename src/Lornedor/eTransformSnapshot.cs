using UnityEngine;

namespace Lornedor
{
	/// <summary>
	/// Saves a transform's pose into a snapshot and puts it back.
	/// </summary>
	public static class eTransformSnapshot
	{
		/// <summary>
		/// Records the parent, the position and rotation in the snapshot's space, and the local scale.
		/// </summary>
		public static void Save (this Transform source, TransformSnapshot snapshot)
		{
			snapshot.parent = source.parent;
			snapshot.scale = source.localScale;
			
			if (snapshot.space == Space.Self)
			{
				snapshot.position = source.localPosition;
				snapshot.rotation = source.localRotation;
			}
			else
			{
				snapshot.position = source.position;
				snapshot.rotation = source.rotation;
			}
		}
		
		/// <summary>
		/// Puts back the saved pose; the parent is left as it is, so a local snapshot applies under
		/// whatever parent the transform has now.
		/// </summary>
		public static void Restore (this Transform source, TransformSnapshot snapshot)
		{
			source.localScale = snapshot.scale;
			
			if (snapshot.space == Space.Self)
			{
				source.localPosition = snapshot.position;
				source.localRotation = snapshot.rotation;
			}
			else
			{
				source.position = snapshot.position;
				source.rotation = snapshot.rotation;
			}
		}
	}
}
