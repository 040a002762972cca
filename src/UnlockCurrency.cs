/// <summary>
/// Unlock currencies: Ruby 0 as the default and Gold 1.
/// </summary>
public enum UnlockCurrency
{

	Ruby = 0,
	Gold = 1
}
