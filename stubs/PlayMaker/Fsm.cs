// Stand-in for HutongGames.PlayMaker's Fsm, FsmState and FsmStateAction (plug-in not available here): only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A state machine: named states of actions, with event transitions, run by its PlayMakerFSM.
	/// </summary>
	public class Fsm
	{
		private readonly List<FsmState> states = new List<FsmState>();
		private FsmState active;
		private int entries;
		private bool finishedSent;
		internal PlayMakerFSM owner;

		/// <summary>Stand-in only: the state entered on Start (the first state added by default).</summary>
		public string StartState;

		public RaycastHit RaycastHitInfo;

		/// <summary>Stand-in only: the name of the current state, null before Start.</summary>
		public string ActiveStateName { get { return active == null ? null : active.name; } }

		public GameObject GameObject { get { return owner == null ? null : owner.gameObject; } }

		/// <summary>Stand-in only: adds a state running the given actions in order.</summary>
		public FsmState AddState (string name, params FsmStateAction[] actions)
		{
			FsmState state = new FsmState { name = name };
			foreach (FsmStateAction action in actions)
			{
				action.fsm = this;
				state.actions.Add(action);
			}
			states.Add(state);
			if (StartState == null) StartState = name;
			return state;
		}

		public GameObject GetOwnerDefaultTarget (FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null || ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner) return GameObject;
			return ownerDefault.GameObject == null ? null : ownerDefault.GameObject.Value;
		}

		/// <summary>
		/// Follows the current state's transition for the event; null or an event without a transition is ignored.
		/// </summary>
		public void Event (FsmEvent fsmEvent)
		{
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		internal void Event (string eventName)
		{
			string target;
			if (active != null && active.transitions.TryGetValue(eventName, out target)) Enter(target);
		}

		internal void Start ()
		{
			if (StartState != null) Enter(StartState);
		}

		private void Enter (string name)
		{
			FsmState state = states.FirstOrDefault(s => s.name == name);
			if (state == null) return;
			if (active != null) foreach (FsmStateAction action in active.actions) action.OnExit();
			active = state;
			finishedSent = false;
			int entry = ++entries;
			foreach (FsmStateAction action in state.actions) action.Prepare(this);
			foreach (FsmStateAction action in state.actions)
			{
				action.OnEnter();
				if (entry != entries) return;
			}
			CheckFinished();
		}

		/// <summary>
		/// Runs OnUpdate (late: OnLateUpdate) of the current state's unfinished actions, stopping if one changes state.
		/// </summary>
		internal void Tick (bool late)
		{
			if (active == null) return;
			int entry = entries;
			foreach (FsmStateAction action in active.actions)
			{
				if (action.finished) continue;
				if (late) action.OnLateUpdate();
				else action.OnUpdate();
				if (entry != entries) return;
			}
			CheckFinished();
		}

		/// <summary>
		/// Sends FINISHED once when every action of the current state has finished.
		/// </summary>
		private void CheckFinished ()
		{
			if (finishedSent || !active.actions.All(a => a.finished)) return;
			finishedSent = true;
			Event("FINISHED");
		}

		/// <summary>
		/// Fills this machine with copies of another's states (for an instantiated PlayMakerFSM); shared variables stay shared.
		/// </summary>
		internal void CopyFrom (Fsm source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			foreach (FsmState state in source.states)
			{
				FsmState copy = AddState(state.name, state.actions.Select(a => a.Copy(map)).ToArray());
				foreach (KeyValuePair<string, string> t in state.transitions) copy.AddTransition(t.Key, t.Value);
			}
			StartState = source.StartState;
		}
	}

	/// <summary>
	/// A named state: its actions and its transitions (event name to state name).
	/// </summary>
	public class FsmState
	{
		internal string name;
		internal readonly List<FsmStateAction> actions = new List<FsmStateAction>();
		internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

		/// <summary>Stand-in only: on the event, go to the named state.</summary>
		public FsmState AddTransition (string eventName, string toState)
		{
			transitions[eventName] = toState;
			return this;
		}
	}

	/// <summary>
	/// Base of the actions a state runs.
	/// </summary>
	public abstract class FsmStateAction
	{
		internal Fsm fsm;
		internal bool finished;

		public Fsm Fsm { get { return fsm; } }

		public virtual void Reset () { }

		public virtual void OnEnter () { }

		public virtual void OnUpdate () { }

		public virtual void OnLateUpdate () { }

		public virtual void OnExit () { }

		public void Finish () { finished = true; }

		/// <summary>
		/// On entering: a variable field left null becomes a "none" variable and a null variable array an empty one.
		/// </summary>
		internal void Prepare (Fsm owner)
		{
			fsm = owner;
			finished = false;
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = f.FieldType;
				if (f.GetValue(this) != null) continue;
				if (typeof(NamedVariable).IsAssignableFrom(type) && !type.IsAbstract)
				{
					NamedVariable none = (NamedVariable)Activator.CreateInstance(type);
					none.UseVariable = true;
					f.SetValue(this, none);
				}
				else if (type.IsArray && typeof(NamedVariable).IsAssignableFrom(type.GetElementType())) f.SetValue(this, Array.CreateInstance(type.GetElementType(), 0));
			}
		}

		internal FsmStateAction Copy (Dictionary<object, object> map)
		{
			FsmStateAction copy = (FsmStateAction)MemberwiseClone();
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = f.GetValue(this);
				if (value is NamedVariable variable) f.SetValue(copy, variable.Copy(map));
				else if (value is NamedVariable[] array)
				{
					Array items = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++) items.SetValue(array[i] == null ? null : array[i].Copy(map), i);
					f.SetValue(copy, items);
				}
			}
			return copy;
		}
	}
}
