/**
 * Interface for objects that should receive resource events.
 */
public interface IResourcesListener
{
    /// <summary>
    /// Each listener reports the single ResourceType it handles through GetResourceType.
    /// </summary>
    void RemoveResourceListener();
    void AddResourceListener();
    void UpdateResources();
    void AnimateListener();
    ResourceType GetResourceType();
}
