namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * Animates by zig zagging the animated value.
	 * 
	 * The animation goes through three segments. For example
	 * for ZigZagVector3Animator with from value (2, 5, 7) and to value (11, 4, 9):
	 * 	- zero (0, 0, 0) towards from value
	 * 	- from (2, 5, 7) towards to value
	 *  - to (11, 4, 9) back towards zero.
	 * 
	 * To make sure that the animation starts from the from value and ends at the to value,
	 * you need to use the correct animator. For example ZigZagVector3Animator
	 * said above will start at zero and end at zero, too.
	 */
	public class ZigZagVector3Animator : IAnimator<UnityEngine.Vector3>
	{		
		public ZigZagVector3Animator()
		{			
		}

		public UnityEngine.Vector3 interpolate(UnityEngine.Vector3 fromValue, UnityEngine.Vector3 toValue, float t)
		{
			// Three segments: 0 to 0.25 runs from zero to from, 0.25 to 0.75 runs from from to to,
			// and 0.75 to 1 runs from to back to zero; e.g. t 0.5 is halfway between from and to.
			if(t<0.25f)
				return UnityEngine.Vector3.Lerp(UnityEngine.Vector3.zero, fromValue, t/0.25f);
			if(t<0.75f)
				return UnityEngine.Vector3.Lerp(fromValue, toValue, (t-0.25f)/0.5f);
			return UnityEngine.Vector3.Lerp(toValue, UnityEngine.Vector3.zero, (t-0.75f)/0.25f);
		}		
	}	

	/**
	 * @brief
	 * Animates by zig zagging the animated value.
	 * 
	 * The animation has the following behaviour:
	 * from value -> to value -> from value
	 * 
	 */
	public class ZigZagBooleanAnimator : IAnimator<bool>
	{				
		
		public ZigZagBooleanAnimator()
		{		
		}

		public bool interpolate(bool fromValue, bool toValue, float t)
		{			
			// fromValue in the first and last quarter, toValue in the middle half; t = 1 returns
			// fromValue.
			if(t<0.25f) return fromValue;
			if(t<0.75f) return toValue;
			return fromValue;
		}
	}

	
	/**
	 * @brief
	 * Animates by zig zagging the animated value:
	 * from value -> to value -> from value
	 */
	public class ZigZagColorAnimator : IAnimator<UnityEngine.Color>
	{		
		public ZigZagColorAnimator()
		{			
		}

		public UnityEngine.Color interpolate(UnityEngine.Color fromValue, UnityEngine.Color toValue, float t)
		{
			// toValue at t = 0.5 and fromValue at both ends; e.g. t 0.25 is halfway toward
			// toValue.
			return t<0.5f?UnityEngine.Color.Lerp(fromValue, toValue, t/0.5f):
						  UnityEngine.Color.Lerp(toValue, fromValue, (t-0.5f)/0.5f);
		}	
	}
}
