using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test drives the game through Host and PlayerLoop and finds objects by their scene names, so
/// renaming an object in a scene breaks the test that looks it up.
/// </summary>
public class LayoutTests
{
	/// <summary>
	/// GameObject.Find sees only active objects, so each name read here has to be active at the
	/// moment it is asked for.
	/// </summary>
	static Vector3 Scale(string name)
	{
		return GameObject.Find(name).transform.localScale;
	}

	// The Menu's camera keeps 7.2 x 12.8 units in view; the background (10.8 x 19.2) fills the view, the logo (6 x 3) fits in it,
	// the clouds (7 x 3 together) fill it in whole steps, and the settings' back (a GUI 1536 pixels high at most) stretches over the screen.
	[Theory]
	[InlineData(720, 1280, 6.4f, 0.667f, 0.667f, 1.2f, 5f, 720, 1280)]
	[InlineData(1280, 720, 6.4f, 2.107f, 2.107f, 3.793f, 5f, 1280, 720)]
	[InlineData(720, 1600, 8f, 0.833f, 0.833f, 1.2f, 6f, 692, 1536)]
	public void TheScreenCommandRefitsEachObjectByItsRule(int width, int height, float cameraSize, float backgroundX, float backgroundY, float logo, float clouds, int backWidth, int backHeight)
	{
		SettingsTests.OpenSettings();
		// The screen changes after the Menu is up, so each object is checked on its refit to a
		// changed screen, not on its first layout.
		Host.Run("screen " + width + " " + height);

		// Half of the height in view: 720 x 1280 shows exactly 7.2 x 12.8 (6.4). 1280 x 720 keeps
		// 12.8 high (6.4). 720 x 1600 is too narrow, so 7.2 / 0.45 = 16 high gives 8.
		Assert.Equal(cameraSize, Camera.main.orthographicSize, 3);
		// Filling takes the larger of the two ratios. For 1280 x 720 the view is 22.76 x 12.8,
		// giving 22.76 / 10.8 = 2.107 against 12.8 / 19.2 = 0.667. For 720 x 1600 it is 16 / 19.2
		// = 0.833 against 0.667.
		Assert.Equal(backgroundX, Scale("Background").x, 3);
		Assert.Equal(backgroundY, Scale("Background").y, 3);
		// Fitting takes the smaller of the two ratios. For 1280 x 720, 22.76 / 6 = 3.793 is under
		// 12.8 / 3 = 4.267. The tall screens give 7.2 / 6 = 1.2.
		Assert.Equal(logo, Scale("Logo").x, 3);
		Assert.Equal(logo, Scale("Logo").y, 3);
		// This is compared exactly because the count is whole. 12.8 / 3 = 4.27 rounds up to 5, and
		// 16 / 3 = 5.33 rounds up to 6.
		Assert.Equal(clouds, Scale("Clouds").x);
		// A 1600 height is over 1536, so the GUI is scaled by 0.96, and the width 720 x 0.96 =
		// 691.2 is expected as 692.
		Assert.Equal(backWidth, GameObject.Find("Back").GetComponent<UIWidget>().width);
		Assert.Equal(backHeight, GameObject.Find("Back").GetComponent<UIWidget>().height);
	}

	// A mesh fitted to the screen takes the smaller of its two scales (in whole units), as a fitted sprite does.
	[Fact]
	public void AFittedMeshTakesTheSmallerScale()
	{
		SettingsTests.OpenSettings();
		GameObject logo = new GameObject("MeshLogo", typeof(MeshRenderer));
		logo.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { mainTexture = new Texture2D(600, 300) };
		logo.AddComponent<ScaleToFit>();

		// The expected scale keeps the 2:1 proportion of the 600 x 300 texture, which is the only
		// size the mesh is given.
		Assert.Equal(new Vector3(8f, 4f, 1f), logo.transform.localScale);
	}

	// Without a camera, a widget stretched in absolute measure still takes the screen's size when it changes.
	[Fact]
	public void AnAbsoluteStretchWithoutACameraFollowsTheScreen()
	{
		// The loop starts empty and no camera is ever created, so the stretch can only follow the
		// screen itself.
		PlayerLoop.Reset();
		GameObject back = new GameObject("Back", typeof(UIWidget));
		back.transform.SetParent(new GameObject("UI Root", typeof(UIRoot)).transform, false);
		back.AddComponent<StretchToFill>().absolute = true;

		Screen.SetResolution(1280, 720, true);
		// One frame is all the widget gets to follow the new screen size.
		PlayerLoop.Frame();
		Assert.Equal(1280, back.GetComponent<UIWidget>().width);
		Assert.Equal(720, back.GetComponent<UIWidget>().height);
	}

	// The logo's sorter animator, once enabled, keeps the logo on its layer until an animation sets another (by its place among the layers).
	[Fact]
	public void TheLogosSorterAnimatorKeepsItsLayerAndAppliesTheAnimatedOne()
	{
		SettingsTests.OpenSettings();
		RenderSorterAnimator animator = GameObject.Find("Logo").GetComponent<RenderSorterAnimator>();
		animator.Enabled = true;
		Host.Run("wait 1");
		// Right after enabling, the sorter is still on layer 0 because no animation has set a
		// layer yet.
		Assert.Equal(0, animator.Sorter.LayerId);

		animator.LayerId = 6;
		Host.Run("wait 1");
		// The animated value 6 is a place among the layers, and the sorter gets the unique id at
		// that place, not 6 itself.
		Assert.Equal(SortingLayerExposer.UniqueIds[6], animator.Sorter.LayerId);
	}

	// A map background reacting to the mouse follows the point the mouse is over at its pace (half): 100 pixels off the centre are a unit.
	[Fact]
	public void AMouseReactingBackgroundFollowsThePointUnderTheMouse()
	{
		PlayerPrefs.DeleteAll();
		Host.Start();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Play");
		Transform tile = GameObject.Find("BackgroundTile0").transform;
		tile.GetComponent<Background>().MouseReact = true;

		// The point (460, 740) is 100 pixels right of and above the centre of a 720 x 1280 screen.
		// That is one unit each way, and at half pace the tile moves 0.5.
		Input.mousePosition = new Vector3(460f, 740f);
		Host.Run("wait 1");
		Assert.Equal(0.5f, tile.position.x, 3);
		Assert.Equal(0.5f, tile.position.y, 3);
	}

	// Clearing a shade's duplicate colliders (buttons in uGUI) leaves those of the buttons on the shade alone.
	[Fact]
	public void AShadesCleanUpLeavesItsButtonsColliders()
	{
		PlayerLoop.Reset();
		foreach (GameObject button in Shade(typeof(WindowBackgroundCloser), typeof(UIWidget), typeof(BoxCollider)))
		{
			Assert.NotNull(button.GetComponent<BoxCollider>());
		}
		foreach (GameObject button in Shade(typeof(WindowBackgroundCloserUGUI), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button)))
		{
			Assert.NotNull(button.GetComponent<UnityEngine.UI.Button>());
		}
	}

	static GameObject[] Shade(System.Type closer, System.Type widget, System.Type collider)
	{
		// The shade carries the same collider type as its buttons, so the clean-up finds
		// duplicates both on it and beneath it.
		GameObject shade = new GameObject("Shade", widget, collider);
		GameObject[] buttons = { new GameObject("Yes", collider), new GameObject("No", collider) };
		foreach (GameObject button in buttons)
		{
			button.transform.SetParent(shade.transform, false);
		}
		// The closer is added last, after the buttons are parented, so its clean-up sees them as
		// the shade's children.
		shade.AddComponent(closer);
		return buttons;
	}

	// A text label's colour set while the game runs colours its texts.
	[Fact]
	public void ALabelTakesTheColourSetWhileTheGameRuns()
	{
		PlayerLoop.Reset();
		GameObject label = new GameObject("Label");
		new GameObject("Text", typeof(TextMesh)).transform.SetParent(label.transform, false);
		// The TextMesh child exists before the colour is set, so the colour has a text to reach.
		label.AddComponent<TextLabel>().SetColor(Color.red);

		Assert.Equal(Color.red, label.GetComponentInChildren<TextMesh>().color);
	}

	[Fact]
	public void AWideScreenShowsTheWideGui()
	{
		PlayerPrefs.DeleteAll();
		Host.Start();
		// The screen is set before the Menu loads, so the Settings are built for the wide screen
		// from the start.
		Host.Run("screen 1280 720");
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Settings");

		Assert.NotNull(GameObject.Find("WideUI"));
		Assert.Null(GameObject.Find("TallUI"));
	}

	[Fact]
	public void ClickingAWindowsBackgroundClosesItAndOnlyTheTopWindowsDoes()
	{
		SettingsTests.OpenSettings();
		Host.Run("click RateGame");
		Host.Run("click WindowBackground");
		Assert.Null(Object.FindObjectOfType<RateGamePopup>());

		RateGamePopup.ShowPopup(null);
		// This popup opens after the rate popup and lies above it.
		ZenmerexPopupMoreGames5.ShowPopup();
		PlayerLoop.Frame();
		RateGamePopup below = Object.FindObjectOfType<RateGamePopup>();
		// Closing the lower window leaves it open and only fades its background to alpha 0 beneath
		// the top one.
		below.GetComponentInChildren<WindowBackgroundCloser>().Close();
		Assert.NotNull(Object.FindObjectOfType<RateGamePopup>());
		Assert.Equal(0f, below.GetComponentInChildren<WindowBackgroundCloser>().GetWidget().alpha);

		// Each click on the background closes only the topmost window, so two clicks are needed
		// for two windows.
		Host.Run("click WindowBackground");
		Assert.Null(Object.FindObjectOfType<ZenmerexPopupMoreGames5>());
		Host.Run("click WindowBackground");
		Assert.Null(Object.FindObjectOfType<RateGamePopup>());
	}

	[Fact]
	public void AScreenshotIsWrittenAsAPngOfTheScreen()
	{
		SettingsTests.OpenSettings();
		// Files left by earlier runs are removed, so Assert.Single counts only this capture.
		foreach (string old in Directory.GetFiles(Application.persistentDataPath, "Screenshot_*.png"))
		{
			File.Delete(old);
		}

		Host.Run("screenshot");

		string[] files = Directory.GetFiles(Application.persistentDataPath, "Screenshot_*.png");
		Assert.Single(files);
		Texture2D picture = new Texture2D(2, 2);
		Assert.True(picture.LoadImage(File.ReadAllBytes(files[0])));
		// The picture has the size of the screen the game started with, 720 x 1280.
		Assert.Equal(720, picture.width);
		Assert.Equal(1280, picture.height);
	}

	[Fact]
	public void F5LoadsTheSkinsPicturesOverTheCandiesOfItsColour()
	{
		SettingsTests.OpenSettings();
		string samples = Path.Combine(Application.dataPath, "Samples");
		Directory.CreateDirectory(samples);
		// A 64-pixel-wide capture makes the loaded picture recognisable by its width.
		Screen.SetResolution(64, 32, true);
		// The file name ties the picture to candies of kind Normal and colour Red1.
		Application.CaptureScreenshot(Path.Combine(samples, "NormalRed1.png"));
		NormalCandy red = Candy(ColorKind.Red1);
		NormalCandy green = Candy(ColorKind.Green0);
		TextureOverride skin = new GameObject("TextureOverride").AddComponent<TextureOverride>();
		skin.toggle = new GameObject("Gui");

		Host.Run("key F5");
		// The samples are deleted right after F5, so the sprite checked below comes from the load
		// done by that key press.
		Directory.Delete(samples, true);

		Assert.Equal(64, red.GetComponentInChildren<SpriteRenderer>().sprite.texture.width);
		// No sample exists for Green0, so that candy's sprite stays null.
		Assert.Null(green.GetComponentInChildren<SpriteRenderer>().sprite);
		Host.Run("key F6");
		Assert.False(skin.toggle.activeSelf);
	}

	static NormalCandy Candy(ColorKind color)
	{
		NormalCandy candy = new GameObject("Candy" + color).AddComponent<NormalCandy>();
		candy.Color = color;
		// The SpriteRenderer sits on a child, where the skin's sprite is looked for with
		// GetComponentInChildren.
		new GameObject("Sprite", typeof(SpriteRenderer)).transform.SetParent(candy.transform, false);
		return candy;
	}
}
