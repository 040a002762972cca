/*
 * Serializable sprite and widget state with a tint that defaults to white.
 */
using System;
using UnityEngine;

[Serializable]
public class Sprite2DColorState {
  public Sprite sprite;
  public WidgetState state;
  public Color color = Color.white;
}
