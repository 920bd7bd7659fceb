/*
 * Loads every GoreObject asset under the Resources folder named by ResourcePath once, in the
 * static constructor, and groups them by their reported type. Random picks one asset of a type,
 * RetrieveRandom asks that asset for an instance, and Precache warms each asset at most once.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;
using Lornedor;

namespace D2.Gore
{
	public class CachedGore
	{
		/// <summary>
		/// Read only by the static constructor, so changing it later reloads nothing.
		/// </summary>
		public static string ResourcePath = "Gore";
		
		public static Dictionary<GoreType, List<GoreObject>> TypesTable = new Dictionary<GoreType, List<GoreObject>>();
		
		public static GoreObject[] Available = new GoreObject[0];

		static bool precached = false;
		
		static CachedGore()
		{
			Available = Resources
				.LoadAll(ResourcePath, typeof(GoreObject))
				.Cast<GoreObject>()
				.ToArray();
				
			foreach (var ent in Available)
			{
				if (!TypesTable.ContainsKey(ent.type))
					TypesTable.Add(ent.type, new List<GoreObject>());
				
				TypesTable[ent.type].Add(ent);
			}
			
			Precache();
		}
		
		public static GoreObject Random(GoreType type)
		{
			if (Available.Length == 0)
				return null;
			
			// A type becomes a key only when an asset of it is added, so any listed type has a
			// non-empty list.
			if (!TypesTable.ContainsKey(type))
				return null;
			
			return TypesTable[type][Randomize.Integer(TypesTable[type].Count)];
		}
		
		public static GoreObject RetrieveRandom(GoreType type)
		{
			var pick = Random(type);
			
			if (pick == null)
				return null;
			
			return (GoreObject)pick.Retrieve();
		}
		
		public static void Precache()
		{
			if (precached)
				return;
			
			precached = true;
			
			foreach (var asset in Available)
				asset.Precache();
		}
	}
}
