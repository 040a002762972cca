/*
 * On Awake, replaces this object with a copy of prefab at its position and rotation, under the
 * same parent if it has one.
 */
using UnityEngine;

public class AutoPrefabReplacer : MonoBehaviour
{
    public GameObject prefab;

    void Awake()
    {
        var go = (GameObject)Instantiate(prefab, transform.position, transform.rotation);

        if (transform.parent)
        {
            go.transform.parent = transform.parent;
        }

        Destroy(gameObject);
    }
}
