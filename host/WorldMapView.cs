// What the world map shows of each level: its button's name, its sprite (done, current, locked, or a gate's) and its stars.
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static partial class View
{
	static void LevelButtons(StringBuilder sb)
	{
		List<string> levels = CampaignsMap.GetLevelButtonList().Where(b => b.gameObject.activeInHierarchy)
			.Select(b => (b.name + " " + b.levelSprite.spriteName + " " + new string('*', b.stars.Count(s => s.activeSelf))).TrimEnd()).ToList();
		if (levels.Count > 0)
		{
			sb.AppendLine("levels: " + string.Join(" | ", levels));
		}
	}
}
