using System;

namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * Animates by flipping the value over.
	 * 
	 * This is a very special interpolator that can play its effect even in one tick.
	 */
	public class FlipStringAnimator : IAnimator<String>
	{				
		
		/**
		 * Creates a new animator
		 */
		public FlipStringAnimator()
		{
					
		}
		
		/**
		 * Returns the to value at the end, the from value otherwise.
		 */
		public String interpolate(String fromValue, String toValue, float t)
		{
			// Approximately absorbs float error, so a t that reaches 1 through division still
			// returns toValue; every other t returns fromValue.
			return UnityEngine.Mathf.Approximately(t, 1.0f)?toValue:fromValue;
		}		
		
	}

}
