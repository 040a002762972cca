/// <summary>
/// Story popups numbered 0 to 9: an intro at 1, then start, mid and finale entries per campaign.
/// </summary>
public enum StoryPopups
{

	None = 0,
	WorldmapIntroPopup = 1,
	Worldmap1stCampMid = 2,
	Worldmap2ndCampStart = 3,
	Worldmap2ndCampMid = 4,
	Worldmap3rdCampStart = 5,
	Worldmap3rdCampMid = 6,
	Worldmap4thCampStart = 7,
	Worldmap4thCampMid = 8,
	Worldmap4thCampFinale = 9
}
