using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

// The levels made in the level editor: a local copy of each (a JSON file by the level's name), the ones shipped for it, and publishing to the game server.
public static class ServerLevels
{
	public const string LevelsFolder = "EditorLevels";

	// An admin edits with every mode and brush of the editor.
	public static bool admin;

	static string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, LevelsFolder); }
	}

	// The levels that ship with the game for the editor (levels with a test among them).
	static string ShippedFolder
	{
		get { return Path.Combine(Application.dataPath, "Resources", LevelsFolder); }
	}

	// The level kept here, else the one shipped by that name.
	static string PathOf(string levelName)
	{
		string local = Path.Combine(Folder, levelName + ".json");
		string shipped = Path.Combine(ShippedFolder, levelName + ".json");
		return File.Exists(local) || !File.Exists(shipped) ? local : shipped;
	}

	// The names of the levels kept here and shipped, in order.
	public static List<string> GetLevelNames()
	{
		return new[] { Folder, ShippedFolder }.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*.json"))
			.Select(file => Path.GetFileNameWithoutExtension(file)).Distinct().OrderBy(name => name).ToList();
	}

	public static bool Exists(string levelName)
	{
		return File.Exists(PathOf(levelName));
	}

	public static void Save(LevelConfig level)
	{
		Directory.CreateDirectory(Folder);
		level.BeforeSave();
		File.WriteAllText(Path.Combine(Folder, level.name + ".json"), level.Serialize());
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
