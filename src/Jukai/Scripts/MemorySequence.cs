/*
 * Base for memory scenes, each starting its own playback in flashBack.
 */
using UnityEngine;

namespace Jam.Jukai
{
	public abstract class MemorySequence : MonoBehaviour
	{
		public MemoryName memoryName;

		public abstract void flashBack();
	}
}
