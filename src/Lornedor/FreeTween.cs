/*
 * Runs simple tweens from a single scene component. FreeTween.Add hands an Agent to the singleton.
 * An agent with a delay waits in delayedAgents until the delay reports done; then its tween is
 * begun and it joins activeAgents. Each frame an active agent reads its tween's progress and
 * passes it through the optional Interpolation. The result goes to every target, which lerps a
 * transform's position, Euler angles or scale between stored start and end values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lornedor
{
	[AddComponentMenu("Lornedor/Tween/Free Tween")]
	public class FreeTween : MonoBehaviour
	{
		// Delay utils
		public abstract class Delay
		{
			public delegate bool UpdateDelegate();
			public UpdateDelegate updateDelegate;
			
			public virtual void Begin(){}
			public virtual void End(){}
		}
		
		/// <summary>
		/// Elapses once Time.time has advanced by seconds since Begin. A zero or negative length
		/// elapses on the first poll.
		/// </summary>
		public class TimeDelay : Delay
		{
			public TimeDelay(float seconds)
			{
				this.seconds = seconds;
				this.updateDelegate = this.Update;
			}
			
			public override void Begin()
			{
				this.timeSample = Time.time;
			}
			
			public bool Update()
			{
				return Time.time - this.timeSample >= seconds;
			}
			
			private float timeSample;
			private float seconds;
		}
		
		// Tween utils
		public abstract class Tween
		{
			public delegate float UpdateDelegate();
			public UpdateDelegate updateDelegate;
			
			public virtual void Begin(){}
			public virtual void End(){}
		}
		
		public class TimedTween : Tween
		{
			public TimedTween(float seconds)
			{
				this.seconds = seconds;
				this.updateDelegate = this.Update;
			}
			
			public override void Begin()
			{
				this.timeSample = Time.time;
			}
			
			/// <summary>
			/// Progress is linear over seconds: with seconds 2 and 0.5 s elapsed it is 0.25, and
			/// after 3 s it is clamped to 1. A zero length returns 1 straight away instead of
			/// dividing by zero.
			/// </summary>
			public float Update()
			{
				if(this.seconds == 0f) return 1f;
				return Mathf.Clamp01((Time.time - this.timeSample) / this.seconds);
			}
			
			private float timeSample;
			private float seconds;
		}
		
		// Target utils
		public abstract class Target
		{
			public abstract void ApplyTween(float delta);
		}
		
		public abstract class TransformTarget : Target
		{
			public Transform target;
			public Space space;
			
			public TransformTarget(Transform target, Space space)
			{
				this.target = target;
				this.space = space;
			}
			
			/// <summary>
			/// Subclasses copy the transform's present value into end when end is true, and into
			/// start otherwise.
			/// </summary>
			public virtual void SetCurrentTo(bool end)
			{
				
			}
		}
		
		public class TransformPosition : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformPosition(Transform target, Space space) : base(target, space){}
			
			public override void ApplyTween(float delta)
			{
				switch(this.space)
				{
				case Space.Self:
					target.localPosition = Vector3.Lerp(this.start, this.end, delta);
					break;
				case Space.World:
					target.position = Vector3.Lerp(this.start, this.end, delta);
					break;
				}
			}
				
			public override void SetCurrentTo (bool end)
			{
				Vector3 to = this.space == Space.Self ? target.localPosition : target.position;
				
				if(end)	this.end = to;
				else	this.start = to;
			}
		}
		
		public class TransformEuler : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformEuler(Transform target, Space space) : base(target, space){}
			
			/// <summary>
			/// Angles are lerped component by component. Going from 350 to 10 degrees on one axis
			/// therefore sweeps back through 180 rather than across the 20 degrees between them.
			/// </summary>
			public override void ApplyTween(float delta)
			{
				switch(this.space)
				{
				case Space.Self:
					target.localEulerAngles = Vector3.Lerp(this.start, this.end, delta);
					break;
				case Space.World:
					target.eulerAngles = Vector3.Lerp(this.start, this.end, delta);
					break;
				}
			}
			
			public override void SetCurrentTo (bool end)
			{
				Vector3 to = this.space == Space.Self ? target.localEulerAngles : target.eulerAngles;
				
				if(end)	this.end = to;
				else	this.start = to;
			}
		}
		
		public class TransformScale : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformScale(Transform target, Space space) : base(target, space){}
			
			/// <summary>
			/// Scale is always local, whatever space is set.
			/// </summary>
			public override void ApplyTween(float delta)
			{
				target.localScale = Vector3.Lerp(this.start, this.end, delta);
			}
			
			public override void SetCurrentTo (bool end)
			{
				Vector3 to = target.localScale;
				
				if(end)	this.end = to;
				else	this.start = to;
			}
		}
		
		// Tween agents
		public class Agent
		{
			public Delay delay;
			public Tween tween;
			public Interpolation interpolation;
			public List<Target> targets = new List<Target>();
		}
		
		#region Singleton
		private static FreeTween _Singleton = null;
		/// <summary>
		/// Uses an existing FreeTween in the scene if there is one, and otherwise creates a
		/// GameObject to host one.
		/// </summary>
		public static FreeTween Singleton
		{
			get
			{
				if(_Singleton == null)
				{
					_Singleton = UnityEngine.Object.FindObjectOfType(typeof(FreeTween)) as FreeTween;
					if(_Singleton == null)
                    {
                        _Singleton = new GameObject("FreeTween Daemon").AddComponent<FreeTween>();
                    }
				}
				return _Singleton;
			}
		}
		#endregion

		#region Static Add Interface
		public static void Add (Agent agent)
		{
			if(agent == null) return;
			Singleton.AddAgent(agent);
		}
		#endregion



		#region MonoBehaviour
		public List<FreeTween.Agent> delayedAgents = new List<Agent>();
		public List<FreeTween.Agent> activeAgents = new List<Agent>();
		
		void Update()
		{
			// Both lists are walked backwards so that RemoveAt does not skip the next entry.
			for(int i = this.delayedAgents.Count - 1; i >= 0; --i)
			{
				if(this.delayedAgents[i].delay.updateDelegate()) // move to active
				{
					this.delayedAgents[i].delay.End();
					// An agent moved here is appended to activeAgents before the loop below runs,
					// so it gets its first tween update in this same frame.
					this.AddActiveAgent(this.delayedAgents[i]);
					
					this.delayedAgents.RemoveAt(i);
				}
			}
			
			for(int i = this.activeAgents.Count - 1; i >= 0; --i)
			{
				float tweenDelta = this.activeAgents[i].tween.updateDelegate();
				float deltaInter = this.activeAgents[i].interpolation != null ? this.activeAgents[i].interpolation.Evaluate01(tweenDelta) : tweenDelta;
					
				foreach(Target t in this.activeAgents[i].targets)
				{
					t.ApplyTween(deltaInter);
				}
				
				// Completion tests the raw progress, not the interpolated value. The targets have
				// already been given this frame's value.
				if(tweenDelta >= 1f)
				{
					this.activeAgents[i].tween.End();
					this.activeAgents.RemoveAt(i);
				}
			}
		}
		
		void OnDestroy()
		{
			delayedAgents.Clear();
			activeAgents.Clear();
			// The static is released only if it points at this instance, so a later Singleton
			// access finds or creates another host.
			if(_Singleton == this) _Singleton = null;
		}
		#endregion
		
		void AddAgent(Agent agent)
		{
			if(agent.delay != null) AddDelayedAgent(agent);
			else AddActiveAgent(agent);
		}
		
		void AddDelayedAgent(Agent agent)
		{
			agent.delay.Begin();
			delayedAgents.Add(agent);
		}
		
		void AddActiveAgent(Agent agent)
		{
			agent.tween.Begin();
			activeAgents.Add(agent);
		}
	}
}
