namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * Animates by linear interpolation.
	 */
	public class LinearFloatAnimator : IAnimator<float>
	{		
		public LinearFloatAnimator()
		{			
		}

		public float interpolate(float fromValue, float toValue, float t)
		{
			// Mathf.Lerp clamps t to [0, 1], so t outside that range returns an end value; e.g.
			// from 2, to 10, t 0.25 gives 4.
			return UnityEngine.Mathf.Lerp(fromValue, toValue, t);
		}	
	}


	/**
	 * @brief
	 * Animates a Unity3D vector2 by linear interpolation.
	 */
	public class LinearVector2Animator : IAnimator<UnityEngine.Vector2>
	{		
		public LinearVector2Animator()
		{			
		}

		public UnityEngine.Vector2 interpolate(UnityEngine.Vector2 fromValue, UnityEngine.Vector2 toValue, float t)
		{
			// Vector2.Lerp clamps t to [0, 1] the same way.
			return UnityEngine.Vector2.Lerp(fromValue, toValue, t);
		}	
	}
	
	/**
	 * @brief
	 * Animates a Unity3D vector3 by linear interpolation.
	 */
	public class LinearVector3Animator : IAnimator<UnityEngine.Vector3>
	{		
		public LinearVector3Animator()
		{			
		}

		public UnityEngine.Vector3 interpolate(UnityEngine.Vector3 fromValue, UnityEngine.Vector3 toValue, float t)
		{
			// Vector3.Lerp also clamps t, so overshooting t stays at toValue.
			return UnityEngine.Vector3.Lerp(fromValue, toValue, t);
		}	
	}
		

	/**
	 * @brief
	 * Animates a Unity3D color by linear interpolation.
	 */
	public class LinearColorAnimator : IAnimator<UnityEngine.Color>
	{		
		public LinearColorAnimator()
		{			
		}

		public UnityEngine.Color interpolate(UnityEngine.Color fromValue, UnityEngine.Color toValue, float t)
		{
			// Color.Lerp clamps t and blends all four channels, alpha included.
			return UnityEngine.Color.Lerp(fromValue, toValue, t);
		}	
	}
}
