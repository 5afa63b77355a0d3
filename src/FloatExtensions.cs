/*
 * Float and Vector2 helpers for fractions, capped addition, angles in degrees and a sine pulse;
 * SceneTransition uses AddWithinRange to keep its fade in 0 to 1.
 */
using System;
using UnityEngine;


public static class FloatExtensions 
{
	public static float Fraction(this float f)
	{
		// Values beyond about ±9e18 would not fit the long cast, so they return 0. The cast
		// truncates toward zero: 3.75 gives 0.75 and -3.75 gives -0.75.
		if (f > 9E+18f || f < -9E+18f)
		{
			return 0;
		}
		
		return f - (long)f;
	}

	public static bool Approximately(this float value, float other)
	{
		return Mathf.Abs(value - other) < 1E-05f;
	}
	
	public static float SubtractToMinimum(this float value, float toSubtract, float minimum)
	{
		return Mathf.Max(value - toSubtract, minimum);
	}
	
	public static float AddToMaximum(this float value, float toAdd, float maximum)
	{
		return Mathf.Min(value + toAdd, maximum);
	}
	
	public static float AddWithinRange(this float value, float toAdd, float minimum, float maximum)
	{
		return Mathf.Max(Mathf.Min(value + toAdd, maximum), minimum);
	}
	
	public static float ToAngle(this Vector2 value)
	{
		// Degrees counterclockwise from +x: (0, 1) gives 90.
		return (float)Math.Atan2(value.y, value.x) / Mathf.PI * 180F;
	}

	public static float GetAngleDifference(this float value, float other)
	{
		// Gives the signed shortest difference in [-180, 180): 10 and 350 normalize to 10 and -10,
		// giving 20.
		return (NormalizeAngle(NormalizeAngle(value) - NormalizeAngle(other)) + 180) % 360 - 180;
	}

	public static float NormalizeAngle(this float value)
	{
		// Wraps any angle into (-180, 180] through atan2 of its sine and cosine; 270 gives -90.
		return Mathf.Atan2(Mathf.Sin(value / 180 * Mathf.PI), Mathf.Cos(value / 180 * Mathf.PI)) * 180 / Mathf.PI;
	}
	
	public static float Pulse (float frequency, float min, float max, float t)
	{
		// At t of 0 this is midway between min and max, and it reaches max a quarter period later.
		return (Mathf.Sin(frequency * t * Mathf.PI * 2) + 1) / 2 * (max - min) + min;
	}
	
	public static float ClampAngle (float angle, float min, float max)
	{
		// Wraps only once, so -400 becomes -40 before clamping.
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
