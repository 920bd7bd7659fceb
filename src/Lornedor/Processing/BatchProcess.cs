using System;
using System.Collections.Generic;

namespace Lornedor.Processing
{
	/// <summary>
	/// Runs steps in order, spread over Update calls: the current step runs once per Update and the
	/// process moves on when it returns true.
	/// </summary>
	public class BatchProcess
	{
		private class Step
		{
			public Func<bool> run;
			public bool immediate;
		}
		
		private Queue<Step> steps = new Queue<Step>();
		
		/// <summary>
		/// With immediate, the next step starts in the same Update once this one finishes;
		/// otherwise it waits for the next Update, so each step gets an Update of its own.
		/// </summary>
		public void Add (Func<bool> step, bool immediate)
		{
			steps.Enqueue(new Step() { run = step, immediate = immediate });
		}
		
		/// <summary>
		/// Returns true while steps remain.
		/// </summary>
		public bool Update ()
		{
			while (steps.Count > 0)
			{
				Step step = steps.Peek();
				
				if (!step.run()) return true;
				
				steps.Dequeue();
				
				if (!step.immediate) break;
			}
			
			return steps.Count > 0;
		}
	}
}
