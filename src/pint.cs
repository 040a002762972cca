/*
 * Stores an int as three independently encoded copies. GetValue decodes all three and returns a ^
 * b ^ c. This equals the value whenever the copies agree, because x ^ x ^ x = x. When
 * CheckMemoryHacking is set, any disagreement adds bits to PintHelper.Hacking. EncryptForSave
 * writes two encoded numbers keyed by SaveRandom and the current member path. Parse reads them
 * back from that text or from one 64-bit number.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

public class pint
{
	const int a1 = 160297508;  
    const int a2 = 9578;    
    const int a3 = 8987394;
    const int a4 = 9899834;
    const int a5 = 988670673;
    const int a6 = 142463744;
    const int a7 = 180154659;

    internal int d0;
    internal int? d1;
    internal IntPtr? d2;

    internal int rand1;
    internal int? rand2;
    internal int rand3;
	
	static int indexer;
	static int static_random = indexer = Hash(PintHelper.DeviceID);
	
	void SetRandom()
	{
		// The shared indexer starts from the device ID hash and advances on every SetValue. The
		// arithmetic relies on integer wraparound.
		indexer = indexer * 199933 + 1193;
		rand1 = indexer;
		indexer = indexer * a4 + 3779;
		rand2 = indexer;
		rand3 = UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue);
	}
	
	internal void SetValue(int plain)
	{
		SetRandom();
		d1 = null;
		d0 = (plain ^ a7) + rand1;
		d1 = (plain ^ a5 ^ rand3);
        d2 = new IntPtr((plain ^ a6 ^ static_random) - rand2.Value);
	}
	
	internal int GetValue()
	{
		var a = (d0 - rand1) ^ a7;
        var b = d1.Value ^ a5 ^ rand3;
        // + binds tighter than ^, so this computes ((d2 + rand2) ^ a6) ^ static_random, which
        // undoes the subtraction and XORs applied in SetValue.
        var c = d2.Value.ToInt32() + rand2.Value ^ a6 ^ static_random;
		
		if (PintHelper.CheckMemoryHacking)
		{
			var memHack = PintHelper.Hacking;
			// a ^ b | b ^ c is zero only when all three copies match.
			PintHelper.Hacking |= a ^ b | b ^ c;
			// SetHacking is called only in the editor, and only when this call is what made
			// Hacking nonzero.
			if (UnityEngine.Application.isEditor && memHack == 0 && PintHelper.Hacking != 0)
				PintHelper.SetHacking("Memory Hacking");
		}
		if (PintHelper.WasHacked)
		{
			UnityEngine.Debug.LogError("Memory Hacking!");
		}
		
        return a ^ b ^ c;
	}
	
    static int Hash(string s)
    {
        int h = 0;
        for (int i = 0; i < s.Length; i++)
        {
            h = h * a2 + 3407 + s[i];
        }
        return h;
    }
	
	public static int MemberKey
	{
		get
		{
			return Hash(PintHelper.MemberPath);
		}
	}
	
	public string EncryptForSave()
	{
		// Reads as (value + SaveRandom) ^ a1 and (value − a3) ^ MemberKey. DecryptFromSave inverts
		// each one, so both results equal the value.
		int r1 = GetValue() + PintHelper.SaveRandom ^ a1;
		int r2 = GetValue() - a3 ^ MemberKey;
		
		return string.Format("{0},{1}", r1, r2);
	}
	
	internal void DecryptFromSave(int a, int b)
	{
		// When CheckSave is false nothing is stored, and the pint returned by Parse is left unset.
		if (PintHelper.CheckSave)
		{
			int result1 = (a ^ a1) - PintHelper.SaveRandom;
			// MemberKey hashes the current member path, so loading needs the same PushMemberName
			// stack that was active when saving.
			int result2 = (b ^ MemberKey) + a3;
			if (PintHelper.CheckMemoryHacking)
				PintHelper.Hacking |= result1 ^ result2;
			SetValue(result1);
		}
	}

	public static implicit operator pint(int x)
	{
		pint p = new pint();
		p.SetValue(x);
		return p;
	}

	public static implicit operator int(pint x)
	{
		return x == null ? 0 : x.GetValue();
	}

	public override string ToString()
	{
		return GetValue().ToString();
	}
	
	public pint Clone()
	{
		return GetValue();
	}
	
	public static pint Parse(JSONValue encrypted)
	{
		pint p = new pint();
		if (encrypted.Type == JSONValueType.String)
		{
			int com = encrypted.Str.IndexOf(',');
			// Expects the "r1,r2" text produced by EncryptForSave. Without a comma, Substring(0,
			// -1) throws.
			int resultLeft = int.Parse(encrypted.Str.Substring(0, com));
			int resultRight = int.Parse(encrypted.Str.Substring(com + 1));
			p.DecryptFromSave(resultLeft, resultRight);
		}
		else
		{
			ulong key = encrypted.Ulong;
			unchecked
			{
				// The numeric form packs the first number in the low 32 bits and the second in the
				// high 32 bits. unchecked keeps their bit patterns when converting to int.
				int low = (Int32)(key & 0xffffffffUL);
				int up = (Int32)((key & 0xffffffff00000000UL) >> 32);
				p.DecryptFromSave(low, up);
			}
		}
		return p;
	}
}
