using System.Collections.Generic;

namespace Dratetix.Framework.Core
{
	/**
	 * @brief
	 * Pool of reusable objects created by an allocator.
	 */
	public sealed class ObjectCache
	{
		/* Creates new objects for the cache */
		public delegate ICachable Allocator();

		public Allocator allocator;

		/* All objects ever allocated */
		private List<ICachable> _cache;

		/* Objects ready to be fetched */
		private Queue<ICachable> _fetchQueue;

		private bool _initialized;

		/* Amount objects are added on every expansion */
		private int _step = 5;

		public ObjectCache(Allocator allocator, int step)
		{
			this.allocator = allocator;
			// Step must be positive; zero or a negative value falls back to 5.
			if(step>0)
			{
				_step = step;
			}
			else
			{
				_step = 5;
			}
		}

		public void setAllocator(Allocator allocator)
		{
			this.allocator = allocator;
		}

		/// <summary>
		/// Runs only once, and later calls are ignored. Without an allocator the cache starts
		/// empty.
		/// </summary>
		public void initialize(int capacity)
		{
			if(!_initialized)
			{
				_cache = new List<ICachable>(capacity);
				_fetchQueue = new Queue<ICachable>(capacity);
				if(allocator!=null)
				{
					_allocate(capacity);
				}
				_initialized = true;
			}
		}

		/**
		 * Allocates more objects. A positive amount becomes the new step.
		 */
		public void expand(int amount)
		{
			if(_initialized)
			{
				if(amount>0)
				{
					_step = amount;
				}
				_allocate(_step);
			}
		}

		/**
		 * Fetches an object, allocating more when none is left.
		 */
		public ICachable fetch()
		{
			if(_initialized)
			{
				// An empty queue triggers allocation of _step new objects before dequeuing.
				if(_fetchQueue.Count<=0)
				{
					_allocate(_step);
				}
				return _fetchQueue.Dequeue();
			}
			// Before initialize, fetch returns null, and pushBack, expand and reset do nothing.
			return null;
		}

		/**
		 * Puts the object back into the cache.
		 */
		public void pushBack(ICachable obj)
		{
			if(_initialized)
			{
				obj.prepareForCaching();
				_fetchQueue.Enqueue(obj);
			}
		}

		/**
		 * Puts all active objects back into the cache.
		 */
		public void reset()
		{
			if(_initialized)
			{
				// Only objects still reporting Active are requeued; inactive ones are left
				// untouched.
				foreach(ICachable obj in _cache)
				{
					if(obj.Active)
					{
						obj.prepareForCaching();
						_fetchQueue.Enqueue(obj);
					}
				}
			}
		}

		private void _allocate(int amount)
		{
			ICachable obj;
			for(int i=0;i<amount;++i)
			{
				obj = allocator();
				// New objects are prepared for caching before first use, just as returned ones
				// are.
				obj.prepareForCaching();
				_cache.Add(obj);
				_fetchQueue.Enqueue(obj);
			}
		}
	}
}
