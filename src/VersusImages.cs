/*
 * Fills NGUI sprite holders with versus-screen images for monster kinds, choosing at random
 * between each image set's main and alternative sprite. Lookups go through PrefabLibrary and fall
 * back to a paired replacement kind from a symmetric map when a kind has no image, and the ref
 * parameters hand the kind actually used back to the caller. When both sides show the same
 * character, the right side takes the opposite sprite variant so the two images differ.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class VersusImages {
  private static Dictionary<MonsterKind, MonsterKind> persReplacement;
  
  /// <summary>
  /// Mirrors each pair so a kind maps to its partner and the partner maps back; for a key already
  /// present, the first mapping added wins.
  /// </summary>
  static VersusImages() {
    persReplacement = new Dictionary<MonsterKind, MonsterKind>();
    Dictionary<MonsterKind, MonsterKind> replacement = new Dictionary<MonsterKind, MonsterKind>();
    foreach (KeyValuePair<MonsterKind, MonsterKind> pair in persReplacement) {
        if (!replacement.ContainsKey(pair.Key)) {
            replacement.Add(pair.Key, pair.Value);
        }
        if (!replacement.ContainsKey(pair.Value)) {
            replacement.Add(pair.Value, pair.Key);
        }
    }
    persReplacement = replacement;
  }

  /// <summary>
  /// True for equal kinds, or when mon1 is the replacement partner of mon2.
  /// </summary>
  private static bool IsSameChar(MonsterKind mon1, MonsterKind mon2) {
    if (mon1 == mon2) {
      return true;
    }
    MonsterKind mon2Replacement;
    if (persReplacement.TryGetValue(mon2, out mon2Replacement)) {
      return mon1 == mon2Replacement;
    }
    return false;
  }

  private static bool SetTexture(UI2DSprite holder, MonsterTextureAlternative textureSet, bool takeOriginal) {
    if (textureSet != null) {
      holder.sprite2D = textureSet.GetCharTexture(takeOriginal);
      // BasedOnHeight is lifted while MakePixelPerfect runs, then restored with the saved height,
      // so the widget keeps its height instead of taking the sprite's native size.
      if (holder.keepAspectRatio == UIWidget.AspectRatioSource.BasedOnHeight) {
        int height = holder.height;
        holder.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        holder.MakePixelPerfect();
        holder.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        holder.height = height;
      } else {
        holder.MakePixelPerfect();
      }
      NGUITools.SetActiveSelf(holder.gameObject, true);
      return true;
    }
    // A missing image set hides the holder, and SetSingleTexture uses the false result to hide its
    // corner object as well.
    NGUITools.SetActiveSelf(holder.gameObject, false);
    return false;  
  }

  public static void SetTexture(UI2DSprite holder, ref MonsterKind monsterKind, VersusImageKind versusImageKind) {
    MonsterTextureAlternative textureSet = GetTextureSet(ref monsterKind, versusImageKind);
    SetRandomTexture(holder, textureSet);
  }

  private static MonsterTextureAlternative GetTextureSet(ref MonsterKind monsterKind, VersusImageKind versusKind) {
    MonsterTextureAlternative alternative = PrefabLibrary.GetVersusImage(monsterKind, versusKind);

    if (alternative == null) {
      if (GetAlternative(ref monsterKind)) {
        alternative = PrefabLibrary.GetVersusImage(monsterKind, versusKind);
      }
    }
    return alternative;
  }

  public static bool GetAlternative(ref MonsterKind monsterKind) {
    MonsterKind alt;
    if (persReplacement.TryGetValue(monsterKind, out alt)) {
      monsterKind = alt;
      return true;
    }
    return false;
  }

  private static void SetRandomTexture(UI2DSprite leftTexture, MonsterTextureAlternative texture) {
    // Range(0, 2) on ints yields 0 or 1, so this is an even coin flip.
    bool old = UnityEngine.Random.Range(0, 2) < 1;
    SetTexture(leftTexture, texture, old);
  }

  public static void SetTextures(UI2DSprite leftTexture, UI2DSprite rightTexture, ref MonsterKind leftPers, ref MonsterKind rightPers, VersusImageKind versusKind) {
    // Same kind on both sides: the right one switches to its replacement, if it has one.
    if (leftPers == rightPers) {
      GetAlternative(ref rightPers);
    }
    bool old = UnityEngine.Random.Range(0, 2) < 1;
    bool rightOld = old;
    // Example: both sides A with no replacement and old true, so the left shows main and the right
    // shows the alternative, or main again if A has none.
    if (IsSameChar(leftPers, rightPers)) {
      rightOld = !rightOld;
    }
    else {
      rightOld = UnityEngine.Random.Range(0, 2) < 1;
    }
    SetTexture(leftTexture,  GetTextureSet(ref leftPers, versusKind),  old);
    SetTexture(rightTexture, GetTextureSet(ref rightPers, versusKind), rightOld);
  }

  public static void SetSingleTexture(UI2DSprite leftTexture, MonsterKind leftPers, GameObject leftCornerObject, VersusImageKind versusImageKind) {
    bool old = UnityEngine.Random.Range(0, 2) < 1;
    if (!SetTexture(leftTexture,  GetTextureSet(ref leftPers, versusImageKind), old)) {
      NGUITools.SetActiveSelf(leftCornerObject,  false);
    }
  }
}
