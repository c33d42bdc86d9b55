namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * Animates by flipping the value over.
	 * 
	 * This is a very special interpolator that can play its effect even in one tick.
	 */
	public class FlipBooleanAnimator : IAnimator<bool>
	{				
		
		/**
		 * Creates a new animator
		 */
		public FlipBooleanAnimator()
		{
					
		}		
		
		/**
		 * Returns the to value at the end, the from value otherwise.
		 */
		public bool interpolate(bool fromValue, bool toValue, float t)
		{			
			// Only t approximately equal to 1 returns toValue; even t = 0.99 still returns
			// fromValue.
			return UnityEngine.Mathf.Approximately(t, 1.0f)?toValue:fromValue;
		}		
	}	
}
