/*
 * Provides one scene-persistent object holding sound and music volume factors, which the inspector
 * limits to 0–1. It is created from the GuiSettings prefab on first request.
 */
using UnityEngine;

public class VolumeSettings : MonoBehaviour {

	private static VolumeSettings singleton;

	[Range(0f, 1f)]
	public float soundVolumeModifier = 1f;

	[Range(0f, 1f)]
	public float musicVolumeModifier = 1f;

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads, and any later duplicate
	/// destroys its own GameObject.
	/// </summary>
	void Awake () {
		if (singleton == null) {
			singleton = this;
			DontDestroyOnLoad(singleton.gameObject);
		} else {
			if(singleton != this) {
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Returns null when GuiSettings or its prefab is missing. Instantiating runs Awake, which also
	/// keeps the copy across scene loads.
	/// </summary>
	public static VolumeSettings Instance {
		get {
			if (singleton == null) {
				GuiSettings settings = GuiSettings.GetInstance();
				
				if(settings != null && settings.prefabVolumeSettings != null) {
					singleton = Instantiate(settings.prefabVolumeSettings, Vector3.zero, Quaternion.identity) as VolumeSettings;
				}

			}

			return singleton;
		}
	}

	public float GetSoundVolume () {
		return soundVolumeModifier;
	}

	public float GetMusicVolume () {
		return musicVolumeModifier;
	}

}
