/*
 * Wraps the Renderer on this GameObject and exposes its sorting layer name, layer id and order in
 * layer. The Renderer is found lazily and cached. When there is no Renderer, setters do nothing
 * and getters return an empty string or 0.
 */
using UnityEngine;

public class RenderSorter : MonoBehaviour
{
    public string Layer
    {
        get
        {
            if(HaveRenderer())
            {
                return Renderer.sortingLayerName;
            }

            return string.Empty;
        }
        set
        {
            if(HaveRenderer())
            {
                Renderer.sortingLayerName = value;
            }
        }
    }

    public int LayerId
    {
        get
        {
            if(HaveRenderer())
            {
                return Renderer.sortingLayerID;
            }

            return 0;
        }
        set
        {
            if(HaveRenderer())
            {
                Renderer.sortingLayerID = value;
            }
        }
    }

    public int OrderInLayer
    {
        get
        {
            if(HaveRenderer())
            {
                return Renderer.sortingOrder;
            }

            return 0;
        }
        set
        {
            if(HaveRenderer())
            {
                Renderer.sortingOrder = value;
            }
        }
    }

    private Renderer _Renderer;
    public Renderer Renderer
    {
        get
        {
            // Unity's overloaded null check makes a destroyed Renderer count as null, so it is
            // fetched again. When no Renderer exists, GetComponent is repeated on every access.
            if(_Renderer == null)
            {
                _Renderer = GetComponent<Renderer>();
            }

            return _Renderer;
        }
    }

    public bool HaveRenderer()
    {
        return Renderer != null;
    }
}
