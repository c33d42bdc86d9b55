using UnityEngine;

namespace Dratetix.Framework.Core
{
	/// <summary>
	/// Pooled by EventManager; inUse tells whether the event is currently handed out.
	/// </summary>
	public sealed class GameEvent
	{
		public int id;
		public object sender;
		
		/* Event data */
		public EventData data;
		public EventCategory category;		

		/* Is it in use? */
		public bool inUse;
		
	}


}
