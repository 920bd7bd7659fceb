using UnityEngine;
using System.Collections.Generic;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// Remembers the on / off state of a set of components and switches them: Save records it,
	/// Disable turns everything off, DisableMinimum only hides, Restore puts back what was saved.
	/// A plain map passes each call on to the maps added to it.
	/// </summary>
	public class Map
	{
		private List<Map> maps = new List<Map>();
		
		public void Add (Map map)
		{
			maps.Add(map);
		}
		
		public virtual void Save ()
		{
			foreach (Map map in maps) map.Save();
		}
		
		public virtual void Restore ()
		{
			foreach (Map map in maps) map.Restore();
		}
		
		public virtual void Disable ()
		{
			foreach (Map map in maps) map.Disable();
		}
		
		public virtual void DisableMinimum ()
		{
			foreach (Map map in maps) map.DisableMinimum();
		}
	}
	
	/// <summary>
	/// A map over every component of one kind on the owner and its children, inactive ones
	/// included, found when the map is built. DisableMinimum leaves them alone unless a kind says
	/// otherwise.
	/// </summary>
	public abstract class ComponentMap<T> : Map where T : Component
	{
		protected T[] objects;
		private bool[] states;
		
		protected ComponentMap (Component owner)
		{
			objects = owner.GetComponentsInChildren<T>(true);
			states = new bool[objects.Length];
		}
		
		protected abstract bool GetState (T obj);
		
		protected abstract void SetState (T obj, bool state);
		
		public override void Save ()
		{
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i] != null) states[i] = GetState(objects[i]);
			}
		}
		
		public override void Restore ()
		{
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i] != null) SetState(objects[i], states[i]);
			}
		}
		
		public override void Disable ()
		{
			foreach (T obj in objects)
			{
				if (obj != null) SetState(obj, false);
			}
		}
		
		public override void DisableMinimum ()
		{
		}
	}
}
