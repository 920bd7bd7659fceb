/*
 * Drives timers from one scene component that disables itself when idle. The static Begin
 * overloads start the timer and run one update straight away, and register the agent only if it
 * has not already finished or stopped. The static Add overloads register without either step. Each
 * frame, Update advances every agent: it reports progress to its update callback and fires its
 * completion callbacks once the delta reaches 1, after which it is dropped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lornedor.Timers
{
	[AddComponentMenu("Lornedor/Timers/Timer Daemon")]
	public class TimerDaemon : MonoBehaviour
	{
		public delegate void UpdateDelegate(Timer timer, float delta);
		public delegate void CompleteDelegate(Timer timer);
		public delegate void SimpleCompleteDelegate();

		public class TimerAgent
		{
			public UpdateDelegate updateDelegate;
			public CompleteDelegate completeDelegate;
			public SimpleCompleteDelegate simpleCompleteDelegate;
			public Timer timer;
			public bool canceled;
			
			/// <summary>
			/// Returns false with no callbacks once cancelled or while the timer is disabled. At
			/// delta 1, the update callback still sees 1 before the completion callbacks run.
			/// </summary>
			public bool Updating()
			{
				if(canceled) return false;
				if(!timer.enabled) return false;
				
				float delta = timer.Update();
				
				if(this.updateDelegate != null) this.updateDelegate(this.timer, delta);
				
				if(delta >= 1f)
				{
					if(this.completeDelegate != null) this.completeDelegate(this.timer);
					if(this.simpleCompleteDelegate != null) this.simpleCompleteDelegate();
					return false;
				}
				
				return true;
			}
			
			/// <summary>
			/// Only sets a flag; the daemon drops the agent on its next Update without calling any
			/// callback.
			/// </summary>
			public void Cancel()
			{
				this.canceled = true;
			}
		}
		
		private List<TimerAgent> agents = new List<TimerAgent>();

		#region Singleton
		private static TimerDaemon _Singleton = null;
		public static TimerDaemon Singleton
		{
			get
			{
				if(_Singleton == null)
				{
					_Singleton = UnityEngine.Object.FindObjectOfType(typeof(TimerDaemon)) as TimerDaemon;
					if(_Singleton == null)
                    {
                        _Singleton = new GameObject("Timer Daemon").AddComponent<TimerDaemon>();
                    }
				}
				return _Singleton;
			}
		}
		#endregion

		#region Static Add Interface
		public static TimerAgent Begin(Timer timer, UpdateDelegate updateDelegate)
		{
			return Begin(timer, updateDelegate, null as CompleteDelegate);
		}
		
		public static TimerAgent Begin(Timer timer, CompleteDelegate completeDelegate)
		{
			return Begin(timer, null as UpdateDelegate, completeDelegate);
		}

		public static TimerAgent Begin(Timer timer, SimpleCompleteDelegate completeDelegate)
		{
			if(timer == null) return null;
				
			TimerAgent ta = new TimerAgent();
			ta.timer = timer;
			ta.simpleCompleteDelegate = completeDelegate;
			
			ta.timer.Begin();
            
			// A timer that completes in this first update fires its callbacks before Begin returns
			// and is never added.
			if(ta.Updating()) TimerDaemon.Singleton.Add(ta);
            
			return ta;
		}

		public static TimerAgent Begin(Timer timer, UpdateDelegate updateDelegate, CompleteDelegate completeDelegate)
		{
			if(timer == null) return null;
			
			TimerAgent ta = new TimerAgent();
			ta.timer = timer;
			ta.updateDelegate = updateDelegate;
			ta.completeDelegate = completeDelegate;
			
			ta.timer.Begin();
            
			
			if(ta.Updating()) TimerDaemon.Singleton.Add(ta);
            
			return ta;
		}

		public static TimerAgent Add(Timer timer, UpdateDelegate updateDelegate)
		{
			return Add(timer, updateDelegate, null as CompleteDelegate);
		}
		
		public static TimerAgent Add(Timer timer, CompleteDelegate completeDelegate)
		{
			return Add(timer, null as UpdateDelegate, completeDelegate);
		}

		/// <summary>
		/// Unlike Begin, this does not call the timer's Begin, and the first update waits for the
		/// daemon's next frame.
		/// </summary>
		public static TimerAgent Add(Timer timer, UpdateDelegate updateDelegate, CompleteDelegate completeDelegate)
		{
			if(timer == null) return null;
	
            
			TimerAgent ta = new TimerAgent();
			ta.timer = timer;
			ta.updateDelegate = updateDelegate;
			ta.completeDelegate = completeDelegate;
			
			TimerDaemon.Singleton.Add(ta);
			
			return ta;
		}
		#endregion

		#region MonoBehaviour
		public void Add(TimerAgent agent)
		{
			if(agent == null) return;
			this.agents.Add(agent);
			// Turns Update back on; Awake and an empty list turn it off.
			this.enabled = true;
		}
		#endregion



		#region MonoBehaviour
		void Awake()
		{
			this.enabled = false;
		}
		
		void Update()
		{
			// Iterating a copy lets callbacks add agents or cancel others; new agents wait until
			// the next frame.
			TimerAgent[] agents = this.agents.ToArray();

			foreach(TimerAgent ta in agents)
			{
				if(ta.Updating() == false) this.agents.Remove(ta);
			}
			
			if(this.agents.Count == 0) this.enabled = false;
		}
		
		void OnDestroy()
		{
			this.agents.Clear();
			// Clears the static only when it points at this instance, so the next Singleton access
			// finds or creates a replacement.
			if(_Singleton == this) _Singleton = null;
		}
		#endregion
	}
}
