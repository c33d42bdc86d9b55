/*
 * Easing interpolators for float, Vector2, Vector3 and Color that feed a power curve of t into
 * Unity's Lerp. The plain variants blend with t raised to the power, so a power above one starts
 * slowly and finishes fast. The inverted variants blend with one minus that value, so they start
 * at the to value and reach the from value when t is one. Each class holds only its exponent and
 * keeps nothing between calls, so one instance can serve several animations.
 */
namespace Dratetix.Framework.Animation
{
	/**
	 * @brief
	 * A easing animator which implements a power-law.
	 * 
	 * Interpolates exponentially with a given power (a.k.a. exponent).
	 * 
	 */
	public class PowerFloatAnimator : IAnimator<float>
	{		
		/// <summary>
		/// Exponent applied to t; a power of one gives plain linear interpolation.
		/// </summary>
		protected float power;
		
		public PowerFloatAnimator(float power)
		{
			this.power = power;
		}
		
		
		public float interpolate(float fromValue, float toValue, float t)
		{
			// Lerp clamps the eased factor to zero through one. For example, with power 2 from 0
			// to 10, t 0.5 becomes 0.25, so the result is 2.5.
			return UnityEngine.Mathf.Lerp(fromValue, toValue, 
					UnityEngine.Mathf.Pow(t, power));
		}
	}

	/**
	 * @brief
	 * Power animator for 2D Vector.
	 */
	public class PowerVector2Animator : IAnimator<UnityEngine.Vector2>
	{
		
		protected float power;
		
		public PowerVector2Animator(float power)
		{
			this.power = power;
		}
		
		
		public UnityEngine.Vector2 interpolate(UnityEngine.Vector2 fromValue, UnityEngine.Vector2 toValue, float t)
		{
			return UnityEngine.Vector2.Lerp(fromValue, toValue, 
					UnityEngine.Mathf.Pow(t, power));
		}
	}	
	
	/**
	 * @brief
	 * Power animator for 3D vector.
	 */
	public class PowerVector3Animator : IAnimator<UnityEngine.Vector3>
	{		
		protected float power;
		
		public PowerVector3Animator(float power)
		{
			this.power = power;
		}
		
		
		public UnityEngine.Vector3 interpolate(UnityEngine.Vector3 fromValue, UnityEngine.Vector3 toValue, float t)
		{
			return UnityEngine.Vector3.Lerp(fromValue, toValue, 
					UnityEngine.Mathf.Pow(t, power));
		}
	}
	
	/**
	 * @brief
	 * Power animator for color.
	 */
	public class PowerColorAnimator : IAnimator<UnityEngine.Color>
	{		
		protected float power;
		
		public PowerColorAnimator(float power)
		{
			this.power = power;
		}
		
		public UnityEngine.Color interpolate(UnityEngine.Color fromValue, UnityEngine.Color toValue, float t)
		{
			return UnityEngine.Color.Lerp(fromValue, toValue, 
					UnityEngine.Mathf.Pow(t, power));
		}
	}
	
	
	/**
	 * @brief
	 * Inverted power float animator.
	 * 
	 * So it goes from other direction.
	 */
	public class InvPowerFloatAnimator : IAnimator<float>
	{		
		protected float power;
		
		public InvPowerFloatAnimator(float power)
		{
			this.power = power;
		}
		
		
		public float interpolate(float fromValue, float toValue, float t)
		{
			// With power 2 from 0 to 10, t 0 gives factor 1 and result 10, t 0.5 gives factor 0.75
			// and result 7.5, and t 1 gives 0.
			return UnityEngine.Mathf.Lerp(fromValue, toValue, 
					1.0f-UnityEngine.Mathf.Pow(t, power));
		}
	}

	/// <summary>
	/// Same inverted curve as the float version, applied per component.
	/// </summary>
	public class InvPowerVector2Animator : IAnimator<UnityEngine.Vector2>
	{		
		protected float power;
		
		public InvPowerVector2Animator(float power)
		{
			this.power = power;
		}
		
		
		public UnityEngine.Vector2 interpolate(UnityEngine.Vector2 fromValue, UnityEngine.Vector2 toValue, float t)
		{
			return UnityEngine.Vector2.Lerp(fromValue, toValue, 
					1.0f-UnityEngine.Mathf.Pow(t, power));
		}
	}	
	
	public class InvPowerVector3Animator : IAnimator<UnityEngine.Vector3>
	{		
		protected float power;
		
		public InvPowerVector3Animator(float power)
		{
			this.power = power;
		}
		
		
		public UnityEngine.Vector3 interpolate(	UnityEngine.Vector3 fromValue, 
												UnityEngine.Vector3 toValue, 
												float t)
		{
			return UnityEngine.Vector3.Lerp(fromValue, toValue, 
					1.0f-UnityEngine.Mathf.Pow(t, power));
		}
	}
	
	public class InvPowerColorAnimator : IAnimator<UnityEngine.Color>
	{		
		protected float power;
		
		public InvPowerColorAnimator(float power)
		{
			this.power = power;
		}
		
		public UnityEngine.Color interpolate(UnityEngine.Color fromValue, UnityEngine.Color toValue, float t)
		{
			return UnityEngine.Color.Lerp(fromValue, toValue, 
					1.0f-UnityEngine.Mathf.Pow(t, power));
		}
	}
}
