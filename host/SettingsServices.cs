// Sound, music, volume, quality and language; screen fitting and skins.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class SceneBuilder
{
	// On the object that lives through the run: the sound effects, the candies' sounds, the music of each scene (blank placeholder clips),
	// the volume settings' prefab, and the settings' popups.
	static void SettingsServices(GameObject services)
	{
		Clips(services.AddComponent<SoundFxManager>());
		SoundSettings kill = new SoundSettings { clips = new[] { Clip("CandyKill") } };
		services.AddComponent<SoundCandyManager>().candySounds = new List<CandySoundMap>
		{
			new CandySoundMap { itemKind = ItemKind.Normal, colorKind = ColorKind.None, uiSoundSettingKill = kill }
		};
		MusicManager music = services.AddComponent<MusicManager>();
		music.MusicTracks = new List<MusicConfig>();
		foreach (MusicTrackKind kind in Enum.GetValues(typeof(MusicTrackKind)))
		{
			if (kind != MusicTrackKind.None)
			{
				music.MusicTracks.Add(new MusicConfig { TrackKind = kind, Clip = Clip("Music" + kind) });
			}
		}
		GuiSettings settings = services.GetComponent<GuiSettings>();
		settings.prefabVolumeSettings = Prefab("VolumeSettings", typeof(VolumeSettings)).GetComponent<VolumeSettings>();
		SettingsPopups(settings);
	}

	// A clip for each clip field of the component, named after it.
	static void Clips(Component component)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(component, Clip(field.Name));
			}
			else if (field.FieldType == typeof(AudioClip[]))
			{
				field.SetValue(component, new[] { Clip(field.Name + "1"), Clip(field.Name + "2") });
			}
			else if (field.FieldType == typeof(List<AudioClip>))
			{
				field.SetValue(component, new List<AudioClip> { Clip(field.Name + "1"), Clip(field.Name + "2"), Clip(field.Name + "3") });
			}
		}
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name, length = 1f };
	}
}
