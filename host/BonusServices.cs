// The parts of the run for daily, one-time and VIP bonuses, events, scheduled tasks and rewarded video ads.
using UnityEngine;

public static partial class SceneBuilder
{
	// The ad network's id the game is built with (an id of this run's own: the network is the stand-in in stubs/Heyzap).
	public const string HeyzapId = "match3-heyzap";

	// On the object that lives through the run: the game's own table of bonuses, given on start (LocalBonuses), and the video ads' manager.
	// The popups they show (SmallItemPopup for a bonus or a reward, ConfirmPopup for a video offer) are the map's, in GuiSettings.popups.
	static void BonusServices(GameObject services)
	{
		if (!The.config.HasFlag(Flag.LocalBonuses))
		{
			The.config.flags.Add(Flag.LocalBonuses);
		}
		The.config.adConfig.heyzapId = HeyzapId;
		services.AddComponent<BonusSetup>();
		services.AddComponent<UnityAdManager>();
	}
}
