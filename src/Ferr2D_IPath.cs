/*
 * Interface whose single method rebuilds a path, taking a flag that requests a full rebuild.
 */
using UnityEngine;

public interface Ferr2D_IPath
{
    void RecreatePath(bool aFullRebuild);
}
