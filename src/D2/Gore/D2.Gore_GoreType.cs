namespace D2.Gore
{
	/// <summary>
	/// Kinds of gore effect; Spark sits alongside the three blood kinds.
	/// </summary>
	public enum GoreType
	{
		Puddle,
		Fountain,
		Squirt,
		Spark
	}
}
