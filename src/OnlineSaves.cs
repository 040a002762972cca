using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

// The player's progress kept on the game server: saved there as it is made (ProgressLogic's save), loaded back when
// the player authorizes and the server holds another save than the one this device saved or loaded last.
public static class OnlineSaves
{
	private const int SaveFormat = 1;
	private const int KeptSaveTransactions = 10;

	// Where ProgressLogic keeps the progress; it reads it again once The.progress is let go
	private const string ProgressKey = "progress";

	// After an authorization: asks which save the server holds, and loads it when it is not the last one this device saved or loaded
	public static void Reinit()
	{
		Server.SendPostRequest(SaveInfoRequest.CreateSaveInfoRequest(), OnSaveInfo, OnFailed);
	}

	public static void Save(string data, string description)
	{
		if (Auth.currentAuth == null)
		{
			return;
		}
		SaveProgressRequest request = new SaveProgressRequest();
		request.data = data;
		request.desc = description;
		request.currentSaveHash = Encryption.Sha1ToBase64(data);
		request.lastSaveHash = GetLastRemoteSaveHash();
		request.format = SaveFormat;
		Server.SendPostRequest(Server.WrapRequest(request), (WWWRequest www) =>
		{
			SaveProgressState state = WWWRequestEncoder.DecodeResponse<SaveProgressState>(www, SaveProgressState.Deserialize);
			if (state != null)
			{
				AddSaveTransaction(state.localSaveHash, description, state.remoteSaveHash);
			}
		}, OnFailed);
	}

	private static void OnSaveInfo(WWWRequest www)
	{
		SaveLogInfo info = WWWRequestEncoder.DecodeResponse<SaveLogInfo>(www, SaveLogInfo.Deserialize);
		if (info == null || string.IsNullOrEmpty(info.saveHash) || info.saveHash == GetLastRemoteSaveHash())
		{
			return;
		}
		Server.SendPostRequest(LoadSaveRequest.CreateLoadSaveRequest(), OnSaveLoaded, OnFailed);
	}

	private static void OnSaveLoaded(WWWRequest www)
	{
		try
		{
			SaveProgressRequest save = ReadSave(www.text);
			AddSaveTransaction(save.currentSaveHash, save.desc, save.currentSaveHash);
			PlayerPrefs.SetString(ProgressKey, save.data);
			The.progress = null;
		}
		catch (InvalidSaveException e)
		{
			Debug.LogError(e);
		}
	}

	private static SaveProgressRequest ReadSave(string text)
	{
		SaveProgressRequest save = SaveProgressRequest.DeserializeJson(JsonObject.Parse(text));
		if (save == null || string.IsNullOrEmpty(save.data))
		{
			throw new InvalidSaveException("EMPTY", "The server's save holds no data");
		}
		if (save.format != SaveFormat)
		{
			throw new InvalidSaveException("FORMAT", "Save format " + save.format + " is not " + SaveFormat);
		}
		if (Encryption.Sha1ToBase64(save.data) != save.currentSaveHash)
		{
			throw new InvalidSaveException("HASH", "The save's data don't match its hash " + save.currentSaveHash);
		}
		return save;
	}

	private static void OnFailed(WWWRequest www)
	{
		Debug.LogError("Online save failed: " + www.url + " " + www.error);
	}

	// The save the server held after this device's last save or load
	private static string GetLastRemoteSaveHash()
	{
		List<SaveTransaction> transactions = LoadSaveTransactions();
		return transactions.Count > 0 ? transactions[transactions.Count - 1].RemoteSaveHash : null;
	}

	private static List<SaveTransaction> LoadSaveTransactions()
	{
		List<SaveTransaction> transactions = new List<SaveTransaction>();
		JsonObject json = JsonObject.Parse(PlayerPrefs.GetString(PrefsKind.SaveTransactions.ToString()));
		JSONArray array = json != null ? json.GetArray("transactions") : null;
		if (array != null)
		{
			foreach (JSONValue value in array)
			{
				transactions.Add(SaveTransaction.DeserializeJson(value.Obj));
			}
		}
		return transactions;
	}

	private static void AddSaveTransaction(string localSaveHash, string description, string remoteSaveHash)
	{
		List<SaveTransaction> transactions = LoadSaveTransactions();
		SaveTransaction transaction = new SaveTransaction();
		transaction.LocalSaveHash = localSaveHash;
		transaction.LocalDescription = description;
		transaction.RemoteSaveHash = remoteSaveHash;
		transactions.Add(transaction);
		JSONArray array = new JSONArray();
		foreach (SaveTransaction kept in transactions.GetRange(Math.Max(0, transactions.Count - KeptSaveTransactions), Math.Min(transactions.Count, KeptSaveTransactions)))
		{
			array.Add(kept.SerializeJson());
		}
		JsonObject json = new JsonObject();
		json.Add("transactions", array);
		PlayerPrefs.SetString(PrefsKind.SaveTransactions.ToString(), json.ToString());
	}
}
