/// <summary>
/// Caches one string from PlayerPrefs under a per-client key, writing back only changed values.
/// </summary>
public class PrefsString {
	string value;
	private string key;

	public PrefsString (string key, string defaultValue) {
		// Unauthorized sessions share the "dev" suffix, so "name" becomes "namedev"; authorized
		// ones append the client uid.
		this.key = string.Format ("{0}{1}", key, Auth.IsAuthorized () ? Auth.GetClientUid() : "dev");
		value = UnityEngine.PlayerPrefs.GetString(this.key, defaultValue);
	}

	static public implicit operator string(PrefsString x) {
		return x.value;
	}

	public void SetValue(string newValue) {
		// Ordinal string equality, so a null value differs from an empty one.
		if (value != newValue) {
			value = newValue;
			UnityEngine.PlayerPrefs.SetString(key, value);
			UnityEngine.PlayerPrefs.Save ();
		}
	}

	public override string ToString() {
		return value;
	}
}
