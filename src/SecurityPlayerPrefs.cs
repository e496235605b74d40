using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Turns save keys into the identifiers they are stored under.
/// </summary>
public static class SecurityPlayerPrefs
{
	/// <summary>
	/// The MD5 digest of key as 32 lower-case hex digits.
	/// </summary>
	public static string MakeHash(string key)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key))).ToLower();
	}
}
