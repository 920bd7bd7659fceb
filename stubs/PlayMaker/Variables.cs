// Stand-in for HutongGames.PlayMaker's variables, events and helpers (plug-in not available here): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Base of the action variables; UseVariable with no value set is a "none" variable.
	/// </summary>
	public abstract class NamedVariable
	{
		public bool UseVariable;

		internal NamedVariable Copy (Dictionary<object, object> map)
		{
			object copy;
			if (!map.TryGetValue(this, out copy)) map[this] = copy = MemberwiseClone();
			return (NamedVariable)copy;
		}
	}

	/// <summary>
	/// A variable holding one value of type T.
	/// </summary>
	public abstract class NamedVariable<T> : NamedVariable
	{
		public T Value { get; set; }
	}

	public class FsmBool : NamedVariable<bool>
	{
		public static implicit operator FsmBool (bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmFloat : NamedVariable<float>
	{
		public static implicit operator FsmFloat (float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmInt : NamedVariable<int>
	{
		public static implicit operator FsmInt (int value) { return new FsmInt { Value = value }; }
	}

	public class FsmString : NamedVariable<string>
	{
		public static implicit operator FsmString (string value) { return new FsmString { Value = value }; }
	}

	public class FsmVector3 : NamedVariable<Vector3>
	{
		public static implicit operator FsmVector3 (Vector3 value) { return new FsmVector3 { Value = value }; }
	}

	public class FsmColor : NamedVariable<Color>
	{
		public static implicit operator FsmColor (Color value) { return new FsmColor { Value = value }; }
	}

	public class FsmGameObject : NamedVariable<GameObject>
	{
		public static implicit operator FsmGameObject (GameObject value) { return new FsmGameObject { Value = value }; }
	}

	/// <summary>
	/// A named event; a state's transition for that name is followed when it is sent.
	/// </summary>
	public class FsmEvent
	{
		public FsmEvent (string name) { Name = name; }

		public string Name { get; private set; }
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject,
	}

	/// <summary>
	/// A target object: the FSM's owner, or the given GameObject.
	/// </summary>
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject;
	}

	public static class ActionHelpers
	{
		/// <summary>
		/// The mask of the listed layers (inverted if asked); an empty result means every layer.
		/// </summary>
		public static int LayerArrayToLayerMask (FsmInt[] layers, bool invert)
		{
			int mask = 0;
			if (layers != null) foreach (FsmInt layer in layers) mask |= 1 << layer.Value;
			if (invert) mask = ~mask;
			return mask == 0 ? -1 : mask;
		}
	}
}
