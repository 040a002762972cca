public static class IconsHelper
{
	// The sprite name of an icon at a size
	public static string Get(Icons icon, IconSize size)
	{
		if (size == IconSize.Normal)
		{
			return icon.ToString();
		}
		return icon.ToString() + size.ToString();
	}
}
