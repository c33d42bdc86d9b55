/*
 * Marker for a memory whose Halo shows while it is turned on; trigger hides the halo, marks the
 * spot triggered and starts the linked sequence's flashback.
 */
using UnityEngine;

namespace Jam.Jukai
{
	public class MemorySpot : MonoBehaviour
	{
		public MemoryName memoryName;
		
		//bool: placed or not
		public bool triggered;
		public bool viewed;
		
		public MemorySequence sequence;		
		public float triggerDist=0.5f;		
		public bool turnedOn = true;

		/// <summary>
		/// Halo visibility follows turnedOn.
		/// </summary>
		void Start()
		{
			(gameObject.GetComponent("Halo") as Behaviour).enabled = turnedOn;
		}
		
		public void trigger()
		{
			(gameObject.GetComponent("Halo") as Behaviour).enabled = false;
			triggered = true;
			sequence.flashBack();			
		}
		
		public void turnOn()
		{
			turnedOn = true;
			(gameObject.GetComponent("Halo") as Behaviour).enabled = true;
		}
	}
}
