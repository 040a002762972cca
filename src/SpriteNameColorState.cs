/*
 * Serializable sprite name with a tint; the constructor sets both, replacing the white default.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteNameColorState {
  public string spriteName;
  public Color color = Color.white;
  public SpriteNameColorState(string spriteName, Color color) {
    this.spriteName = spriteName;
    this.color = color;
  }
}
