using System.Collections.Generic;

namespace Lornedor
{
	/// <summary>
	/// Random picks from and random orders of lists.
	/// </summary>
	public static class Randomizations
	{
		/// <summary>
		/// Shuffles the list in place, every order being equally likely.
		/// </summary>
		public static void Shuffle<T> (this List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Randomize.Integer(i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
		}
		
		/// <summary>
		/// A random element, or null (the default) when the list is empty.
		/// </summary>
		public static T Random<T> (IList<T> list)
		{
			if (list.Count == 0) return default(T);
			return list[Randomize.Integer(list.Count)];
		}
	}
}
