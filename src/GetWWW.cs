using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

// Loads what a url names: an http(s) one by a GET, a file:// one (or a plain path) from the disk.
public class GetWWW : IDisposable
{
	private static readonly HttpClient client = new HttpClient();

	private readonly string url;
	private byte[] bytes;
	private Texture2D loadedTexture;

	public string error;

	public GetWWW(string url)
	{
		this.url = url;
	}

	// Yielded by a coroutine: goes on when the load has ended, with bytes or an error.
	public IEnumerator Get()
	{
		error = null;
		Task<byte[]> task;
		try
		{
			// A load that fails before it starts, e.g. a bad path, is reported as an error instead
			// of thrown.
			task = Load();
		}
		catch (Exception e)
		{
			error = e.Message;
			yield break;
		}
		// The load is taken on the next frame, whatever time it took, so that a run goes the same way each time
		yield return null;
		// Waits on the main thread until the load ends. Waiting on WhenAny doesn't throw, so a
		// fault or cancel is read below.
		Task.WhenAny(task).Wait();
		if (task.IsFaulted || task.IsCanceled)
		{
			// GetBaseException unwraps the AggregateException to the message of the first cause.
			error = task.Exception != null ? task.Exception.GetBaseException().Message : "Cancelled";
		}
		else
		{
			bytes = task.Result;
		}
	}

	private Task<byte[]> Load()
	{
		Uri uri;
		if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
		{
			return client.GetByteArrayAsync(uri);
		}
		// uri is null when url is no absolute uri; then url is read as a path.
		string path = uri != null && uri.IsFile ? uri.LocalPath : url;
		return File.ReadAllBytesAsync(path);
	}

	// The loaded image; null when what was loaded is not one.
	public Texture2D texture
	{
		get
		{
			if (loadedTexture == null && bytes != null)
			{
				// The 2 x 2 size is replaced by the image's own when it loads.
				Texture2D loaded = new Texture2D(2, 2);
				if (loaded.LoadImage(bytes))
				{
					loaded.name = Path.GetFileNameWithoutExtension(url);
					loadedTexture = loaded;
				}
				else
				{
					UnityEngine.Object.Destroy(loaded);
				}
			}
			return loadedTexture;
		}
	}

	public void Dispose()
	{
		bytes = null;
		loadedTexture = null;
	}
}
