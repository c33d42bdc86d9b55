using UnityEngine;

namespace Jam.Jukai
{
	/** Instantiate airplane prefab randomly to simulate air attack. */
	public sealed class AirAttack : MonoBehaviour 
	{
		/** Airplane prefab. */
		public GameObject planePrefab;
		public Transform[] spawnPts;
		
		private float interval = 1.5f;
		private float ticks = 0.0f;	
		
		void Update ()
		{			
			ticks += Time.deltaTime;
			if(ticks>=interval)
			{
				// Subtracting the interval keeps leftover time, so spawns stay on a 1.5 second
				// rhythm.
				ticks-=interval;
				// Random.value*100 modulo 3 gives index 0, 1 or 2, so only the first three spawn
				// points are used.
				Instantiate(planePrefab, spawnPts[(int)(Random.value*100)%3].position, Quaternion.identity);
			}
		}
	}
}
