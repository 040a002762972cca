using System;
using UnityEngine;

// Asks the player to rate the game in the store; once they have, it is not offered again.
public class RateGamePopup : IngamePopupGeneral
{
  public UIButton rateButton;
  public UIButton laterButton;
  public string storeUrl;

  private Action onClose;

  public static bool PopupExists()
  {
    return PrefabConfig.FindPopup<RateGamePopup>() != null && PlayerPrefs.GetInt(PrefsKind.rated.ToString(), 0) == 0;
  }

  public static void ShowPopup(Action onClose)
  {
    RateGamePopup popup = PrefabConfig.InstantiatePopup<RateGamePopup>();
    if (popup == null)
    {
      Debug.LogWarning("No RateGamePopup");
      return;
    }
    popup.onClose = onClose;
    EventDelegate.Set(popup.rateButton.onClick, popup.Rate);
    if (popup.laterButton != null)
    {
      EventDelegate.Set(popup.laterButton.onClick, popup.Later);
    }
  }

  private void Rate()
  {
    PlayerPrefs.SetInt(PrefsKind.rated.ToString(), 1);
    PlayerPrefs.Save();
    Utils.OpenURL(storeUrl);
    Later();
  }

  private void Later()
  {
    Close();
    if (onClose != null)
    {
      onClose();
    }
  }
}
