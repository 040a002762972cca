/*
 * In each LateUpdate, this object's RenderSorter follows targetSorter: it takes the target's layer
 * name and an order offset by orderInLayer, so 5 plus 2 gives 7.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RenderSorter))]
public class RenderSorterStealer : MonoBehaviour
{
    public RenderSorter targetSorter;

    public int orderInLayer;

    private RenderSorter mySorter;

    void Update()
    {
        // The own sorter is only fetched here, so LateUpdate copies nothing until an Update has
        // run.
        if(mySorter == null)
        {
            mySorter = GetComponent<RenderSorter>();
        }
    }

    void LateUpdate()
    {
        if(targetSorter != null && mySorter != null)
        {
            mySorter.Layer = targetSorter.Layer;
            mySorter.OrderInLayer = targetSorter.OrderInLayer + orderInLayer;
        }
    }
}
