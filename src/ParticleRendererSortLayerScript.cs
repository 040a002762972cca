/*
 * Adds nothing of its own; all sorting behaviour comes from ParticleSystemSortLayerScript.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleRendererSortLayerScript : ParticleSystemSortLayerScript {

}
