/*
 * Holds inspector-assigned asset lists for popups, dialog faces, music tracks and versus images.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PrefabConfig : MonoBehaviour {

    [Outdated("Now must set PopupManager in GuiSettings")]
	public List<IngamePopupGeneral> Popups;
	public List<Texture2D> DialogFaces;
    [Outdated("Now must set MusicManager in GuiSettings")]
    public List<MusicConfig> MusicTracks;
    public List<MonsterTextureAlternative> VersusImages;
    public List<MonsterTextureAlternative> SmallVersusImages;
}
