/*
 * Variant whose Prepare hook forces the sorting layer to Effects before every sync.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleSortLayerScript : ParticleSystemSortLayerScript {
    protected override void Prepare() {
        sortingLayerName = "Effects";
    }
}
