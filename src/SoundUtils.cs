/*
 * One-shot sounds go through a single AudioSource made on first use and kept across scenes; loops
 * play on the caller's source. Each volume is the caller's value times the saved generic volume,
 * times the VolumeSettings sound volume when that exists.
 */
using System.Collections;
using UnityEngine;

// Plays the game's sounds at the volumes the player set (kept in PlayerPrefs).
public static class SoundUtils
{
	private static AudioSource soundSource;

	private static float GetSoundVolume()
	{
		float volume = PlayerPrefs.GetFloat(PrefsKind.GenericVolume.ToString(), 1f);
		if (VolumeSettings.Instance)
		{
			volume *= VolumeSettings.Instance.GetSoundVolume();
		}
		return volume;
	}

	public static float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat(PrefsKind.MusicVolume.ToString(), 1f);
	}

	public static bool IsVoicesMuted()
	{
		return PlayerPrefs.GetFloat(PrefsKind.VoicesVolume.ToString(), 1f) <= 0f;
	}

	public static void PlaySound(AudioClip clip)
	{
		PlaySound(clip, 1f);
	}

	public static void PlaySound(AudioClip clip, float volume)
	{
		float soundVolume = GetSoundVolume() * volume;
		// Example: generic 0.5, settings 0.8 and volume 1 give 0.4; a result of 0 or less plays
		// nothing.
		if (clip == null || soundVolume <= 0f)
		{
			return;
		}
		GetSoundSource().PlayOneShot(clip, soundVolume);
	}

	// One of the clips, chosen at random.
	public static void PlaySound(AudioClip[] clips, float volume)
	{
		if (clips == null || clips.Length == 0)
		{
			return;
		}
		// Random.Range with ints excludes its upper bound, so every index of clips can be picked.
		PlaySound(clips[Random.Range(0, clips.Length)], volume);
	}

	public static void PlaySoundLoop(AudioSource source, AudioClip clip, float volume)
	{
		if (source == null || clip == null)
		{
			return;
		}
		source.clip = clip;
		source.loop = true;
		// The volume is set once at start; later changes to the settings do not reach a loop
		// already playing.
		source.volume = GetSoundVolume() * volume;
		source.Play();
	}

	// Turns the source down to silence over time, then stops it.
	public static IEnumerator FadeOutStopLoop(AudioSource source, float time)
	{
		float startVolume = source.volume;
		float passed = 0f;
		while (passed < time && source.isPlaying)
		{
			passed += Time.deltaTime;
			source.volume = Mathf.Lerp(startVolume, 0f, passed / time);
			yield return null;
		}
		// Reached when the time is up or the source stopped by itself; the start volume is put
		// back so the source can play again at it.
		source.Stop();
		source.loop = false;
		source.volume = startVolume;
	}

	private static AudioSource GetSoundSource()
	{
		if (soundSource == null)
		{
			GameObject go = new GameObject("SoundUtils");
			Object.DontDestroyOnLoad(go);
			soundSource = go.AddComponent<AudioSource>();
			soundSource.playOnAwake = false;
		}
		return soundSource;
	}
}
