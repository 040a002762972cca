// The ids the game's ad networks know it by.
[System.Serializable]
public class AdConfig
{
	public string heyzapId = string.Empty;
}
