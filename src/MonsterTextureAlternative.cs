/*
 * Picks a monster's main sprite, or its alternative unless the original is requested or none is
 * set.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterTextureAlternative {
  public MonsterKind monsterKind;
  public Sprite main;
  internal Sprite alternative;

  internal Sprite GetCharTexture(bool takeOriginal) {
    if (takeOriginal || alternative == null) {
      return main;
    }
    return alternative;
  }
}
