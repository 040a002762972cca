/*
 * Fill modes with implicit values, from Closed 0 to FillOnlySkirt 5.
 */
using UnityEngine;

public enum Ferr2DT_FillMode
{
    Closed,
    Skirt,
    None,
    InvertedClosed,
    FillOnlyClosed,
    FillOnlySkirt
}
