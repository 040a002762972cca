/*
 * Runs the in-level HUD as a single instance that other code reaches through the static field,
 * which is set in Awake and cleared in OnDestroy. Start hides the effect objects, writes the level
 * label, prepares the booster panel and checks the combo animator. SetWinCondition stores the
 * objective list and hides every objective and limit panel. It then enables only the panels that
 * match each objective and the level's limit type, and calls Sync. Sync refreshes those panels and
 * the score panel, and moves the combo labels between three tiers. FixedUpdate jitters the labels
 * in proportion to the combo count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class GameGui : MonoBehaviour {

    #region Declarations

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened GameGui
    /// until that one is destroyed.
    /// </summary>
    static internal GameGui instance;
    // Start
    public Transform topPanel;
    /// <summary>
    /// Handed to every objective panel in Sync on each refresh.
    /// </summary>
    public TargetItem targetItemPrefab;
    /// <summary>
    /// Optional label, written once in Start with "Bonus" or the level's total index.
    /// </summary>
    public UILabel currentLevelIndex;
    
    // TargetItem (s) Panel
    List<WinTargetInternal> winCondition;

    // Combos Panel
    public bool useCombosAnimations;
    /// <summary>
    /// If Start's animator check fails, this flag is switched off, so Sync never calls
    /// ComboPanelAnimator on an unassigned animator.
    /// </summary>
    public bool useCombosPanelAnimator = false;
    /// <summary>
    /// Assigned only by ComboPanelAnimatorCheck, and only when the panel has an Animator with a
    /// controller.
    /// </summary>
    private Animator combosPanelAnimator;
    public GameObject CombosPanel;
    /// <summary>
    /// Low combo tier, used for counts 2 to 9; CombosMid covers 10 to 19 and CombosHigh 20 and up.
    /// Sync and FixedUpdate read element [0] of these lists, so each needs at least one label
    /// whenever Combos is set.
    /// </summary>
    public List<UILabel> Combos;
    public List<UILabel> CombosMid;
    public List<UILabel> CombosHigh;
    /// <summary>
    /// When false, Sync prefixes the number with a subscript X.
    /// </summary>
    public bool useCombosLabel = true;
    internal bool comboCounterIsActive;
    //Score
    public ScorePanel MyScorePanel;

    // Window
    public GameObject TaskCompleteEffect;
    /// <summary>
    /// Hidden in Start if assigned.
    /// </summary>
    public GameObject KillerHelper;

    // Win condition
    public ScoresPanel scoresPanel;
    /// <summary>
    /// Each objective panel is hidden and then re-enabled by SetWinCondition according to the
    /// objective list; only waterReachTargetPanel is null-checked, so the rest must be assigned.
    /// </summary>
    public DestroyTargetItemsPanel destroyTargetItemsPanel;
    public DestroyAllJellyPanel destroyAllJellyPanel;
    public DestroyAllChocolatePanel destroyAllChocolatePanel;
    public DestroyAllMovingJellyPanel destroyAllMovingJellyPanel;
    public DestroyAllCakeCandyPanel destroyAllCakeCandyPanel;
    public CollectTargetItemsPanel collectTargetItemsPanel;
    public ShowTargetItemsPanel showTargetItemsPanel;
    public DestroyAllCremePanel destroyAllCremePanel;
    public DestroyAllChangelingPanel destroyAllChangelingPanel;
    public WaterReachTargetPanel waterReachTargetPanel;

    /// <summary>
    /// Optional; shown only when the level has neither a move limit nor a time limit.
    /// </summary>
    public GameObject nolimitPanel;

    // Time or Move limit
    public TimePanel timePanel;
    /// <summary>
    /// Exactly one of the time, moves and combined panels is shown, chosen by the level's limits in
    /// SetWinCondition.
    /// </summary>
    public MovesPanel movesPanel;
    public TimeMovesPanel timeMovesPanel;

    // BoosterUsages
    [Required]
    public BoosterPanel boosterPanel;

    // Buttons
    public void ShowObjectives() {
        // Opens the mission popup for the current level.
        MissionPopup.ShowPopup(The.level, null);
    }
    #endregion

    #region Unity

    void OnDestroy() {
        // Drops the static reference so that callers cannot reach a destroyed HUD.
        instance = null;
    }

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        // Effect objects start hidden.
        if (TaskCompleteEffect != null) {
            NGUITools.SetActive(TaskCompleteEffect, false);
        }
        if (KillerHelper != null) {
            NGUITools.SetActive(KillerHelper, false);
        }

        if (currentLevelIndex != null) {
            // Bonus levels show a word instead of a number.
            if (The.level.levelParameters.levelType == LevelType.BonusLevel) {
                currentLevelIndex.text = "Bonus";
            } else {
                currentLevelIndex.text = The.level.levelParameters.indexTotal.ToString();
            }
        }

        if (boosterPanel) {
            boosterPanel.PrepareButtonsAndSync();
        }

        if (useCombosPanelAnimator == true) {
            // Keeps the flag only if the panel really has a usable animator.
            useCombosPanelAnimator = ComboPanelAnimatorCheck();
        }
    }

    /// <summary>
    /// Shakes the combo labels by a random offset on every physics step. The range grows with the
    /// combo: s = min(2, ComboCount * 0.1), so a combo of 5 gives offsets in [-0.5, 0.5], and any
    /// combo of 20 or more is capped at [-2, 2].
    /// </summary>
    void FixedUpdate() {
        if (Combos != null) {
            if (CombosPanel) {
                float s = Mathf.Min(2, The.gameLogic.ComboCount * 0.1f);
                Vector2 xy = new Vector2(-s + UnityEngine.Random.value * s * 2, -s + UnityEngine.Random.value * s * 2);

                foreach (UILabel c in Combos) {
                    // All low-tier labels share one offset and keep the first label's depth.
                    c.transform.localPosition = new Vector3(xy.x, xy.y, Combos[0].transform.localPosition.z);
                }

                foreach (UILabel cm in CombosMid) {
                    // The mid-tier and high-tier labels copy the first low-tier label's position,
                    // so every tier shakes in step.
                    cm.transform.localPosition = Combos[0].transform.localPosition;
                }

                foreach (UILabel cm in CombosHigh) {
                    cm.transform.localPosition = Combos[0].transform.localPosition;
                }
            }
        }
    }

    /// <summary>
    /// Tries count random cells, with columns 0 to numberOfColumns-1 and rows 0 to numberOfRows-1,
    /// and kills any candy found there. Cells can repeat or be empty, so fewer than count candies
    /// may die.
    /// </summary>
    static void MassKill(int count) {
        for (int j = 0; j < count; j++) {
            Cell cell = The.gameLogic.GetCell(UnityEngine.Random.Range(0, The.level.numberOfColumns), UnityEngine.Random.Range(0, The.level.numberOfRows));
            if (cell != null && cell.candy != null) {
                cell.candy.Kill(true, null, true);
            }
        }
    }

    public void SetWinCondition(List<WinTargetInternal> newWinCondition) {

        // Kept for Sync, which iterates it; Sync therefore needs this method to have run first,
        // because a foreach over null throws.
        winCondition = newWinCondition;

        // Everything is hidden first so that panels from an earlier objective set do not stay
        // visible.
        NGUITools.SetActive(scoresPanel.gameObject, false);
        NGUITools.SetActive(destroyTargetItemsPanel.gameObject, false);
        NGUITools.SetActive(destroyAllJellyPanel.gameObject, false);
        NGUITools.SetActive(destroyAllChocolatePanel.gameObject, false);
        NGUITools.SetActive(destroyAllMovingJellyPanel.gameObject, false);
        NGUITools.SetActive(destroyAllCakeCandyPanel.gameObject, false);
        NGUITools.SetActive(collectTargetItemsPanel.gameObject, false);
        NGUITools.SetActive(showTargetItemsPanel.gameObject, false);
        NGUITools.SetActive(destroyAllCremePanel.gameObject, false);
        NGUITools.SetActive(destroyAllChangelingPanel.gameObject, false);
        if (waterReachTargetPanel != null) {
            NGUITools.SetActive(waterReachTargetPanel.gameObject, false);
        }

        // Several objectives can be active at once, and each enables its own panel.
        foreach (WinTargetInternal item in winCondition) {
            switch (item.winCondition) {
                case WinCondition.None:
                    // A None entry is logged, but the remaining entries are still processed.
                    Debug.LogError("No winCondition!");
                    break;
                case WinCondition.DestroyAllCreme:
                    NGUITools.SetActive(destroyAllCremePanel.gameObject, true);
                    break;
                case WinCondition.DestroyAllChangeling:
                    NGUITools.SetActive(destroyAllChangelingPanel.gameObject, true);
                    break;
                case WinCondition.Scores:
                    NGUITools.SetActive(scoresPanel.gameObject, true);
                    break;
                case WinCondition.DestroyTargetItems:
                    NGUITools.SetActive(destroyTargetItemsPanel.gameObject, true);
                    break;
                case WinCondition.DestroyAllJelly:
                    NGUITools.SetActive(destroyAllJellyPanel.gameObject, true);
                    break;
                case WinCondition.DestroyAllChocolate:
                    NGUITools.SetActive(destroyAllChocolatePanel.gameObject, true);
                    break;
                case WinCondition.DestroyAllMovingJelly:
                    NGUITools.SetActive(destroyAllMovingJellyPanel.gameObject, true);
                    break;
                case WinCondition.DestroyAllCakeCandy:
                    NGUITools.SetActive(destroyAllCakeCandyPanel.gameObject, true);
                    break;
                case WinCondition.CollectTargetItems:
                    NGUITools.SetActive(collectTargetItemsPanel.gameObject, true);
                    break;
                case WinCondition.ShowTargetItems:
                    NGUITools.SetActive(showTargetItemsPanel.gameObject, true);
                    break;
                case WinCondition.WaterReachFinish:
                    if (waterReachTargetPanel != null) {
                        NGUITools.SetActive(waterReachTargetPanel.gameObject, true);
                    }
                    break;
                default:
                    break;
            }
        }

        // Limit panels are reset the same way before one is chosen.
        NGUITools.SetActive(timeMovesPanel.gameObject, false);
        NGUITools.SetActive(movesPanel.gameObject, false);
        NGUITools.SetActive(timePanel.gameObject, false);
        if (nolimitPanel != null) {
            NGUITools.SetActive(nolimitPanel, false);
        }

        // Both limits together take precedence and use the combined panel.
        if (The.level.IsMoveLimit && The.level.IsTimeLimit) {
            NGUITools.SetActive(timeMovesPanel.gameObject, true);
        } else if (The.level.IsMoveLimit) {
            NGUITools.SetActive(movesPanel.gameObject, true);
        } else if (The.level.IsTimeLimit) {
            NGUITools.SetActive(timePanel.gameObject, true);
        } else {
            if (nolimitPanel != null) {
                NGUITools.SetActive(nolimitPanel, true);
            }
            // Levels without limits show the optional nolimitPanel and log a warning.
            Debug.LogWarning("No limits!");
        }

        // Fills the newly enabled panels immediately.
        Sync();
    }

    /// <summary>
    /// Pushes current data to the panel of each stored objective. It then refreshes the limit panel
    /// chosen by the same rule as SetWinCondition and the score panel, and finally updates the
    /// combo labels.
    /// </summary>
    public void Sync() {
        LevelConfig levelConfig = The.level;

        foreach (WinTargetInternal item in winCondition) {
            switch (item.winCondition) {
                case WinCondition.None:
                    break;

                case WinCondition.DestroyAllCreme:
                    destroyAllCremePanel.SetLevel(levelConfig);
                    destroyAllCremePanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllCremePanel.Sync();
                    break;
                case WinCondition.DestroyAllChangeling:
                    destroyAllChangelingPanel.SetLevel(levelConfig);
                    destroyAllChangelingPanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllChangelingPanel.Sync();
                    break;
                case WinCondition.Scores:
                    scoresPanel.SetLevel(levelConfig);
                    scoresPanel.SetTargetItemPrefab(targetItemPrefab);
                    scoresPanel.Sync();
                    break;
                case WinCondition.DestroyTargetItems:
                    // Item-based objectives receive that entry's target candies rather than the
                    // level config, and refresh through SyncPanel.
                    destroyTargetItemsPanel.SetLevel(item.targetCandies);
                    destroyTargetItemsPanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyTargetItemsPanel.SyncPanel();
                    break;
                case WinCondition.DestroyAllJelly:
                    destroyAllJellyPanel.SetLevel(levelConfig);
                    destroyAllJellyPanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllJellyPanel.Sync();
                    break;
                case WinCondition.DestroyAllChocolate:
                    destroyAllChocolatePanel.SetLevel(levelConfig);
                    destroyAllChocolatePanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllChocolatePanel.Sync();
                    break;
                case WinCondition.DestroyAllMovingJelly:
                    destroyAllMovingJellyPanel.SetLevel(levelConfig);
                    destroyAllMovingJellyPanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllMovingJellyPanel.Sync();
                    break;
                case WinCondition.DestroyAllCakeCandy:
                    destroyAllCakeCandyPanel.SetLevel(levelConfig);
                    destroyAllCakeCandyPanel.SetTargetItemPrefab(targetItemPrefab);
                    destroyAllCakeCandyPanel.Sync();
                    break;
                case WinCondition.CollectTargetItems:
                    collectTargetItemsPanel.SetLevel(item.targetCandies);
                    collectTargetItemsPanel.SetTargetItemPrefab(targetItemPrefab);
                    collectTargetItemsPanel.SyncPanel();
                    break;
                case WinCondition.ShowTargetItems:
                    showTargetItemsPanel.SetLevel(item.targetCandies);
                    showTargetItemsPanel.SetTargetItemPrefab(targetItemPrefab);
                    showTargetItemsPanel.SyncPanel();
                    break;
                case WinCondition.WaterReachFinish:
                    if (waterReachTargetPanel != null) {
                        // The water panel gets no level or prefab, only a Sync call.
                        waterReachTargetPanel.Sync();
                    } else {
                        Debug.LogError("waterReachTargetPanel is null");
                    }
                    break;
                default:
                    break;
            }
        }

        // With no limits no limit panel is synced, which matches nolimitPanel being the one shown.
        if (The.level.IsMoveLimit && The.level.IsTimeLimit) {
            timeMovesPanel.Sync();
        } else if (The.level.IsMoveLimit) {
            movesPanel.Sync();
        } else if (The.level.IsTimeLimit) {
            timePanel.Sync();
        }
        // Synced unconditionally, so it must be assigned.
        MyScorePanel.Sync();

        if (Combos != null) {
            string comboText;
            // Tier thresholds. For example, a count of 12 falls in the mid tier and 25 in the high
            // tier.
            int ComboMidStart = 10, ComboHighStart = 20;
            int CounterComboNow = The.gameLogic.ComboCount;

            if (useCombosLabel == false) {
                comboText = "[sub]X[/sub]" + CounterComboNow;
            } else {
                comboText = CounterComboNow.ToString();
            }

            // A combo of 0 or 1 does not count and falls through to the hide branches below.
            if (CounterComboNow > 1 && CombosPanel != null) // trigger!
            {
                // Cancels a pending HideCombos from an earlier Sync so that it cannot hide a combo
                // that has just resumed.
                CancelInvoke("HideCombos");
                if (useCombosPanelAnimator == true) {
                    ComboPanelAnimator(true);
                }

                if (CounterComboNow < ComboMidStart) {
                    // Activation is swapped only on a tier change, which is detected through the
                    // tier's first label.
                    if (!Combos[0].gameObject.activeSelf) {
                        Combos.ForEach(x => NGUITools.SetActive(x.gameObject, true));
                        CombosMid.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                        CombosHigh.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                    }
                    // The ghost animation plays only when the shown number changes, so repeated
                    // syncs with the same count do not retrigger it.
                    if (Combos[0].text != comboText) {
                        Combos.ForEach(x => UIUtils.AnimateGhost(x.gameObject));
                    }
                    Combos.ForEach(x => x.text = comboText);
                } else if (CounterComboNow >= ComboMidStart && CounterComboNow < ComboHighStart) {
                    if (CombosMid != null) {
                        if (!CombosMid[0].gameObject.activeSelf) {
                            Combos.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                            CombosMid.ForEach(x => NGUITools.SetActive(x.gameObject, true));
                            CombosHigh.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                        }
                        if (CombosMid[0].text != comboText) {
                            CombosMid.ForEach(x => UIUtils.AnimateGhost(x.gameObject));
                        }
                        CombosMid.ForEach(x => x.text = comboText);
                    }
                } else if (CounterComboNow >= ComboHighStart && CombosHigh != null) {
                    if (!CombosHigh[0].gameObject.activeSelf) {
                        Combos.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                        CombosMid.ForEach(x => NGUITools.SetActive(x.gameObject, false));
                        CombosHigh.ForEach(x => NGUITools.SetActive(x.gameObject, true));
                    }
                    if (CombosHigh[0].text != comboText) {
                        CombosHigh.ForEach(x => UIUtils.AnimateGhost(x.gameObject));
                    }
                    CombosHigh.ForEach(x => x.text = comboText);
                }
            } else if (useCombosAnimations == true) {
                // If any tier is visible it fades out; otherwise a delayed hide is scheduled.
                if (Combos[0].gameObject.activeSelf || CombosMid[0].gameObject.activeSelf || CombosHigh[0].gameObject.activeSelf) {
                    if (useCombosPanelAnimator == true) {
                        ComboPanelAnimator(false);
                    }
                    FadeCombos();
                } else {
                    Invoke("HideCombos", 0.1f);
                }
            } else {
                if (useCombosPanelAnimator == true) {
                    ComboPanelAnimator(false);
                }
                HideCombos();
            }
        }
    }

    /// <summary>
    /// Sets the "hide" bool on every label's Animator, so each label must carry one. HideCombos
    /// then deactivates them after 0.4 seconds, which leaves time for the fade.
    /// </summary>
    private void FadeCombos()
    {
        Combos.ForEach(x => x.gameObject.GetComponent<Animator>().SetBool("hide", true));
        CombosMid.ForEach(x => x.gameObject.GetComponent<Animator>().SetBool("hide", true));
        CombosHigh.ForEach(x => x.gameObject.GetComponent<Animator>().SetBool("hide", true));
        Invoke("HideCombos", 0.4f);
    }
    /// <summary>
    /// Deactivates every label in all three tiers; it is invoked directly or after a delay by Sync
    /// and FadeCombos.
    /// </summary>
    private void HideCombos() {
        Combos.ForEach(x => NGUITools.SetActive(x.gameObject, false));
        CombosMid.ForEach(x => NGUITools.SetActive(x.gameObject, false));
        CombosHigh.ForEach(x => NGUITools.SetActive(x.gameObject, false));
    }

    #endregion

    #region Animator

    /// <summary>
    /// Accepts the panel only if it has an Animator with a controller and clips, and caches that
    /// Animator. Otherwise it logs setup instructions and returns false.
    /// </summary>
    private bool ComboPanelAnimatorCheck() {
        if (CombosPanel != null && CombosPanel.GetComponent<Animator>() != null && CombosPanel.GetComponent<Animator>().runtimeAnimatorController != null && CombosPanel.GetComponent<Animator>().runtimeAnimatorController.animationClips != null) {
            combosPanelAnimator = CombosPanel.GetComponent<Animator>();
            return true;
        } else {
            Debug.LogError("useCombosPanelAnimator is activated in " + base.name + ". Please, setup animator for " + (CombosPanel != null ? CombosPanel.name : "CombosPanel") + " object. Animators controller should contain bool parametr.");
            return false;
        };
    }

    /// <summary>
    /// Drives the panel animator's "ComboIsActive" bool: true when a combo is shown, false when
    /// hiding.
    /// </summary>
    private void ComboPanelAnimator(bool counterIsActive) {
        combosPanelAnimator.SetBool("ComboIsActive", counterIsActive);
    }
    #endregion

    #region IGuiInterface  30.08.18 DUMMY

    public void OnLoginFailed(string message) {
    }

    public void OnConnectionFailed(string errorMessage) {
    }

    public void OnAuthorizationSuccessSaveReady() {
    }

    public void OnRubiesChanged() {
    }

    public void OnLoadFromBackup() {
    }

    public void OnFriendsReceived() {
    }

    public void OnPaymentSystemInit() {
    }

    public static void Unpause() {
    }

    public static void Pause() {
    }

    #endregion

    #region Game GUI

    /// <summary>
    /// Buttons disabled by DisableGameUI
    /// </summary>
    private List<UIButton> disabled = new List<UIButton>();

    /// <summary>
    /// Disables the enabled buttons under topPanel and records them. Buttons that were already
    /// disabled are not recorded, so EnableGameUI leaves them off.
    /// </summary>
    public void DisableGameUI() {
        // disable all other buttons
        foreach (var button in topPanel.GetComponentsInChildren<UIButton>()) {
            if (button.isEnabled) {
                UIUtils.SetEnabled(button, false);
                disabled.Add(button);
            }
        }
    }

    /// <summary>
    /// Re-enables only the buttons recorded by DisableGameUI and forgets them, so a second call
    /// does nothing.
    /// </summary>
    public void EnableGameUI() {
        foreach (var button in disabled) {
            UIUtils.SetEnabled(button, true);
        }
        disabled.Clear();
    }

    /// <summary>
    /// Returns the first configuration problem found as text, or null when none is found.
    /// </summary>
    public string GetIntegrityCheckError() {
        // The objectives ScoresPanel and the score panel must not share one progress bar object.
        if (scoresPanel != null && MyScorePanel != null && scoresPanel.progress != null
            && MyScorePanel.progressBarReal && MyScorePanel.progressBarReal.gameObject == scoresPanel.progress.gameObject) {
                   return "GameObject can not be SAME for GameGUI ScoresPanel and Engine ScorePanel";
               }
        var levels = The.config.allLevelsPrefab.GetLevels();
        if (!levels.Any()) {
            return "Zero levels found in AllLevelPrefab";
        }

        foreach (var level in levels) {
            if (level == null) {
                return "Found empty level in AllLevelPrefab";
            }
            // Any bonus level or bonus campaign level is reported, so that its setup can be
            // checked.
            if (level.levelParameters.levelType == LevelType.BonusLevel || level.levelParameters.campaign == Campaign.BonusCampaign) {
                return "Contains Bonus Campaign or Levels, check if needed & configured correctly!";
            }
        }
        return null;
    }


    #endregion
}
