/*
 * Maps tutorial kinds to prefab objects set in the inspector and shows only the one for the
 * requested kind. HasTutorialKind answers from a dictionary built on first use, while
 * SetTutorialKind and CloseAll walk the list directly.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class TutorialPrefabConfig
{
    public TutorialKind kind;
    public GameObject prefab;
}

public class TutorialScreenUniversal : TutorialScreen
{
    public List<TutorialPrefabConfig> prefabs = null;

    private Dictionary<TutorialKind, GameObject> prefabsDict = null;

    public void CheckDict()
    {
        // The dictionary is built only while null, so later changes to prefabs are not reflected
        // in it.
        if (prefabsDict == null)
        {
            prefabsDict = new Dictionary<TutorialKind, GameObject>();
            foreach(var config in prefabs)
            {
                // Add throws on a repeated kind, so each kind may appear only once in prefabs.
                prefabsDict.Add(config.kind, config.prefab);
            }
        }
    }

    public override bool HasTutorialKind(TutorialKind tutorialKind)
    {
        CheckDict();
        return prefabsDict.ContainsKey(tutorialKind);
    }

    public override void SetTutorialKind(TutorialKind tutorialKind)
    {
        foreach(var prefab in prefabs)
        {
            NGUITools.SetActiveSelf(prefab.prefab, prefab.kind == tutorialKind);
        }
    }

    protected override void CloseAll()
    {
        foreach (var prefab in prefabs)
        {
            NGUITools.SetActiveSelf(prefab.prefab, false);
        }
    }
}
