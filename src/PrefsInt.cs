/// <summary>
/// Caches one integer from PlayerPrefs under a key tied to the client, writing it back only when it
/// changes.
/// </summary>
public class PrefsInt {
	int value;
	private string key;

	public PrefsInt (string key, int defaultValue) {
		// The client uid is appended to the key, e.g. "score" with uid 42 gives "score42".
		this.key = string.Format ("{0}{1}", key, Auth.GetClientUid());
		value = UnityEngine.PlayerPrefs.GetInt(this.key, defaultValue);
	}

	static public implicit operator int(PrefsInt x) {
		return x.value;
	}

	public void SetValue(int newValue) {
		// Equal values skip both the write and the disk save.
		if (value != newValue) {
			value = newValue;
			UnityEngine.PlayerPrefs.SetInt(key, value);
			UnityEngine.PlayerPrefs.Save ();
		}
	}
}
