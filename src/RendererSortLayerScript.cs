/*
 * Applies the stored sorting layer name and order to this GameObject's Renderer on Awake and
 * Start, in edit mode too. Other code can change both at runtime through the public SetSorting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSortLayerScript : MonoBehaviour 
{
    public string sortingLayerName;

    public int sortingOrder;

    void Awake () 
    {
        SetSorting();
    }

    void Start()
    {
        SetSorting();
    }
    
    public void SetSorting(string layerName, int order)
    {
        sortingLayerName = layerName;
        sortingOrder = order;
        SetSorting();
    }

    void SetSorting()
    {
        var r = GetComponent<Renderer>();
        if(r != null)
        {
            r.sortingLayerName = sortingLayerName;
            r.sortingOrder = sortingOrder;
        }
        else
        {
            // Without a Renderer the values stay stored but are not applied, and a warning is
            // logged instead.
            Debug.LogWarning("No renderer for " + name, gameObject);
        }
    }
}
