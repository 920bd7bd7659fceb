/*
 * Plays named transform animations on one target. Execute finds a NamedConfiguration by name,
 * cancels any running timer and starts a delay timer on that configuration's time layer. When the
 * delay completes, Begin captures start or end points from the target and starts a duration timer.
 * Each update of that timer calls Interpolate, which shapes the delta with the configuration's
 * Interpolation and lerps position, rotation and scale. A configured audio clip plays once when
 * the duration phase begins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Lornedor.Timers;

namespace Lornedor
{
	/// <summary>
	/// Simple tween.
	/// </summary>
	[AddComponentMenu("Lornedor/Tween/Simple Tween")]
	public class SimpleTween : MonoBehaviour
	{	
		[Serializable]
		public class NamedConfiguration
		{
			public string name = "Default";
			public int layer = 0;
			
			public float delay = 0f;
			public float duration = 0f;
			
			public Interpolation interpolation = new Interpolation();
			
			public AudioClip audioClip = null;
			
			public Space space = Space.Self;
			public Vector3 pS = Vector3.zero;
			public Vector3 pE = Vector3.zero;
			public Quaternion rS = Quaternion.identity;
			public Quaternion rE = Quaternion.identity;
			public Vector3 sS = Vector3.one;
			public Vector3 sE = Vector3.one;
		
			public bool dS = true;
			public bool dE = false;
			public bool eS = false;
			public bool eE = false;
			
			public NamedConfiguration Copy()
			{
				return new NamedConfiguration()
				{
					name=this.name,
					delay=this.delay,
					duration=this.duration,
					interpolation = new Interpolation(this.interpolation.type),
					space=this.space,
					pS=this.pS,
					pE=this.pE,
					rS=this.rS,
					rE=this.rE,
					sS=this.sS,
					sE=this.sE,
					dS=this.dS,
					dE=this.dE,
					layer=this.layer,
					eS = this.eS,
					eE = this.eE
				};
			}
			
			/// <summary>
			/// Scale is always local; only position and rotation follow space.
			/// </summary>
			public void Interpolate(Transform t, float d)
			{
				switch(this.space)
				{
				case Space.Self:
					{
						d = this.interpolation.Evaluate01(d);
						t.localPosition = Vector3.Lerp(pS, pE, d);
						t.localScale = Vector3.Lerp(sS, sE, d);
						t.localRotation = Quaternion.Lerp(rS, rE, d);
					}
					break;
				case Space.World:
					{
						d = this.interpolation.Evaluate01(d);
						t.position = Vector3.Lerp (pS, pE, d);
						t.localScale = Vector3.Lerp(sS, sE, d);
						t.rotation = Quaternion.Lerp(rS, rE, d);
					}
					break;
				}
			}
			
			/// <summary>
			/// With the default flags (dS true, dE false), the start is taken from the current pose
			/// and the configured end is kept, so the tween runs from wherever the target is. With
			/// dS false, the target is first snapped to the stored start. dE is handled first, so
			/// with both flags set the start and end are the same pose.
			/// </summary>
			public void SetPoints(Transform t)
			{
				if(dE) SetPoints(t, 1);
				if(dS) SetPoints(t, 0);
				else Interpolate(t, 0);
			}
			
			public void SetPoints(Transform t, int d)
			{
				Vector3 position = Vector3.zero;
				Vector3 scale = Vector3.zero;
				Quaternion rotation = Quaternion.identity;
				
				switch(this.space)
				{
				case Space.Self:
					{
						position = t.localPosition;
						scale = t.localScale;
						rotation = t.localRotation;
					}
					break;
				case Space.World:
					{
						position = t.position;
						scale = t.localScale;
						rotation = t.rotation;
					}
					break;
				}
				
				// Only 0 and 1 store anything; any other value reads the transform and discards
				// it.
				switch(d)
				{
				case 0: // Start point
					{
						pS = position; rS = rotation; sS = scale;
					}
					break;
					
				case 1: // End point
					{
						pE = position; rE = rotation; sE = scale;
					}
					break;
				}
			}
		}
		
		NamedConfiguration currentConfiguration = null;
		
		public int eConfigIndex = 0;
		Timers.TimerDaemon.TimerAgent timerAgent = null;
		
		public List<NamedConfiguration> configurations = new List<NamedConfiguration>();
		public bool eEdit = true;
		
		public bool useParent = false;
		
		AudioSource audioSource = null;
		
		void Awake()
		{
			this.audioSource = this.audio;
		}
		
		/// <summary>
		/// Returns the first configuration with an exactly matching name, or null.
		/// </summary>
		public NamedConfiguration Find(string name)
		{
			for(int i = 0; i < configurations.Count; i++)
			{
				if(configurations[i].name == name) return configurations[i];
			}
			return null;
		}
		
		public void Execute(string name)
		{
			NamedConfiguration nc = Find(name);
			
			if(nc == null)
			{
				
				return;
			}
				
			// Only one agent is held at a time, delay first and then duration, so this stops
			// whichever phase is running.
			if(timerAgent != null) timerAgent.Cancel();
			
            
            
			currentConfiguration = nc;
			
			if(currentConfiguration.audioClip != null && this.audioSource == null) this.audioSource = this.gameObject.AddComponent<AudioSource>();
			
			timerAgent = null;
			// Begin matches CompleteDelegate, so it runs when the delay finishes.
			// TimerDaemon.Begin updates the timer once before it returns.
			Timers.TimerDaemon.TimerAgent delayAgent = Timers.TimerDaemon.Begin (new Timer(currentConfiguration.delay, TimeLayer.Layer(currentConfiguration.layer)), Begin);
			// With a zero delay Begin has already run inside that call and stored the duration agent.
			if(timerAgent == null) timerAgent = delayAgent;
		}
		
		public void Begin(Timer timer)
		{
			if(currentConfiguration == null) return;
			currentConfiguration.SetPoints(this.target);
			timerAgent = Timers.TimerDaemon.Begin (new Timer(currentConfiguration.duration, TimeLayer.Layer(currentConfiguration.layer)), this.Interpolate);
			
			// The audio source exists here because Execute adds one when a clip is set and Awake
			// found none.
			if(currentConfiguration.audioClip != null) this.audioSource.PlayOneShot(currentConfiguration.audioClip);
		}
		
		public void Interpolate(Timer timer, float delta)
		{
			if(currentConfiguration == null)
            {
                timer.Reset();
				return;
            }
			currentConfiguration.Interpolate(this.target, delta);
		}
		
		public Transform _target;
		public Transform target 
		{
			get 
			{
				// Falls back to this object's transform and stores it. useParent is not consulted
				// here, so Begin and Interpolate never use the parent.
				if(_target == null) _target = this.transform;
				return _target;
			}
		}

		/// <summary>
		/// Uses the same fallback as target, but returns the parent when useParent is set and
		/// stores nothing.
		/// </summary>
		public Transform eTarget
		{
			get
			{
				if(useParent) return this.transform.parent;
				if(_target == null) return this.transform;
				return _target;
			}
		}
	}
}
