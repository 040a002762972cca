/*
 * Copies sortingLayerName and sortingOrder onto the renderers of this GameObject's particle
 * systems when the component starts or is enabled, in edit mode too. Sync first calls the virtual
 * Prepare hook, so subclasses can rewrite the fields, and then writes them to each Renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleSystemSortLayerScript : MonoBehaviour {
    public int sortingOrder;
    public string sortingLayerName = "Default";
    
    void Start () {
        Sync();
    }
    
    void OnEnable () {
        Sync();
    }
    
    protected virtual void Prepare()
    {
    }

    void Sync() {
        // Prepare runs before the assignments, so a subclass override such as
        // ParticleSortLayerScript's layer name is what gets applied.
        Prepare();
        var particleSystems = GetComponents<ParticleSystem>();
        if (particleSystems != null) {
            foreach (var particleSystem in particleSystems) {
                // The lookup is on the particle system's own GameObject, which is this one, so
                // with two systems the same renderers receive the same values twice.
                var renderers = particleSystem.GetComponents<Renderer>();          
                if (renderers != null) {
                    foreach (var renderer in renderers) {
                        renderer.sortingLayerName = sortingLayerName;
                        renderer.sortingOrder = sortingOrder;
                    }
                }
                else {
                    Debug.Log("No particle renderer found!", gameObject);    
                }
                
            }
        }
        else {
           Debug.Log("No particle system found!", gameObject);
        }
    }
}
