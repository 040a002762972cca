// The objects that live through the whole run, made once in the Loader scene: the GUI settings with the popups' prefabs, the global setup,
// and the services that each part of the game adds (see the scene files).
using UnityEngine;

public static partial class SceneBuilder
{
	static void Services()
	{
		GameObject services = Root("GuiSettings", typeof(GuiSettings), typeof(GlobalSetup));
		GuiSettings settings = services.GetComponent<GuiSettings>();
		GamePopups(settings);
		MapPopups(settings);
		AccountServices(services);
		SettingsServices(services);
		FriendsServices(services);
		BonusServices(services);
		SocialServices(services);
	}
}
