// The WorldMap scene: the campaigns' level buttons, requirements and story.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	// The level of the first campaign that is a gate: it opens with friends, after a wait, or with VIP.
	public const int GateLevel = 4;

	static void WorldMap()
	{
		GameObject ui = Cameras();
		MapBackground();
		GameObject world = Root("WorldMap", typeof(WorldMapMilkMonsters), typeof(CampaignMapLevelListener), typeof(StoryManager));
		WorldMapMilkMonsters worldMap = world.GetComponent<WorldMapMilkMonsters>();
		worldMap.levelListener = world.GetComponent<CampaignMapLevelListener>();
		worldMap.levelRequirementsPanel = RequirementsPanel(ui);
		world.GetComponent<StoryManager>().events = new List<StoryEvent> { StoryEventAfter(2) };

		CampaignsMap map = Root("CampaignsMap", typeof(CampaignsMap)).GetComponent<CampaignsMap>();
		map.scrollType = MapScrollType.Vertical;
		map.mapCamera = Child<Camera>(map.gameObject, "MapCamera");
		map.mapCamera.orthographic = true;
		map.mapCamera.orthographicSize = 6.4f;
		map.mapCamera.transform.position = new Vector3(0f, 0f, -10f);
		int count = The.campaigns != null ? The.campaigns.GetLevelCount(Campaign.FirstCampaign) : 0;
		for (int totalIndex = 1; totalIndex <= count; totalIndex++)
		{
			LevelButton(map.gameObject, totalIndex);
		}
		Child(map.gameObject, "ShopButton", typeof(BoxCollider), typeof(ShopButtonWorldMap)).GetComponent<ShopButtonWorldMap>().levelIndex = 1;
		AskLivesButton(ui);
		SocialButtons(ui);
	}

	// A place of a level on the map (named by LevelButtonWithTotalIndex) and its button, named Level1, Level2... to be clicked.
	static void LevelButton(GameObject map, int totalIndex)
	{
		GameObject place = Child(map, "LevelButtonLoaderUnity", typeof(LevelButtonWithTotalIndex));
		place.transform.localPosition = new Vector3(totalIndex % 2 == 0 ? 1.5f : -1.5f, 2.5f * (totalIndex - 1), 0f);
		LevelButtonWithTotalIndex loader = place.GetComponent<LevelButtonWithTotalIndex>();
		loader.totalIndex = totalIndex;
		UIButton button = Button(place, "Level" + totalIndex);
		LevelButtonNew levelButton = button.gameObject.AddComponent<LevelButtonNew>();
		loader.levelButton = levelButton;
		levelButton.levelSprite = button.GetComponent<UISprite>();
		levelButton.levelLabel = Child<UILabel>(button.gameObject, "levelLabel");
		levelButton.stars = new List<GameObject>();
		for (int star = 1; star <= 3; star++)
		{
			levelButton.stars.Add(Child(button.gameObject, "Star" + star, typeof(UISprite)));
		}
		button.gameObject.AddComponent<CampaignColor>().button = button;
		if (totalIndex == GateLevel)
		{
			levelButton.requirements = new LevelRequirements
			{
				type = LevelRequirementType.Or,
				requirements = new List<LevelRequirements>
				{
					new LevelRequirements { type = LevelRequirementType.Friends, amount = 3 },
					new LevelRequirements { type = LevelRequirementType.Time, amount = 24 },
					new LevelRequirements { type = LevelRequirementType.Vip }
				}
			};
		}
	}

	// What a gate level asks for: one panel for each kind of requirement, with the board of the level; hidden until a gate is clicked.
	static GameObject RequirementsPanel(GameObject ui)
	{
		GameObject panel = Child(ui, "LevelRequirementsPanel", typeof(UIPanel));
		panel.SetActive(false);
		Button(panel, "CloseRequirements", () => NGUITools.SetActive(panel, false));

		LevelRequirementsButtonFriends friends = Child<LevelRequirementsButtonFriends>(panel, "Friends");
		friends.unlockButton = Button(friends.gameObject, "UnlockFriends");
		Wire(friends);

		LevelRequirementsButtonTime time = Child<LevelRequirementsButtonTime>(panel, "Time");
		time.unlockButton = Button(time.gameObject, "UnlockTime");
		time.timeCountdown = Child(time.gameObject, "timeCountdown", typeof(UILabel), typeof(CountDown)).GetComponent<CountDown>();

		LevelRequirementsButtonVip vip = Child<LevelRequirementsButtonVip>(panel, "Vip");
		vip.unlockButton = Button(vip.gameObject, "UnlockVip");
		Wire(vip);

		Minimap minimap = Child<Minimap>(panel, "Minimap");
		minimap.mapPanel = Child(minimap.gameObject, "mapPanel");
		minimap.spritePrefab = Prefab("MinimapCell", typeof(UISprite), typeof(CellConfigSprite)).GetComponent<CellConfigSprite>();
		Wire(minimap.spritePrefab);
		return panel;
	}

	// A story popup on entering the map once the level is passed, with a comic put on the map after it.
	static StoryEvent StoryEventAfter(int passedLevel)
	{
		GameObject comix = Prefab("Comix", typeof(Comix));
		for (int page = 1; page <= 3; page++)
		{
			ComixPage comixPage = Child<ComixPage>(comix, "Page" + page);
			comixPage.Baloon = Child(comixPage.gameObject, "Baloon", typeof(UISprite));
			comixPage.gameObject.SetActive(false);
			comix.GetComponent<Comix>().Pages.Add(comixPage.gameObject);
		}
		return new StoryEvent
		{
			actionPlace = StoryZone.Worldmap,
			condition = StoryCondition.OnEnterScene,
			action = StoryAction.PopUp,
			delayMS = 500,
			passedLevel = passedLevel,
			popup = StoryPopups.Worldmap1stCampMid,
			objectsToSpawn = new List<StoryGameObjectsToSpawn> { new StoryGameObjectsToSpawn { delayMS = 1000, prefab = comix } }
		};
	}

	// The popups the map opens: the story's and a locked level's message.
	static void MapPopups(GuiSettings settings)
	{
		ConfirmPopup confirm = Wire(Prefab("ConfirmPopup", typeof(UIPanel), typeof(ConfirmPopup)).GetComponent<ConfirmPopup>());
		confirm.confirmLabel.text = "OK";
		foreach (StoryPopups picture in Enum.GetValues(typeof(StoryPopups)))
		{
			confirm.pictures.Add(Child(confirm.gameObject, picture.ToString(), typeof(UISprite)));
		}
		settings.popups.Add(confirm);
		SmallItemPopup small = Wire(Prefab("SmallItemPopup", typeof(UIPanel), typeof(SmallItemPopup)).GetComponent<SmallItemPopup>());
		small.buttonLabel.text = "OK";
		settings.popups.Add(small);
	}
}
