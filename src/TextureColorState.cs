/*
 * Serializable texture and widget state with a tint that defaults to white.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureColorState {
  public Texture2D texture;
  public WidgetState state;
  public Color color = Color.white;
}
