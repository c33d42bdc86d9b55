namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * Animates by linear interpolation every two segments:
	 * One forward and the next backwards. In effect it peaks theanimated value.
	 */
	public class PeakFloatAnimator : IAnimator<float>
	{		

		
		public PeakFloatAnimator()
		{			
		}
		
		
		public float interpolate(float fromValue, float toValue, float t)
		{
			// Reaches toValue at t = 0.5 and is back at fromValue at t = 1; e.g. from 0, to 10, t
			// 0.75 gives 5.
			return t<0.5f?UnityEngine.Mathf.Lerp(fromValue, toValue, t/0.5f):UnityEngine.Mathf.Lerp(toValue, fromValue, (t-0.5f)/0.5f);
		}
	}	
}
