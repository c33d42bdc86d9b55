/*
 * Slides the object along its own left direction at fifteen units per second.
 */
using UnityEngine;

namespace Jam.Jukai
{
	public sealed class Aircraft : MonoBehaviour
	{		
		void Update ()
		{
			transform.Translate(-transform.right*15.0f*Time.deltaTime, Space.World);
		}
	}
}
