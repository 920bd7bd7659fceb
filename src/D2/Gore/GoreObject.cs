using UnityEngine;
using Lornedor.Caches;

namespace D2.Gore
{
	/// <summary>
	/// Kinds of gore effect; Spark sits alongside the three blood kinds.
	/// Keys for CachedGore.TypesTable, and each GoreObject subclass reports one of them.
	/// </summary>
	public enum GoreType
	{
		Puddle,
		Spark,
		Squirt,
		Fountain
	}

	public abstract class GoreObject : CachedObject
	{
		public abstract GoreType type { get; }
	}
}
