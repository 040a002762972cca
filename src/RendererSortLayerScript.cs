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
    
    public void SetSorting(string sortingLayerName1, int sortingOrder1)
    {
        sortingLayerName = sortingLayerName1;
        sortingOrder = sortingOrder1;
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
            Debug.LogWarning("No renderer for " + name, gameObject);
        }
    }
}
