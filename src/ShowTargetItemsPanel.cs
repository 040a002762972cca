/*
 * Adds nothing to TargetItemsPanel; GameGui shows it for ShowTargetItems objectives.
 */
using UnityEngine;

public class ShowTargetItemsPanel : TargetItemsPanel {
}
