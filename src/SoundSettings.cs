using UnityEngine;

// A sound of the GUI: one of its clips, at its volume.
[System.Serializable]
public class SoundSettings
{
	public AudioClip[] clips;
	[Range(0f, 1f)]
	public float volume = 1f;

	public void Play()
	{
		SoundUtils.PlaySound(clips, volume);
	}
}
