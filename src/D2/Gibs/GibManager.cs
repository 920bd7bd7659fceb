/*
 * Releases a random subset of its child gibs each time it is enabled. Awake gathers the gibs,
 * links them to this manager and shuffles them into a queue; OnEnable dequeues and enables some,
 * and OnDisable turns all of them off and reshuffles.
 */
using UnityEngine;
using System.Collections.Generic;
using Lornedor;

namespace D2.Gibs
{
	[AddComponentMenu("D2/Gibs/Manager")]
	public class GibManager : eMonobehaviour
	{
		public Gib[] gibs = new Gib[0];

		Queue<Gib> gibQueue = new Queue<Gib>();

		public int releaseCount = 0;

		void Awake()
		{
			if (gibs.Length == 0)
				gibs = GetComponentsInChildren<Gib>();
			
			eMonobehaviour_Awake();
			
			foreach (var gib in gibs)
				gib.manager = this;
			
			Queue();
		}
		
		void OnDisable()
		{
			foreach (var gib in gibs)
				gib.enabled = false;
			
			Queue();
		}
		
		void OnEnable()
		{
			var amount = releaseCount;
			
			// A negative releaseCount asks for a random amount; the cap below keeps any request
			// within the queue, so releaseCount 5 with 3 queued enables 3.
			if (amount < 0)
				amount = Randomize.Integer(gibQueue.Count + 1);
			
			amount = Mathf.Min(amount, gibQueue.Count);
				
			if (amount <= 0)
				return;
			
			for (int i = 0; i < amount; i++)
				gibQueue.Dequeue().enabled = true;
		}
		
		void Queue()
		{
			var list = new List<Gib>(gibs);
			list.Shuffle();
			gibQueue = new Queue<Gib>(list);
		}
		
		public void Restore()
		{
			foreach (var gib in gibs)
				gib.Restore();
		}
	}
}
