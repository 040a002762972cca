/*
 * On Awake, spawns prefab at this object's position, rotation and parent, then destroys this
 * placeholder object.
 */
using UnityEngine;

public class AutomaticPrefabSpawner : MonoBehaviour
{
    public GameObject prefab;

    void Awake()
    {
        // Without a prefab, the placeholder stays in the scene and only a warning is logged.
        if (prefab == null)
        {
            Debug.LogWarning("Prefab not set for AutomaticPrefabSpawner");
            return;
        }

        var go = (GameObject)Instantiate(prefab, transform.position, transform.rotation);

        if (transform.parent)
        {
            go.transform.parent = transform.parent;
        }

        Destroy(gameObject);
    }
}
