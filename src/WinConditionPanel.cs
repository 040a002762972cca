/*
 * Base for a panel that shows a level's win condition: SetCurrentLevel takes the condition from
 * the level and runs the EnableDisable and then Sync hooks, which here only log. Animation and
 * closing are scheduled through UIUtils timers, and a static helper switches between a panel and a
 * fallback object.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class WinConditionPanel : MonoBehaviour {
  public AudioClip animationFinish;

  internal WinCondition winCondition;
  internal Action onClose;
  internal LevelConfigAbstract currentLevel;
  public bool searchForComponents;

  /// <summary>
  /// Guards Close so onClose is scheduled only once, even though the sound plays on every call.
  /// </summary>
  private bool closingStarted;
  public bool animateIcons = true;
  public int animateIconsTimeout = 950;

  public virtual void SetCurrentLevel(LevelConfigAbstract newCurrentLevel) {
    currentLevel = newCurrentLevel;
    SetWinCondition(currentLevel.WinCondition);
  }

  private void SetWinCondition(WinCondition newWinCondition) {
    winCondition = newWinCondition;
    Debug.Log("New win Condition: " + winCondition);
    EnableDisable();
    Sync();
  }

  private void Update() {
    // Also runs in the editor through ExecuteInEditMode; setting the flag triggers one search,
    // after which it resets.
    if (searchForComponents) {
      SearchForComponents();
      searchForComponents = false;
    }
  }

  public virtual void SearchForComponents() {
    Debug.Log("Virtual Search");
  }

  protected virtual void EnableDisable() {
    Debug.Log("Virtual EnableDisable");
  }

  protected virtual void Animate() {
    Debug.Log("Virtual Animate");
  }

  protected virtual void Sync() {
    Debug.Log("Virtual Sync");
  }

  internal void Close() {
    SoundUtils.PlaySound(animationFinish);
    if (!closingStarted) {
      closingStarted = true;
      if (onClose != null) {
        UIUtils.SetTimeout(onClose, 300, "WinConditionPanelAutoClose");
      }
    }
  }

  public void SetCloseAction(Action close) {
    this.onClose = close;
  }

  public void StartAnimation() {
    if (animateIcons) {
      UIUtils.SetTimeout(Animate, animateIconsTimeout, "WinConditionPanelAnimate");
    }
  }
  
  
  public static bool WinConditionPanelExists(WinConditionPanel winConditionPanel, GameObject noWinConditionPanel) {
    
    // Plain reference test rather than Unity's overloaded ==; when no panel is found, the fallback
    // object is shown and any panel GameObject is hidden.
    bool isNull = ReferenceEquals(winConditionPanel, null);
    
    if (isNull || winConditionPanel.GetComponent<WinConditionPanel>() == null) {
      NGUITools.SetActiveSelf(noWinConditionPanel, true);
      if (!isNull && winConditionPanel.gameObject != null) {
        Debug.LogWarning("WinConditionPanel not exists for this game");
        NGUITools.SetActiveSelf(winConditionPanel.gameObject, false);
      }
      return false;
    }
    NGUITools.SetActiveSelf(noWinConditionPanel, false);
    NGUITools.SetActiveSelf(winConditionPanel.gameObject, true);
    return true;
  }
}
