/*
 * Keeps a stack of member names whose joined path feeds pint.MemberKey, so each saved value is
 * keyed to where it sits. It also holds global flags and counters that pint and pfloat read and
 * update while checking their stored copies.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PintHelper
{
	static List<string> MemberNameStack = new List<string>();

	public static void PushMemberName(string s)
	{
		MemberNameStack.Add(s);
	}
	
	public static void PopMemberName()
	{
		// Must follow a matching PushMemberName. Popping an empty stack throws
		// ArgumentOutOfRangeException.
		MemberNameStack.RemoveAt(MemberNameStack.Count-1);
	}
	
	public static string MemberPath
	{
		get
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			bool first = true;
			// Names are joined with '/', so pushing "a" and then "b" gives "a/b".
			foreach (var item in MemberNameStack)
			{
				if (!first)
					sb.Append('/');
				first = false;
				sb.AppendFormat(item);
			}
			return sb.ToString();
		}
	}
	
	public static void ClearPath()
	{
		MemberNameStack.Clear();
	}
	
	public static bool	WasHacked;
	public static bool	CheckSave               = true;
	public static bool	EncryptPint             = true;
	public static int	SaveRandom              = 0;
	public static int	Hacking;
	public static bool	CheckMemoryHacking;
	public static string	DeviceID		= DeviceUniqueIdentifier.Get();
	
	public static void SetHacking(string memoryHacking)
	{
		WasHacked = true;
	}
	
	public static void CheckHacking()
	{
		// Once set, WasHacked stays true; any nonzero Hacking count latches it.
		WasHacked = WasHacked || (Hacking != 0);
	}
}
