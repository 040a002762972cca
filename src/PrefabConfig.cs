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

    // The popup prefab of kind T that a prefab config of the scene holds, or null.
    internal static T FindPopup<T>() where T : IngamePopupGeneral
    {
        foreach (PrefabConfig config in FindObjectsOfType<PrefabConfig>())
        {
            if (config.Popups == null)
            {
                continue;
            }
            foreach (IngamePopupGeneral popup in config.Popups)
            {
                if (popup is T)
                {
                    return (T)popup;
                }
            }
        }
        return null;
    }

    // A copy of that prefab shown under the scene's GUI root, or null when there is none.
    internal static T InstantiatePopup<T>() where T : IngamePopupGeneral
    {
        T prefab = FindPopup<T>();
        if (prefab == null)
        {
            return null;
        }
        UIRoot root = FindObjectOfType<UIRoot>();
        GameObject go = NGUITools.AddChild(root != null ? root.gameObject : null, prefab.gameObject);
        NGUITools.SetActive(go, true);
        return go.GetComponent<T>();
    }
}
