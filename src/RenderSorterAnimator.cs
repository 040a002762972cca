/*
 * Lets animation drive a sibling RenderSorter through float fields: LayerId is an index into
 * SortingLayerExposer.UniqueIds, and OrderInLayer is the order. On enable and start, the sorter's
 * current values are copied into these fields so they begin in sync. Each Update then rounds the
 * floats and writes any changes back, but only while Enabled, and outside play mode only if
 * ExecuteInEditMode is set.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RenderSorter))]
public class RenderSorterAnimator : MonoBehaviour
{
    [Tooltip("Layer id")]
    public float LayerId;

    [Tooltip("Order in layer")]
    public float OrderInLayer;

    [Tooltip("When enabled assings animator made changes to Sorter")]
    public bool Enabled;

    [Tooltip("Should values be assigned in editor mode")]
    public bool ExecuteInEditMode;

    #region Sorter

    private RenderSorter _Sorter;
    public RenderSorter Sorter
    {
        get
        {
            if(_Sorter == null)
            {
                _Sorter = GetComponent<RenderSorter>();
            }

            return _Sorter;
        }
    }

    #endregion

    void OnEnable()
    {
        CopyValues();
    }

    void Start()
    {
        CopyValues();
    }

    void Update ()
    {
        if(!Application.isPlaying && !ExecuteInEditMode)
        {
            return;
        }

        if(!Enabled)
        {
            return;
        }

        if(!HaveSorter())
        {
            return;
        }

        // Rounding turns an animated 1.6 into index 2. An index outside UniqueIds leaves the layer
        // unchanged, and nothing is written when the id already matches.
        var innerLayerId = Mathf.RoundToInt(LayerId);
        if (innerLayerId  >= 0 && innerLayerId < SortingLayerExposer.UniqueIds.Count && 
            SortingLayerExposer.UniqueIds[innerLayerId] != Sorter.LayerId)
        {
            Sorter.LayerId = SortingLayerExposer.UniqueIds[innerLayerId];
        }

        // The order has no range check, so 3.4 is rounded to 3 and applied.
        innerLayerId = Mathf.RoundToInt(OrderInLayer);
        if(innerLayerId != Sorter.OrderInLayer)
        {
            Sorter.OrderInLayer = innerLayerId;
        }
    }

    public bool HaveSorter()
    {
        return Sorter != null;
    }

    private void CopyValues()
    {
        if(!HaveSorter())
        {
            return;
        }

        // IndexOf gives -1 when the current layer id is not in the list, and Update then ignores
        // that index.
        LayerId = SortingLayerExposer.UniqueIds.IndexOf(Sorter.LayerId);
        OrderInLayer = Sorter.OrderInLayer;
    }
}
