using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

// The levels made in the level editor: a local copy of each (a JSON file by the level's name), and publishing to the game server.
public static class ServerLevels
{
	public const string LevelsFolder = "EditorLevels";

	// An admin edits with every mode and brush of the editor.
	public static bool admin;

	static string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, LevelsFolder); }
	}

	static string PathOf(string levelName)
	{
		return Path.Combine(Folder, levelName + ".json");
	}

	// The names of the levels kept here, in order.
	public static List<string> GetLevelNames()
	{
		if (!Directory.Exists(Folder))
		{
			return new List<string>();
		}
		return Directory.GetFiles(Folder, "*.json").Select(file => Path.GetFileNameWithoutExtension(file)).OrderBy(name => name).ToList();
	}

	public static bool Exists(string levelName)
	{
		return File.Exists(PathOf(levelName));
	}

	public static void Save(LevelConfig level)
	{
		Directory.CreateDirectory(Folder);
		level.BeforeSave();
		File.WriteAllText(PathOf(level.name), level.Serialize());
	}

	// The level kept under levelName, on a new object of that name; null when there is none.
	public static LevelConfig Load(string levelName)
	{
		if (!Exists(levelName))
		{
			Debug.LogError("No level " + levelName);
			return null;
		}
		LevelConfig level = new GameObject(levelName).AddComponent<LevelConfig>();
		level.Deserialize(File.ReadAllText(PathOf(levelName)));
		level.CheckAndFix();
		return level;
	}

	// Saves the local copy and sends the level to the game server; onDone hears whether the server took it.
	public static void Publish(LevelConfig level, Action<bool> onDone)
	{
		Save(level);
		PublishLevelRequest request = new PublishLevelRequest { levelName = level.name, data = level.Serialize() };
		Server.SendPostRequest(Server.WrapRequest(request), www => onDone(true), www => onDone(false));
	}

	class PublishLevelRequest : AbstractRequest
	{
		public string levelName;
		public string data;

		public override string url
		{
			get { return "publishLevel"; }
		}

		public override string Serialize()
		{
			var jsonObject = new Boomlagoon.JSON.JsonObject();
			jsonObject.Add("_t", "PublishLevelRequest");
			jsonObject.Add("name", levelName);
			jsonObject.Add("data", data);
			return jsonObject.ToString();
		}
	}
}
