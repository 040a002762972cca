/*
 * Exercises the Menu's settings through the host. It covers the volume sliders and toggles, the
 * music master factor, quality choice and detection from screen size, language switching, and the
 * rate and more-games popups. OpenSettings with clean set to false starts again without clearing
 * PlayerPrefs, which is how the tests check that a choice is kept across a restart. Volume reads
 * the music source's volume, but for other sources it reads the volume of the last one-shot, so a
 * sound must play before it is read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests
{
	// The Menu of a run started afresh (or again, with what the last run kept), its settings shown.
	internal static void OpenSettings(bool clean = true)
	{
		if (clean)
		{
			PlayerPrefs.DeleteAll();
		}
		Host.Start();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Settings");
	}

	static float Volume(string sourceObject)
	{
		AudioSource source = GameObject.Find(sourceObject).GetComponent<AudioSource>();
		return sourceObject == "Music" ? source.volume : source.oneShotVolumes.Last();
	}

	[Fact]
	public void VolumesSetFromTheSlidersApplyToWhatPlaysAndAreKeptAcrossARestart()
	{
		OpenSettings();
		Assert.Equal("MusicMainMenu", GameObject.Find("Music").GetComponent<AudioSource>().clip.name);

		Host.Run("slide MusicVolume 0.5");
		Host.Run("slide SoundVolume 0.25");
		SoundFxManager.instance.PlayCandyDropSound();

		Assert.Equal(0.5f, Volume("Music"));
		Assert.Equal(0.25f, Volume("SoundUtils"));

		OpenSettings(false);
		SoundFxManager.instance.PlayCandyDropSound();
		Assert.Equal(0.5f, Volume("Music"));
		Assert.Equal(0.25f, Volume("SoundUtils"));
		Assert.Equal(0.25f, GameObject.Find("SoundVolume").GetComponent<UISlider>().value);
	}

	// The designer's master factor for the music lowers what plays, not the level the player chose on the slider.
	[Fact]
	public void TheMusicMasterFactorLowersWhatPlaysAndTheSliderKeepsTheChosenLevel()
	{
		PlayerPrefs.DeleteAll();
		Host.Start();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		// The factor is set after the Menu loads and before the settings open; music plays at
		// slider times factor, 0.8 × 0.5 = 0.4.
		VolumeSettings.Instance.musicVolumeModifier = 0.5f;
		Host.Run("click Settings");

		Host.Run("slide MusicVolume 0.8");

		Assert.Equal(0.4f, Volume("Music"));
		Assert.Equal(0.8f, GameObject.Find("MusicVolume").GetComponent<UISlider>().value);
	}

	// A candy sound of no kind (ItemKind.None) is for a candy of any kind.
	[Fact]
	public void ACandySoundForAnyKindPlaysWhenACandyIsKilled()
	{
		// The single sound map has ItemKind.None and ColorKind.None, so it must match whatever
		// candy the drag kills.
		BoardTests.PlayLevel(1);
		AudioClip kill = new AudioClip { name = "AnyCandyKill" };
		SoundCandyManager.instance.candySounds = new List<CandySoundMap>
		{
			new CandySoundMap { itemKind = ItemKind.None, colorKind = ColorKind.None, uiSoundSettingKill = new SoundSettings { clips = new[] { kill } } }
		};

		Host.Run("drag 4 0 4 1");

		Assert.Contains(kill, GameObject.Find("SoundUtils").GetComponent<AudioSource>().oneShots);
	}

	[Fact]
	public void TheVolumeButtonTurnsItsKindOffAndOnAgain()
	{
		OpenSettings();
		Host.Run("slide MusicVolume 0.5");

		// The toggle mutes the music and moves the slider to 0; a second click turns it on at 1,
		// not at the 0.5 chosen before.
		Host.Run("click MusicVolumeToggle");
		Assert.Equal(0f, Volume("Music"));
		Assert.Equal(0f, GameObject.Find("MusicVolume").GetComponent<UISlider>().value);
		Assert.Equal("MusicOff", GameObject.Find("MusicVolumeToggle").GetComponent<UISprite>().spriteName);

		Host.Run("click MusicVolumeToggle");
		Assert.Equal(1f, Volume("Music"));
		Assert.Equal("MusicOn", GameObject.Find("MusicVolumeToggle").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void TheQualitySliderSetsTheLevelWhenTheSettingsCloseAndAutotuneSwitchesBetweenTheDetectedAndTheChosenOne()
	{
		OpenSettings();
		Assert.True(GameObject.Find("AutoDetect").GetComponent<UIToggle>().value);

		Host.Run("slide QualitySlider 0");
		Assert.Equal("Quality: Low", GameObject.Find("QualityLabel").GetComponent<UILabel>().text);
		// The slider only picks Low; the level is applied when this second click on Settings
		// closes the panel.
		Host.Run("click Settings");
		Assert.Equal((int)Quality.LegacyMobile, QualitySettings.GetQualityLevel());

		Host.Run("click Settings");
		// AutoDetect starts on. Turning it off keeps the chosen LegacyMobile, and turning it back
		// on applies CommonMobile, the level detected for this screen.
		Host.Run("click AutoDetect");
		Assert.Equal((int)Quality.LegacyMobile, QualitySettings.GetQualityLevel());
		Host.Run("click AutoDetect");
		Assert.Equal((int)Quality.CommonMobile, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TheChosenQualityIsKeptAfterTheSettingsCloseAndTheSceneChanges()
	{
		OpenSettings();
		// Autotune is switched off first so that slider value 1, labelled High, applies as
		// TopMobile and survives the scene change and a restart.
		Host.Run("click AutoDetect");
		Host.Run("slide QualitySlider 1");
		Host.Run("click Settings");
		Host.Run("click Play");
		Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
		Assert.Equal((int)Quality.TopMobile, QualitySettings.GetQualityLevel());

		OpenSettings(false);
		Assert.Contains("High", GameObject.Find("QualityLabel").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData(480, 800, -1, Quality.LegacyMobile)]
	[InlineData(720, 1280, -1, Quality.CommonMobile)]
	[InlineData(1080, 1920, -1, Quality.TopMobile)]
	[InlineData(1440, 2560, -1, Quality.TopMobile)]
	[InlineData(720, 1280, (int)Quality.TopMobile, Quality.TopMobile)]
	[InlineData(720, 1280, (int)Quality.Fantastic, Quality.CommonMobile)]
	public void TheLevelIsDetectedFromTheScreenUnlessOneAllowedWasChosenWithoutAutotune(int width, int height, int chosen, Quality expected)
	{
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
		// 480x800 gives LegacyMobile, 720x1280 gives CommonMobile, and 1080x1920 or larger gives
		// TopMobile. A chosen TopMobile with autotune off is kept, but a chosen Fantastic falls
		// back to the detected CommonMobile.
		Screen.SetResolution(width, height, true);
		if (chosen >= 0)
		{
			QualityDetection.SetQuality(chosen, false, true);
			QualityDetection.SetAutotuneQuality(false);
			Assert.Equal((int)expected, QualitySettings.GetQualityLevel());
		}

		Assert.Equal(expected, QualityDetection.GetQualityLevel());
	}

	[Fact]
	public void SwitchingTheLanguageChangesTheLabelsAndIsKept()
	{
		OpenSettings();
		Assert.Equal("Music", GameObject.Find("MusicVolumeLabel").GetComponent<TextLabel>().text);

		Host.Run("click Russian");
		Assert.Equal("Музыка", GameObject.Find("MusicVolumeLabel").GetComponent<TextLabel>().text);

		OpenSettings(false);
		Assert.Equal("Музыка", GameObject.Find("MusicVolumeLabel").GetComponent<TextLabel>().text);
	}

	[Fact]
	public void TheRateAndMoreGamesButtonsOpenTheirPopupsAndARatedGameIsNotOfferedAgain()
	{
		OpenSettings();
		Host.Run("click MoreGames");
		Assert.NotNull(Object.FindObjectOfType<ZenmerexPopupMoreGames5>());
		Host.Run("click closeButton");
		Assert.Null(Object.FindObjectOfType<ZenmerexPopupMoreGames5>());

		Host.Run("click RateGame");
		Assert.NotNull(Object.FindObjectOfType<RateGamePopup>());
		Host.Run("click rateButton");
		Assert.Null(Object.FindObjectOfType<RateGamePopup>());

		// After rating, the restarted Menu has no RateGame button at all.
		OpenSettings(false);
		Assert.Null(GameObject.Find("RateGame"));
	}
}
