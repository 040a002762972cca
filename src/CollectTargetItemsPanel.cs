/*
 * Adds no members; it behaves as its base TargetItemsPanel does.
 */
using UnityEngine;

public class CollectTargetItemsPanel : TargetItemsPanel {
}
