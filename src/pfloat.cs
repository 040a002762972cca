/*
 * Stores a float as two differently transformed copies. Each copy mixes in a per-device offset
 * that comes from a hash of the device ID. GetValue inverts both copies and adds the integer part
 * of their difference to PintHelper.Hacking. It then returns the first copy. Implicit conversions
 * let the type stand in for float.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class pfloat
{
	static float static_random  = Encryption.Sha1ToInt(PintHelper.DeviceID) % 10000 / 100f;
	static float static_random2 = Encryption.Sha1ToInt(PintHelper.DeviceID) % 9876  / 100f;
	
	float value;
	float? random;
	
	internal void SetValue(float plain)
	{
		value  = plain * -3.4513f + static_random;
		random = plain * 0.1234f  - static_random2;
	}
	
	internal float GetValue()
	{
		float a = (value - static_random)  / -3.4513f;
		// random is only set by SetValue. A pfloat made with new and never assigned throws
		// InvalidOperationException here.
		float b = (random.Value + static_random2)  / 0.1234f;
		
		// Truncation to int means float rounding differences below 1 add nothing to Hacking.
		int diff = (int)Mathf.Abs(a - b);
		PintHelper.Hacking += diff;
		
		return a;
	}
	
	public static implicit operator pfloat(float x)
	{
		pfloat p = new pfloat();
		p.SetValue(x);
		return p;
	}

	public static implicit operator float(pfloat x)
	{
		return x == null ? 0 : x.GetValue();
	}

	public override string ToString()
	{
		return GetValue().ToString();
	}
	
	/// <summary>
	/// The copy is re-encoded through the implicit conversion from float.
	/// </summary>
	public pfloat Clone()
	{
		return GetValue();
	}
}
