using System.Collections.Generic;
using UnityEngine;

// The graphics quality: found from the device's screen (autotune) or the one the player chose, kept in PlayerPrefs.
public static class QualityDetection
{
  private static readonly Quality[] mobileLevels = { Quality.LegacyMobile, Quality.CommonMobile, Quality.TopMobile };
  private static readonly Quality[] desktopLevels = { Quality.Simple, Quality.Good, Quality.Beautiful, Quality.Fantastic };
  // Screens of at least so many pixels get the next level up.
  private static readonly int[] pixelSteps = { 1280 * 720, 1920 * 1080, 2560 * 1440 };

  public static Quality[] GetAllowedQualityLevels()
  {
    return Application.isMobilePlatform ? mobileLevels : desktopLevels;
  }

  public static string Localize(Quality quality)
  {
    return Localization.Get("Quality" + quality);
  }

  public static bool IsAutotuneQuality()
  {
    return PlayerPrefs.GetInt(PrefsKind.AutotuneQuality.ToString(), 1) == 1;
  }

  public static void SetAutotuneQuality(bool autotune)
  {
    PlayerPrefs.SetInt(PrefsKind.AutotuneQuality.ToString(), autotune ? 1 : 0);
    PlayerPrefs.Save();
    QualitySettings.SetQualityLevel(GetLevel(), true);
  }

  // The level to use: the detected one under autotune, else the one chosen (the detected one until one is).
  public static int GetLevel()
  {
    if (!IsAutotuneQuality())
    {
      int selected = PlayerPrefs.GetInt(PrefsKind.SelectedQualityLevel.ToString(), -1);
      if (new List<Quality>(GetAllowedQualityLevels()).Contains((Quality)selected))
      {
        return selected;
      }
    }
    return (int)Detect();
  }

  public static Quality GetQualityLevel()
  {
    return (Quality)GetLevel();
  }

  public static void SetQuality(int level, bool applyExpensiveChanges, bool save)
  {
    QualitySettings.SetQualityLevel(level, applyExpensiveChanges);
    if (save)
    {
      PlayerPrefs.SetInt(PrefsKind.SelectedQualityLevel.ToString(), level);
      PlayerPrefs.Save();
    }
  }

  private static Quality Detect()
  {
    Quality[] levels = GetAllowedQualityLevels();
    int pixels = Screen.width * Screen.height;
    int index = 0;
    while (index < pixelSteps.Length && pixels >= pixelSteps[index])
    {
      index++;
    }
    return levels[Mathf.Min(index, levels.Length - 1)];
  }
}
