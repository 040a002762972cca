/*
 * Holds a shared static list of integer ids that any code can read or change at run time.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SortingLayerExposer
{
    public static List<int> UniqueIds = new List<int>() 
    {
        -1230433511,
        -2098390949,
        1138865507,
        0,
        -1542475009,
        -337632517,
        354551465,
        -949675705,
      
    };
}
