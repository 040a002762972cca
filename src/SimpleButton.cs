/*
 * Base for buttons that require UIButton, UIButtonScale and BoxCollider. SyncInternal runs the
 * overridable Sync, which by default only logs.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(UIButtonScale))]
[RequireComponent(typeof(BoxCollider))]
public class SimpleButton : MonoBehaviour
{
  public void OnApplicationPause(bool paused)
  {
  }

  public void OnApplicationFocus(bool focusStatus)
  {
  }

  protected virtual void Sync()
  {
    Debug.Log("Virtual sync of simple button: " + name);
  }

  internal void SyncInternal()
  {
    Sync();
  }
}
