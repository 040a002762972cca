using DaldeRio.Core;
using UnityEngine;

// A volume slider of the settings: the volume of one kind of sound (music, sounds or voices), kept in PlayerPrefs;
// its button turns that kind off, and on again.
public class VolumeSlider : AbstractVolumeSlider
{
	public SoundEffectType soundEffectType = SoundEffectType.Music;
	public UIProgressBar slider;
	public UIButton toggleButton;

	public override UIProgressBar GetSlider()
	{
		return slider;
	}

	public override void SetSlider(UIProgressBar aSlider)
	{
		slider = aSlider;
	}

	public override UIButton GetToggleButton()
	{
		return toggleButton;
	}

	protected override void ToggleVolume()
	{
		SetVolume(GetVolume() > 0f ? 0f : 1f);
	}

	// The button shows the kind on or off: its sprite is named after both, e.g. MusicOff.
	protected override void SyncIcon()
	{
		UISprite icon = toggleButton != null ? toggleButton.GetComponent<UISprite>() : null;
		if (icon != null)
		{
			icon.spriteName = soundEffectType + (GetVolume() > 0f ? "On" : "Off");
		}
	}

	protected override void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat(GetPrefsKind().ToString(), volume);
		PlayerPrefs.Save();
		if (soundEffectType == SoundEffectType.Music)
		{
			Music.SyncVolume();
		}
	}

	protected override float GetVolume()
	{
		return PlayerPrefs.GetFloat(GetPrefsKind().ToString(), 1f);
	}

	private PrefsKind GetPrefsKind()
	{
		switch (soundEffectType)
		{
			case SoundEffectType.Music:
				return PrefsKind.MusicVolume;
			case SoundEffectType.Voices:
				return PrefsKind.VoicesVolume;
			default:
				return PrefsKind.GenericVolume;
		}
	}
}
