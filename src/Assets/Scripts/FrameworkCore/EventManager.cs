using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dratetix.Framework.Core
{			
	/// <summary>
	/// Pools GameEvent objects and dispatches them to the handlers registered for their integer id.
	/// </summary>
	public sealed class EventManager : IEventsPooling, IDispatchEvents
	{		

		/* Handlers per event id */
		private Dictionary<int, System.Delegate> _handlers;
		
		/* Pool of events */
		private List<GameEvent> _eventPool;

		/* Events ready to be fetched */
		private Queue<GameEvent> _fetchQueue;

		/* Amount events are added on every reserve */
		private int _expandStep = 20;

		public EventManager()
		{			
			_handlers = new Dictionary<int, System.Delegate>();
			_eventPool = new List<GameEvent>();
			_fetchQueue = new Queue<GameEvent>();
		}

		public void initialize(int initSize, int expandStep)
		{
			_expandStep = expandStep;
			_allocateEvents(initSize);
		}


		/**
		 * Creates a new event with given event id.
		 * 
		 * Note: This method does actually fetch a new event from
		 * the pool and set its id. If no free events are left
		 * in the pool, more events are allocated first.
		 * 
		 */
		public GameEvent create(int id)
		{			
			// An empty queue grows the pool by _expandStep; the pool never shrinks. If _expandStep
			// is zero or less, nothing is added and Dequeue throws.
			if(_fetchQueue.Count==0)
			{
				_allocateEvents(_expandStep);
			}

			GameEvent e = _fetchQueue.Dequeue();
			// sender, data and category are not reset, so a reused event carries whatever its last
			// user left in them.
			e.inUse=true;
			e.id = id;           
			
			return e;
		}
		
		/**
	      * @brief
	      * Releases the event.
	      * 
	      * Puts it back into the pool.
	      * 
	      **/
		public void release(ref GameEvent e)
		{
			// The inUse check stops a second release from queuing the same event twice; the
			// caller's reference is nulled either way.
			if(e.inUse)
			{
				e.inUse=false;
				_fetchQueue.Enqueue(e);
			}
			e = null;
		}
		
		public void register(int id, EventHandler handler)
		{
			if(handler != null)
			{
				System.Delegate d = null;
				if(_handlers.TryGetValue(id, out d))
				{
					// Handlers are combined into one multicast delegate, so registering the same
					// handler twice makes it run twice.
					_handlers[id]=System.Delegate.Combine(d, handler);
				}		
				else
				{
					_handlers.Add(id, handler);
				}
			}
		}
	
		/**
		 * @brief
		 * Removes from the delegate list.
		 **/
		public void unregister(int id, EventHandler handler)
		{
			if(handler != null)
			{
				System.Delegate d = null;
				if(_handlers.TryGetValue(id, out d))
				{
					System.Delegate temp = System.Delegate.Remove(d, handler);

					// Delegate.Remove returns null once the last handler is gone, and the id entry
					// is dropped then.
					if(temp==null)
					{
						_handlers.Remove(id);	
					}				
					else
					{
						_handlers[id]=temp;
					}
				}		
			}
		}
		
		public void trigger(GameEvent e)
		{			
			try
			{
				System.Delegate d = null;				
				if(_handlers.TryGetValue(e.id, out d))
				{					
					// Handlers are stored as System.Delegate; the cast recovers EventHandler so it
					// can be invoked.
					EventHandler del = d as EventHandler;					
					if(del!=null)
					{						
						del(e);
					}
				}
			}
			catch(System.NullReferenceException)
			{
			}
		}
		
		/// <summary>
		/// The event is released right after dispatch, so handlers must not keep a reference to it.
		/// </summary>
		public void trigger(int id, object sender)
		{
			GameEvent e = this.create(id);
			e.sender = sender;
			this.trigger(e);			
			this.release(ref e);
		}

		private void _allocateEvents(int amount)
		{
			GameEvent e = null;
			for(int i=0;i<amount;++i)
			{
				e = new GameEvent();
				// Each pooled event gets its own EventData, which is reused for every later use of
				// that event.
				e.data = new EventData();
				_eventPool.Add(e);
				_fetchQueue.Enqueue(e);
			}			
		}
	}
}
