/*
 * Collects prefab configs from any caller into one shared list, skipping nulls and configs already
 * held. It then finds a monster's versus image by searching the configs in the order they were
 * added.
 */
using System.Collections.Generic;

public static class PrefabLibrary
{
	static readonly List<PrefabConfig> configs = new List<PrefabConfig>();

	public static void Add(List<PrefabConfig> prefabConfigs)
	{
		if (prefabConfigs == null)
		{
			return;
		}
		foreach (PrefabConfig config in prefabConfigs)
		{
			if (config != null && !configs.Contains(config))
			{
				configs.Add(config);
			}
		}
	}

	public static MonsterTextureAlternative GetVersusImage(MonsterKind monsterKind, VersusImageKind versusKind)
	{
		// Entries that have come to compare equal to null since Add are dropped, so the loop reads
		// none of them.
		configs.RemoveAll(config => config == null);
		foreach (PrefabConfig config in configs)
		{
			List<MonsterTextureAlternative> images = versusKind == VersusImageKind.Small ? config.SmallVersusImages : config.VersusImages;
			if (images == null)
			{
				continue;
			}
			foreach (MonsterTextureAlternative image in images)
			{
				if (image != null && image.monsterKind == monsterKind)
				{
					return image;
				}
			}
		}
		// There is no image for the monster in that size in any config.
		return null;
	}
}
