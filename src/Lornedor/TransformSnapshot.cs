using UnityEngine;

namespace Lornedor
{
	/// <summary>
	/// A saved pose of a transform and the parent it had, taken and put back by the Save and
	/// Restore transform extensions; the pose is held in the space given when it is made.
	/// </summary>
	public class TransformSnapshot
	{
		public Transform parent;
		
		internal Space space;
		internal Vector3 position;
		internal Quaternion rotation;
		internal Vector3 scale;
		
		public TransformSnapshot (Space space)
		{
			this.space = space;
		}
	}
}
