/*
 * Returns a random id made on first use and kept in PlayerPrefs for later calls.
 */
using System;
using UnityEngine;

public static class DeviceUniqueIdentifier
{
	const string PrefsKey = "deviceUniqueIdentifier";

	public static string Get()
	{
		string id = PlayerPrefs.GetString(PrefsKey, string.Empty);
		if (string.IsNullOrEmpty(id))
		{
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(PrefsKey, id);
		}
		return id;
	}
}
