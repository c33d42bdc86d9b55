namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * A animation with from-to-values and an parametrizable
	 * animator such as LinearAnimator.
	 */
	public class ParamAnimation<T>
	{			
		protected float time;
		/// <summary>
		/// Must be positive; every interpolation divides time by duration.
		/// </summary>
		protected float duration = 1.0f;

		protected T fromValue;
		protected T toValue;
		protected T current;
		protected T prev;

		protected IAnimator<T> animator;
		
		protected bool looping;		
		protected bool done = false;
		
		
		/**
		 * @brief
		 * Creates a new animation.
		 * 
		 * @param fromValue start value
		 * @param toValue end value
		 * @param duration animation length
		 * @param animator interpolation logic
		 */
		public ParamAnimation(T fromValue, T toValue, float duration, IAnimator<T> animator)
		{			
			this.fromValue = fromValue;
			this.toValue = toValue;
			// Until the first progress or set call, current and prev hold default(T).
			this.current = default(T);
			this.prev = default(T);
			this.duration = duration;			
			this.time = 0.0f;
			this.animator = animator;
		}		

		/**
		 * Animation time
		 */
		public float Time{
			get{ return time; }
		}

		/**
		 * Animation duration
		 */
		public float Duration{
			get{ return duration; }
		}

		/**
		 * Loop?
		 */
		public bool Looping{
			get{ return looping; }
			set{ this.looping = value; }
		}		

		/**
		 * Complete?
		 */
		public bool Completed{
			// In looping mode progress wraps time once it passes duration, so this is true only
			// when time lands exactly on duration.
			get{ return time>=duration; }
		}

		/**
		 * Current value
		 */
		public T CurrentValue{
			get{ return current; }
		}

		
		/**
		 * Prev value
		 */
		public T PrevValue{
			get{ return prev; }
		}

		/**
		 * @brief
		 * Sets a new animator and returns the old one.
		 * 
		 * Useful for changing animation behaviour temporarily.
		 * 
		 * @param animator New animator
		 * @return Old animator.
		 */
		public IAnimator<T> switchAnimator(IAnimator<T> animator)
		{
			IAnimator<T> oldAnim = this.animator;
			this.animator = animator;
			
			return oldAnim;
		}

		/**
		 * Switches from and to values.
		 * 
		 * Equal to switch end points of movement.
		 */
		public void switchEndPoints()
		{
			// time is kept, so a linear animation at t = 0.3 shows the point 30% along from the
			// old end on the next update.
			T tmp = fromValue;
			fromValue = toValue;
			toValue = tmp;
		}

		/**
		 * @brief
		 * Resets the animation.
		 */
		public void reset()
		{
			// Only rewinds time; current and prev keep their last values until the next progress.
			time = 0.0f;
			done = false;
		}
		
		/**
		 * @brief
		 * Resets the animation with given parameters.
		 * 
		 * @param newFrom Source value
		 * @param newTo Destination value
		 * @param newDuration Duration of the animation.
		 */
		public void reset(T newFrom, T newTo, float newDuration)
		{
			time = 0.0f;
			done = false;
			fromValue = newFrom;
			toValue = newTo;
			duration = newDuration;
		}

		/**
		 * Increments the animation.
		 * 
		 * @param deltaTime Time interup between the last call and now.
		 */
		public T progress(float deltaTime)
		{			
			// prev keeps the value from the previous call so callers can compare consecutive
			// frames.
			prev = current;

			if(looping)
			{
				time += deltaTime;				
				if(time>duration)
				{
					// Subtracting keeps the overshoot; e.g. duration 1, time 1.3 becomes 0.3. This
					// frame shows the end value, t = 1.
					time -= duration;					
					current=animator.interpolate(fromValue, toValue, 1.0f);
				}
				else if(time<0.0f)
				{
					// A negative deltaTime plays backwards; wrapping below zero shows the start
					// value for this frame.
					time += duration;					
					current=animator.interpolate(fromValue, toValue, 0.0f);
				}
				else
				{
					current = animator.interpolate(fromValue, toValue, time/duration);
				}						
			}
			else
			{
				// Without looping, time is clamped, so progress halts at the end, or at the start
				// for a negative deltaTime.
				time = UnityEngine.Mathf.Clamp(time+deltaTime, 0.0f, duration);
				current=animator.interpolate(fromValue, toValue, time/duration);					
			}			
			
			return current;
		}
		
		
		/**
		 * Sets new time.
		 */
		public T setTime(float time)
		{
			// Clamped to [0, duration]; current is recomputed at once, but prev is left unchanged.
			this.time = UnityEngine.Mathf.Clamp(time, 0.0f, duration);
			current=animator.interpolate(fromValue, toValue, this.time/duration);
			return current;
		}
		
		/**
		 * Sets percent to be shown in animation.
		 */
		public T setPercent(float percent)
		{
			// percent is a fraction in [0, 1], not 0 to 100; e.g. 0.25 with duration 2 sets time
			// to 0.5.
			time = duration*UnityEngine.Mathf.Clamp(percent, 0.0f, 1.0f);
			current=animator.interpolate(fromValue, toValue, time/duration);
			return current;
		}
	}
}
