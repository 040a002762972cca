using System;
using System.Collections.Generic;
using UnityEngine;

// The game server's door: wraps requests with the player's authorization and posts them, the answers coming back on the main loop.
public class Server : MonoBehaviour
{
	// The game server's address: the setting GAME_SERVER_URL, else this machine
	public static string address = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8085/";

	private static Server instance;

	private readonly List<WWWRequest> sending = new List<WWWRequest>();

	public static AbstractRequest WrapRequest(AbstractRequest request)
	{
		if (Auth.currentAuth != null)
		{
			Auth.currentAuth.WrapRequest(request);
		}
		return request;
	}

	// Nothing is sent for a request that could not be made (null)
	public static WWWRequest SendPostRequest(AbstractRequest request, Action<WWWRequest> onDone, Action<WWWRequest> onFailed = null)
	{
		if (request == null)
		{
			return null;
		}
		return Send(request, request.Serialize(), onDone, onFailed);
	}

	// Posts the items as one array to the url of request
	public static WWWRequest SendPostRequestArray(AbstractRequest request, List<AbstractRequest> items, Action<WWWRequest> onDone, Action<WWWRequest> onFailed)
	{
		if (request == null)
		{
			return null;
		}
		return Send(request, WWWRequestEncoder.EncodeRequestArray(items), onDone, onFailed);
	}

	private static WWWRequest Send(AbstractRequest request, string body, Action<WWWRequest> onDone, Action<WWWRequest> onFailed)
	{
		if (instance == null)
		{
			instance = new GameObject("Server").AddComponent<Server>();
			DontDestroyOnLoad(instance.gameObject);
		}
		WWWRequest www = new WWWRequest(address.TrimEnd('/') + "/" + request.url, body, request.headers);
		instance.sending.RemoveAll(sent => sent.isDone);
		instance.sending.Add(www);
		instance.StartCoroutine(www.Send(onDone, onFailed));
		return www;
	}

	// A request still on its way when the server's door goes is over, failed and with no answer taken
	void OnDestroy()
	{
		foreach (WWWRequest www in sending)
		{
			if (!www.isDone)
			{
				www.error = "Cancelled";
				www.isDone = true;
			}
		}
	}
}
