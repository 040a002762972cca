// The settings screen of the Menu scene (volume, quality, language, rate and more games) and the objects that fit the screen,
// sort the renderers and dress the scenes: those of the Menu, and those that the Game and WorldMap scenes hold (their builders call them).
using System;
using System.Collections.Generic;
using DaldeRio.Core;
using GameSpace;
using UnityEngine;

public static partial class SceneBuilder
{
	// The Menu's settings: a Settings checkbox shows and hides the panel; the layout of the Menu around it.
	static void SettingsPanel(GameObject ui)
	{
		GameObject panel = Child(ui, "SettingsPanel", typeof(UIPanel));
		panel.SetActive(false);
		UIButton settings = Button(ui, "Settings");
		settings.gameObject.AddComponent<UIToggle>();
		settings.gameObject.AddComponent<UIToggledObjects>().activate.Add(panel);

		Child(panel, "Back", typeof(UIWidget), typeof(PanelBackground), typeof(StretchToFill));
		GameObject border = Child(panel, "Border", typeof(UISprite), typeof(PanelBorder));
		Child(border, "Header", typeof(UISprite), typeof(PanelHeader));
		Child(border, "Decoration", typeof(UISprite), typeof(PanelDecoration));
		GuiWideSwitcher switcher = panel.AddComponent<GuiWideSwitcher>();
		switcher.TallUI = LocalizedText(panel, "TallUI", "Settings");
		switcher.WideUI = LocalizedText(panel, "WideUI", "Settings");
		switcher.TallUI.SetActive(false);
		switcher.WideUI.SetActive(false);

		Volume(panel, "SoundVolume", SoundEffectType.Sounds, "Sound");
		Volume(panel, "MusicVolume", SoundEffectType.Music, "Music");
		GameObject quality = Child(panel, "QualitySlider", typeof(UISlider));
		QualitySlider qualitySlider = quality.AddComponent<QualitySlider>();
		qualitySlider.AutoDetectCheckbox = Child(quality, "AutoDetect", typeof(BoxCollider), typeof(UISprite), typeof(UIToggle)).GetComponent<UIToggle>();
		LocalizedText(qualitySlider.AutoDetectCheckbox.gameObject, "AutoDetectLabel", "QualityAuto");
		Wire(qualitySlider, "slider");

		GameObject languages = Child(panel, "Languages", typeof(RadialTransformPosition));
		LocalizedText(languages, "LanguageLabel", "Language");
		List<Transform> languageButtons = new List<Transform>();
		foreach (Language language in new[] { Language.English, Language.Russian })
		{
			languageButtons.Add(Button(languages, language.ToString(), () => Localization.language = language.ToString()).transform);
		}
		languages.GetComponent<RadialTransformPosition>().transformList = languageButtons;

		LocalizedText(Child(panel, "RateGame", typeof(UISprite), typeof(RateGameButton)), "RateGameLabel", "RateGame");
		LocalizedText(Child(panel, "MoreGames", typeof(BoxCollider), typeof(UISprite), typeof(UIButton), typeof(OpenMoreGames)), "MoreGamesLabel", "MoreGames");
		ui.AddComponent<ScreenshotEditor>();

		MenuLayout();
	}

	// A slider of one kind of volume, with the button that turns it off and on.
	static void Volume(GameObject parent, string name, SoundEffectType kind, string key)
	{
		GameObject go = Child(parent, name, typeof(UISlider));
		VolumeSlider slider = go.AddComponent<VolumeSlider>();
		slider.soundEffectType = kind;
		slider.toggleButton = Button(go, name + "Toggle");
		LocalizedText(go, name + "Label", key);
	}

	// A text that the game localizes by its key.
	static GameObject LocalizedText(GameObject parent, string name, string key)
	{
		GameObject go = Child(parent, name, typeof(TextLabelLocalize));
		go.GetComponent<TextLabelLocalize>().key = key;
		return go;
	}

	// The Menu's world: a camera that keeps the 720 x 1280 design in view, a background filling the screen, a logo fitted in it,
	// clouds filling it as a group, sorted by layer; and sparkles that go on while the game is paused.
	static void MenuLayout()
	{
		CameraScaleFit cameraFit = roots.Find(r => r.name == "Main Camera").AddComponent<CameraScaleFit>();
		cameraFit.minWidth = 7.2f;
		cameraFit.minHeight = 12.8f;

		GameObject background = Root("Background", typeof(SpriteRenderer), typeof(RendererSortLayerScript), typeof(RenderSorter), typeof(ScaleToFill));
		background.GetComponent<SpriteRenderer>().sprite = Placeholder("MenuBackground", 1080, 1920);
		background.GetComponent<RendererSortLayerScript>().sortingLayerName = "Background";
		GameObject logo = Root("Logo", typeof(SpriteRenderer), typeof(RenderSorter), typeof(RenderSorterStealer), typeof(RenderSorterAnimator), typeof(ScaleToFit));
		logo.GetComponent<SpriteRenderer>().sprite = Placeholder("Logo", 600, 300);
		logo.GetComponent<RenderSorterStealer>().targetSorter = background.GetComponent<RenderSorter>();
		logo.GetComponent<RenderSorterStealer>().orderInLayer = 1;
		GameObject clouds = Root("Clouds", typeof(ScaleGroupToFill));
		Child(clouds, "Cloud1", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Placeholder("Cloud", 400, 200);
		Child(clouds, "Cloud2", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Placeholder("Cloud", 400, 200);
		clouds.transform.Find("Cloud2").localPosition = new Vector3(3f, 1f, 0f);
		Root("Sparkles", typeof(ParticleSystem), typeof(ParticleSortLayerScript), typeof(UnscaledTimeParticle));
		Root("Glow", typeof(ParticleSystem), typeof(ParticleRendererSortLayerScript));
	}

	// The Game scene's background (set to the level's kind), filling the screen, and the skin loader (F5 loads the candies'
	// pictures from Samples beside the game, F6 hides the GUI).
	static void GameLayout(GameObject ui)
	{
		BackgroundSettings settings = Root("BackgroundSettings", typeof(BackgroundSettings)).GetComponent<BackgroundSettings>();
		settings.uiBackground = Root("GameBackground", typeof(SpriteRenderer), typeof(RendererSortLayerScript), typeof(ScaleToFill)).GetComponent<SpriteRenderer>();
		settings.uiBackground.GetComponent<RendererSortLayerScript>().sortingLayerName = "Background";
		settings.backgrounds = new List<BackgroundEntry>();
		foreach (BackgroundKind kind in Enum.GetValues(typeof(BackgroundKind)))
		{
			settings.backgrounds.Add(new BackgroundEntry { backgroundKind = kind, image = Placeholder(kind.ToString(), 1080, 1920) });
		}
		settings.uiBackground.sprite = settings.backgrounds[0].image;
		TextureOverride skin = Root("TextureOverride", typeof(TextureOverride)).GetComponent<TextureOverride>();
		skin.background = settings.uiBackground.gameObject;
		skin.toggle = ui;
	}

	// The board's corners, for GamePrefabs.cornersPrefab: a corner piece for each of the 16 ways cells can meet at a corner.
	static CornersPrefab CornersPrefab()
	{
		CornersPrefab prefab = Prefab("Corners", typeof(CornersPrefab)).GetComponent<CornersPrefab>();
		prefab.corners = new Corners { fillKind = CornerFillKind.Default, corners = new Corner[16] };
		for (int i = 0; i < 16; i++)
		{
			prefab.corners.corners[i] = new Corner { variants = new[] { Prefab("Corner" + i, typeof(SpriteRenderer)) } };
		}
		return prefab;
	}

	// The WorldMap's background: tiles that move slower than the camera as the map scrolls.
	static void MapBackground()
	{
		GameObject tiles = Root("MapBackground");
		for (int i = 0; i < 2; i++)
		{
			GameObject tile = Child(tiles, "BackgroundTile" + i, typeof(SpriteRenderer), typeof(Background));
			tile.GetComponent<SpriteRenderer>().sprite = Placeholder("MapBackground", 1080, 1920);
			tile.transform.localPosition = new Vector3(0f, 19.2f * i, 0f);
			tile.GetComponent<Background>().scale = 0.5f;
			tile.GetComponent<Background>().VerticalMovement = true;
		}
	}

	// The rate popup and the more-games popup, among GuiSettings' popups; a tap on the shade behind either closes it.
	static void SettingsPopups(GuiSettings settings)
	{
		GameObject rate = Prefab("RateGamePopup");
		WindowBackground(rate);
		LocalizedText(rate, "Text", "RateGameText");
		RateGamePopup ratePopup = Wire(rate.AddComponent<RateGamePopup>());
		ratePopup.storeUrl = "market://details?id=com.example.match3";
		settings.popups.Add(ratePopup);

		GameObject moreGames = Prefab("ZenmerexPopupMoreGames5");
		WindowBackground(moreGames);
		ZenmerexPopupMoreGames5 moreGamesPopup = Wire(moreGames.AddComponent<ZenmerexPopupMoreGames5>());
		moreGamesPopup.gameButtons = new[] { Button(moreGames, "Game1"), Button(moreGames, "Game2") };
		moreGamesPopup.gameUrls = new[] { "market://details?id=com.example.game1", "market://details?id=com.example.game2" };
		settings.popups.Add(moreGamesPopup);
	}

	// The shade behind a window, a click on which closes it.
	static void WindowBackground(GameObject window)
	{
		Child(window, "WindowBackground", typeof(UIWidget), typeof(BoxCollider), typeof(WindowBackgroundCloser));
	}

	// A blank placeholder picture of that size (100 pixels a unit).
	static Sprite Placeholder(string name, int width, int height)
	{
		Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f), 100f);
		sprite.name = name;
		return sprite;
	}
}
