using System;
using UnityEngine;

// Asks the player to rate the game in the store; once they have, it is not offered again.
public class RateGamePopup : IngamePopupGeneral
{
  public UIButton rateButton;
  public UIButton laterButton;
  public string storeUrl;

  public static bool PopupExists()
  {
    return GetPrefab<RateGamePopup>() != null && PlayerPrefs.GetInt(PrefsKind.rated.ToString(), 0) == 0;
  }

  public static void ShowPopup(Action onClose)
  {
    RateGamePopup popup = CreatePopup<RateGamePopup>(onClose);
    if (popup == null)
    {
      return;
    }
    EventDelegate.Set(popup.rateButton.onClick, popup.Rate);
    if (popup.laterButton != null)
    {
      EventDelegate.Set(popup.laterButton.onClick, popup.Close);
    }
  }

  private void Rate()
  {
    PlayerPrefs.SetInt(PrefsKind.rated.ToString(), 1);
    PlayerPrefs.Save();
    Utils.OpenURL(storeUrl);
    Close();
  }
}
