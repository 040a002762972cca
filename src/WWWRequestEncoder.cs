using System;
using System.Collections.Generic;
using UnityEngine;

// Turns requests into the bodies sent to the game server, and the server's answers back into the game's objects.
public static class WWWRequestEncoder
{
	// The requests as one JSON array
	public static string EncodeRequestArray(List<AbstractRequest> requests)
	{
		List<string> items = new List<string>();
		foreach (AbstractRequest request in requests)
		{
			items.Add(request.Serialize());
		}
		return "[" + string.Join(",", items.ToArray()) + "]";
	}

	// The answer decoded by deserialize; default when the request failed or its answer can't be read
	public static T DecodeResponse<T>(WWWRequest request, Func<string, T> deserialize)
	{
		if (request == null || request.error != null || string.IsNullOrEmpty(request.text))
		{
			return default(T);
		}
		try
		{
			return deserialize(request.text);
		}
		catch (Exception e)
		{
			Debug.LogError("Can't decode the answer of " + request.url + ": " + e.Message);
			return default(T);
		}
	}
}
