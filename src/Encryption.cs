/*
 * Makes SHA-1 digests of a string's UTF-8 bytes, as Base64 text or a non-negative int.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class Encryption
{
	static byte[] Sha1(string value)
	{
		using (SHA1 sha1 = SHA1.Create())
		{
			return sha1.ComputeHash(Encoding.UTF8.GetBytes(value));
		}
	}

	public static int Sha1ToInt(string value)
	{
		// The digest's first four bytes as an int with the sign bit masked off, so the result is
		// never negative.
		return BitConverter.ToInt32(Sha1(value), 0) & int.MaxValue;
	}

	public static string Sha1ToBase64(string value)
	{
		return Convert.ToBase64String(Sha1(value));
	}
}
