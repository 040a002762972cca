/*
 * Holds a friend's name, lives, rating, online flag and per-campaign progress, built from JSON and
 * able to record scores locally; ToString dumps it for logging.
 */
using Boomlagoon.JSON;
using System.Text;

public class FriendInfoResponse
{
	public int rating = 1200;
	public string name;
	public string lastName;

	public int livesAmount;
	public bool online;

	public LevelsStatus campaigns;

	public static FriendInfoResponse Deserialize(string s) {
		JsonObject json = JsonObject.Parse(s);
		return DeserializeJson(json);
	}

	public static FriendInfoResponse DeserializeJson(JsonObject source) {
		if (source == null)
			return null;
		FriendInfoResponse result = new FriendInfoResponse();
		result.name = source.GetString("name");
		result.lastName = source.GetString("lastName");
		result.livesAmount = (int) source.GetLong("livesAmount");
		// The 1200 default is replaced by whatever GetLong returns here, so it only holds for
		// instances built with new.
		result.rating = (int) source.GetLong("rating");
		result.online = source.GetBoolean("online");
		JsonObject campaignsJson = source.GetObject("campaigns");
		if (campaignsJson != null) {
			result.campaigns = LevelsStatus.DeserializeJson(campaignsJson);
		}
		return result;
	}

	public void AddScore(Campaign campaign, int level, int score) {
		// Campaign progress is created on the first score, so a friend whose JSON had no campaigns
		// can still record one.
		if (campaigns == null) {
			campaigns = new LevelsStatus();
		}
		campaigns.AddScore(campaign, level, score);
	}

	public override string ToString()
	{
		var builder = new StringBuilder(256);
		if (campaigns != null) {
			// Each campaign key is printed with its lastLevel, one per line.
			foreach (var keyValue in campaigns.levels) {
				builder.Append(keyValue.Key + "=>" + keyValue.Value.lastLevel);
				builder.Append("\n");
			}
		}

		return "FriendInfoResponse:\nName: " + name + "\nLastname: " + lastName + "\nLives: " + livesAmount + "\nRating: " + rating + "\n Campaigns:" + builder;
	}
}
