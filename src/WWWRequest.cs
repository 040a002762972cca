using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

// A request on its way to the game server over HTTP, as Unity's WWW: a coroutine that yields it goes on once the answer or the error is in.
public class WWWRequest : CustomYieldInstruction
{
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	public readonly string url;
	public readonly string body;
	public readonly Dictionary<string, string> headers;

	// The server's answer, its HTTP status, and why the request failed (null when it did not)
	public string text;
	public int statusCode;
	public string error;
	public bool isDone;

	public WWWRequest(string url, string body, Dictionary<string, string> headers)
	{
		this.url = url;
		this.body = body;
		this.headers = headers;
	}

	public override bool keepWaiting
	{
		get { return !isDone; }
	}

	// Posts the body, waits for the answer frame by frame, then calls onDone, or onFailed when the server can't be reached or refuses
	public IEnumerator Send(Action<WWWRequest> onDone, Action<WWWRequest> onFailed)
	{
		Task<HttpResponseMessage> sending;
		try
		{
			HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, url);
			message.Content = new StringContent(body, Encoding.UTF8, "application/json");
			foreach (KeyValuePair<string, string> header in headers)
			{
				message.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			sending = client.SendAsync(message);
		}
		catch (Exception e)
		{
			sending = Task.FromException<HttpResponseMessage>(e);
		}
		// The answer is taken on the next frame, whatever time it took, so that a run goes the same way each time
		yield return null;
		Task.WhenAny(sending).Wait();
		if (sending.IsCompletedSuccessfully)
		{
			HttpResponseMessage response = sending.Result;
			statusCode = (int)response.StatusCode;
			text = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode)
			{
				error = statusCode + " " + response.ReasonPhrase;
			}
		}
		else
		{
			error = sending.Exception != null ? sending.Exception.GetBaseException().Message : "Cancelled";
		}
		isDone = true;
		if (error != null)
		{
			Debug.LogWarning("Request " + url + " failed: " + error);
		}
		Action<WWWRequest> answer = error == null ? onDone : onFailed;
		if (answer != null)
		{
			answer(this);
		}
	}
}
