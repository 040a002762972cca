/*
 * Loop modes with implicit values: Stop 0, Loop 1 and Next 2.
 */
using UnityEngine;

public enum Ferr2D_LoopMode
{
    Stop,
    Loop,
    Next
}
