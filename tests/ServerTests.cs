using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// The game server's stand-in listens on a free port of this machine for this run, and the game's Server is pointed at it.
	[ModuleInitializer]
	internal static void PointAtFreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
	}

	// A new player's first start: authorized with the token the server issued.
	internal static void StartNewPlayer()
	{
		PlayerPrefs.DeleteAll();
		StartAgain();
	}

	// The same device starting again.
	internal static void StartAgain()
	{
		// Progress and auth state are cleared first, so Auth.ready reflects this start and not the
		// last one.
		The.progress = null;
		Auth.currentAuth = null;
		Auth.ready = false;
		Host.Start();
		Host.RunUntil(() => Auth.ready, 300);
	}

	[Fact]
	public void ProgressSavedAfterALevelIsLoadedBackOnTheNextStart()
	{
		StartNewPlayer();
		GameServer.Request auth = GameServer.Received().Last(r => r.url == "auth");
		Assert.Contains(Auth.currentAuth.loginToken, auth.answer);

		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 1500);
		PlayerLoop.Run(2);
		Assert.Equal(200, GameServer.Received().Last(r => r.url == "save").status);

		// With local progress and pending save transactions deleted, the next start can only get
		// level 1 back from the server.
		PlayerPrefs.DeleteKey("progress");
		PlayerPrefs.DeleteKey(PrefsKind.SaveTransactions.ToString());
		StartAgain();
		Host.RunUntil(() => ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).TimesCompleted > 0, 30);

		Assert.Equal(1500, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).score);
	}

	[Fact]
	public void WithoutTheServerTheGameGoesOnUnauthorized()
	{
		string address = Server.address;
		// Nothing serves port 1 on loopback, so auth fails; the address is restored in finally
		// even if the start throws.
		Server.address = "http://127.0.0.1:1/";
		try
		{
			StartNewPlayer();
		}
		finally
		{
			Server.address = address;
		}

		Assert.True(Auth.ready);
		Assert.False(Auth.IsAuthorized());
	}

	[Fact]
	public void ASaveThatDoesNotMatchItsHashIsNotLoaded()
	{
		StartNewPlayer();
		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 1500);
		PlayerLoop.Run(2);
		// Level 2 data is posted straight to the server with a save hash of "other", and after the
		// restart only level 1's progress may appear.
		string data = "{\"levels\":[{\"campaign\":\"FirstCampaign\",\"index\":2,\"TimesCompleted\":1,\"score\":900}]}";
		HttpRequestMessage save = new HttpRequestMessage(HttpMethod.Post, Server.address + "save");
		save.Headers.Add("loginToken", Auth.currentAuth.loginToken);
		save.Content = new StringContent("{\"data\":" + System.Text.Json.JsonSerializer.Serialize(data) + ",\"currentSaveHash\":\"other\",\"format\":1}", Encoding.UTF8);
		Assert.True(new HttpClient().Send(save).IsSuccessStatusCode);

		StartAgain();
		PlayerLoop.Run(5);

		Assert.Equal(200, GameServer.Received().Last(r => r.url == "save/load").status);
		Assert.Equal(1, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).TimesCompleted);
		Assert.Equal(0, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 2).TimesCompleted);
	}
}
