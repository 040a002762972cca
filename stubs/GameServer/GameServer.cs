// Stands in for the game's server (the HTTP service at Server.address): authorizes players and keeps, for each, what the game sends it (the save, wealth, statistics, friends, gifts, tasks) in Application.persistentDataPath/gameserver.json, answering from what it keeps; it logs each request and keeps the list of them (stand-in only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public static class GameServer
{
    // A request as it came in and the answer it got (stand-in only: the tests read them)
    public class Request
    {
        public string url;
        public string loginToken;
        public string body;
        public int status;
        public string answer;
    }

    class Player
    {
        public string uid;
        public string source;
        public JsonObject save;
        public long savedAt;
        public JsonObject info = new JsonObject();
        public JsonObject wealth = new JsonObject();
        public JsonArray friends = new JsonArray();
        public JsonArray gifts = new JsonArray();
        public Dictionary<string, int> stars = new Dictionary<string, int>();
        public JsonObject kept = new JsonObject();
    }

    // What the server keeps across runs, in its file
    class Kept
    {
        public List<Player> players = new List<Player>();
        public JsonObject levels = new JsonObject();
    }

    static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true };
    static readonly JsonSerializerOptions answerOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly List<Request> received = new List<Request>();
    static readonly Dictionary<string, Player> tokens = new Dictionary<string, Player>();
    static List<Player> players;
    static JsonObject levels;
    static HttpListener listener;

    static string file
    {
        get { return Path.Combine(UnityEngine.Application.persistentDataPath, "gameserver.json"); }
    }

    // The address the game's requests go to: the setting GAME_SERVER_URL, else this machine
    public static string address
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8085/"; }
    }

    // The requests so far, in the order they came (stand-in only)
    public static List<Request> Received()
    {
        lock (received)
        {
            return new List<Request>(received);
        }
    }

    // Starts listening once; later calls find it running
    public static void Start()
    {
        if (listener != null) return;
        Kept kept = File.Exists(file) ? JsonSerializer.Deserialize<Kept>(File.ReadAllText(file), fileOptions) : new Kept();
        players = kept.players;
        levels = kept.levels;
        listener = new HttpListener();
        listener.Prefixes.Add(address.TrimEnd('/') + "/");
        try
        {
            listener.Start();
        }
        catch (HttpListenerException e)
        {
            Console.WriteLine("[game server] can't listen on " + address + ": " + e.Message);
            listener = null;
            return;
        }
        Console.WriteLine("[game server] listening on " + address);
        Task.Run(Listen);
    }

    static async Task Listen()
    {
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            try
            {
                Answer(context);
            }
            catch (Exception e) when (e is IOException || e is HttpListenerException)
            {
                Console.WriteLine("[game server] " + e.Message);
            }
        }
    }

    static void Answer(HttpListenerContext context)
    {
        Request request = new Request();
        request.url = context.Request.RawUrl.Substring(new Uri(address).AbsolutePath.TrimEnd('/').Length).TrimStart('/');
        request.loginToken = context.Request.Headers["loginToken"];
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
        {
            request.body = reader.ReadToEnd();
        }
        lock (received)
        {
            JsonNode answer;
            try
            {
                request.status = Handle(request, out answer);
            }
            catch (Exception e)
            {
                // a body without what its url needs
                request.status = 400;
                answer = new JsonObject { ["error"] = e.Message };
            }
            request.answer = answer != null ? answer.ToJsonString(answerOptions) : "";
            received.Add(request);
            File.WriteAllText(file, JsonSerializer.Serialize(new Kept { players = players, levels = levels }, fileOptions));
        }
        Console.WriteLine("[game server] " + request.url + " " + request.status + " <- " + Short(request.body) + " -> " + Short(request.answer));
        byte[] bytes = Encoding.UTF8.GetBytes(request.answer);
        context.Response.StatusCode = request.status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    // A long body in short: the kinds of the items of an array, else its start
    static string Short(string text)
    {
        if (text.Length <= 160) return text;
        try
        {
            return "[" + string.Join(", ", JsonNode.Parse(text).AsArray().Select(item => (string)item?["_t"])) + "]";
        }
        catch (Exception e) when (e is JsonException || e is InvalidOperationException)
        {
            return text.Substring(0, 160) + "...";
        }
    }

    static int Handle(Request request, out JsonNode answer)
    {
        answer = null;
        string[] parts = request.url.Split('?');
        string path = parts[0];
        JsonNode body = string.IsNullOrEmpty(request.body) ? new JsonObject() : JsonNode.Parse(request.body);
        if (path == "auth" || path == "auth/device")
        {
            return Authorize(body.AsObject(), out answer);
        }
        if (path == "customPrices/get")
        {
            // no prices are kept for any game: the answer names the game asked about and the prices it has
            string gameId = parts.Length > 1 ? parts[1].Replace("gameId=", "") : "";
            answer = new JsonObject { ["gameId"] = gameId, ["prices"] = new JsonObject() };
            return 200;
        }
        Player player;
        if (request.loginToken == null || !tokens.TryGetValue(request.loginToken, out player))
        {
            answer = new JsonObject { ["error"] = "no valid loginToken" };
            return 401;
        }
        switch (path)
        {
            case "ping":
                answer = new JsonObject { ["_t"] = "P", ["gifts"] = player.gifts };
                player.gifts = new JsonArray();
                return 200;
            case "save":
                player.save = body.AsObject();
                player.savedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                string hash = (string)player.save["currentSaveHash"];
                answer = new JsonObject { ["_t"] = "SaveProgressState", ["localSaveHash"] = hash, ["remoteSaveHash"] = hash };
                return 200;
            case "save/info":
                answer = new JsonObject { ["_t"] = "SaveLogInfo" };
                if (player.save != null)
                {
                    answer["description"] = player.save["desc"]?.DeepClone();
                    answer["saveHash"] = player.save["currentSaveHash"]?.DeepClone();
                    answer["createdAt"] = player.savedAt;
                    answer["format"] = player.save["format"]?.DeepClone();
                }
                return 200;
            case "save/load":
                if (player.save == null)
                {
                    answer = new JsonObject { ["error"] = "no save" };
                    return 404;
                }
                answer = player.save.DeepClone();
                return 200;
            case "wealth":
                foreach (JsonNode transaction in body.AsArray())
                {
                    player.wealth[(string)transaction["type"] ?? "NONE"] = (int?)transaction["balance"] ?? 0;
                }
                answer = player.wealth.DeepClone();
                return 200;
            case "wealth/info":
                answer = player.wealth.DeepClone();
                return 200;
            case "statistics":
                foreach (JsonNode stat in body.AsArray())
                {
                    if ((string)stat["_t"] == "LevelStat" && (bool?)stat["win"] == true)
                    {
                        string level = stat["campaign"] + "_" + stat["levelIndex"];
                        int stars;
                        player.stars.TryGetValue(level, out stars);
                        player.stars[level] = Math.Max(stars, (int?)stat["stars"] ?? 0);
                    }
                }
                answer = new JsonObject { ["received"] = body.AsArray().Count };
                return 200;
            case "game/getStars":
                answer = new JsonObject { ["stars"] = player.stars.Values.Sum() };
                return 200;
            case "account/playerInfo":
                answer = new JsonObject { ["_t"] = "PlayerInfoResponse", ["nick"] = player.info["name"]?.DeepClone(), ["photo"] = player.info["photo"]?.DeepClone() };
                return 200;
            case "account/campaignAttribution":
            case "integration/referral":
            case "task/updateStatus":
            case "gcm/register":
            case "gcm/registerv3":
                player.kept[path == "task/updateStatus" ? path + "/" + body["taskId"] : path.StartsWith("gcm") ? "gcm" : path] = body.DeepClone();
                answer = new JsonObject();
                return 200;
            case "gcm/unregister":
                player.kept.Remove("gcm");
                answer = new JsonObject();
                return 200;
            case "account/deleteAccount":
                players.Remove(player);
                foreach (string token in tokens.Where(t => t.Value == player).Select(t => t.Key).ToList())
                {
                    tokens.Remove(token);
                }
                answer = new JsonObject();
                return 200;
            case "integration/syncMyInfo":
                player.info = body.AsObject();
                answer = new JsonObject();
                return 200;
            case "integration/syncFriends":
                player.friends = new JsonArray(body.AsArray().Select(f => new JsonObject { ["uid"] = f["uid"]?.DeepClone(), ["name"] = f["name"]?.DeepClone(), ["lastName"] = f["lastName"]?.DeepClone(), ["photo"] = f["photo"]?.DeepClone() }).ToArray());
                answer = Friends(player);
                return 200;
            case "integration/getFriends":
                answer = Friends(player);
                return 200;
            case "integration/isFriendsOnline":
                JsonObject online = new JsonObject();
                foreach (JsonNode friend in player.friends)
                {
                    Player found = Find((string)friend["uid"]);
                    online[(string)friend["uid"]] = found != null && tokens.ContainsValue(found);
                }
                answer = online;
                return 200;
            case "integration/isFriendsRegistered":
                answer = new JsonObject { ["uids"] = new JsonArray(body["uids"].AsArray().Where(u => Find((string)u) != null).Select(u => u.DeepClone()).ToArray()) };
                return 200;
            case "integration/friendInfo":
                Player other = Find((string)body["uid"]);
                if (other == null)
                {
                    answer = new JsonObject { ["error"] = "no player " + body["uid"] };
                    return 404;
                }
                answer = new JsonObject { ["name"] = other.info["name"]?.DeepClone(), ["livesAmount"] = other.wealth["LIVES"]?.DeepClone(), ["online"] = tokens.ContainsValue(other), ["campaigns"] = Campaigns(other) };
                return 200;
            case "integration/friendsScores":
                JsonArray scores = new JsonArray();
                foreach (JsonNode friend in player.friends)
                {
                    Player found = Find((string)friend["uid"]);
                    JsonNode level = found != null ? Levels(found).FirstOrDefault(l => (string)l["campaign"] == (string)body["campaign"] && (int?)l["index"] == (int?)body["level"]) : null;
                    if (level != null)
                    {
                        scores.Add(new JsonObject { ["uid"] = found.uid, ["scores"] = level["score"]?.DeepClone() });
                    }
                }
                answer = scores;
                return 200;
            case "integration/gift":
                JsonArray sent = new JsonArray();
                foreach (JsonNode uid in body["uids"].AsArray())
                {
                    Player to = Find((string)uid);
                    if (to != null)
                    {
                        to.gifts.Add(new JsonObject { ["_t"] = "GiftResponse", ["sender"] = player.uid, ["uid"] = to.uid, ["type"] = body["giftType"]?.DeepClone(), ["id"] = body["id"]?.DeepClone(), ["data"] = body["data"]?.DeepClone(), ["date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
                        sent.Add(to.uid);
                    }
                }
                answer = new JsonObject { ["sent"] = sent };
                return 200;
            case "publishLevel":
                levels[(string)body["name"]] = body["data"]?.DeepClone();
                answer = new JsonObject { ["name"] = body["name"]?.DeepClone(), ["levels"] = levels.Count };
                return 200;
        }
        answer = new JsonObject { ["error"] = "unknown url " + path };
        return 404;
    }

    static int Authorize(JsonObject body, out JsonNode answer)
    {
        string uid = (string)body["uid"];
        if (string.IsNullOrEmpty(uid))
        {
            answer = new JsonObject { ["error"] = "no uid" };
            return 400;
        }
        Player player = Find(uid);
        bool newAccount = player == null;
        if (newAccount)
        {
            player = new Player { uid = uid, source = (string)body["source"] };
            players.Add(player);
        }
        string token = Guid.NewGuid().ToString("N");
        tokens[token] = player;
        answer = new JsonObject { ["_t"] = "LoginToken", ["loginToken"] = token, ["newAccount"] = newAccount };
        return 200;
    }

    static Player Find(string uid)
    {
        return players.FirstOrDefault(p => p.uid == uid);
    }

    // The player's friends as the game knows them, with whether they play (registered here) and are online
    static JsonObject Friends(Player player)
    {
        JsonArray friends = new JsonArray();
        foreach (JsonNode friend in player.friends)
        {
            Player found = Find((string)friend["uid"]);
            JsonObject info = friend.DeepClone().AsObject();
            info["online"] = found != null && tokens.ContainsValue(found);
            info["allowMessages"] = found != null;
            friends.Add(info);
        }
        return new JsonObject { ["friends"] = friends };
    }

    // The levels of the player's save (the game's progress: {"levels":[{campaign, index, TimesCompleted, score}]})
    static IEnumerable<JsonNode> Levels(Player player)
    {
        string data = player.save != null ? (string)player.save["data"] : null;
        JsonNode progress = string.IsNullOrEmpty(data) ? null : JsonNode.Parse(data);
        return progress != null && progress["levels"] != null ? progress["levels"].AsArray().Where(l => l != null) : Enumerable.Empty<JsonNode>();
    }

    static JsonObject Campaigns(Player player)
    {
        JsonObject campaigns = new JsonObject();
        foreach (JsonNode level in Levels(player))
        {
            string campaign = (string)level["campaign"];
            if (campaigns[campaign] == null)
            {
                campaigns[campaign] = new JsonObject { ["lastLevel"] = 0, ["levelScores"] = new JsonObject() };
            }
            int index = (int?)level["index"] ?? 0;
            campaigns[campaign]["lastLevel"] = Math.Max((int)campaigns[campaign]["lastLevel"], index);
            campaigns[campaign]["levelScores"][index.ToString()] = level["score"]?.DeepClone() ?? 0;
        }
        return campaigns;
    }
}
