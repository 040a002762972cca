// The Loader scene (Scenes.Loader, the first one the player loads) and the Menu scene that it loads next.
using UnityEngine;

public static partial class SceneBuilder
{
	static void Loader()
	{
		GameObject ui = Cameras();
		LoaderLogic loader = Root("Loader", typeof(LoaderLogic)).GetComponent<LoaderLogic>();
		loader.loadingObject = Child(ui, "Loading", typeof(UILabel));
		loader.loadingObject.GetComponent<UILabel>().text = "Loading...";
		Services();
	}

	static void Menu()
	{
		GameObject ui = Cameras();
		Button(ui, "Play", () => PreloadScreen.LoadScene(Scenes.WorldMap));
		SettingsPanel(ui);
		NameSelector(ui);
	}
}
