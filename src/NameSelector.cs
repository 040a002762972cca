/*
 * Stores the player's name as a string preference bound to a text input. Input edits are trimmed,
 * saved, passed to Friends, and then OnChange is raised. Nothing is saved until SetPrefsKey has
 * created the preference. While the saved value is empty, CheckMyName fills the input with the
 * Friends name, then a generated name, then a random Player name.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class NameSelector : MonoBehaviour
{
  public UIInput input;
  public Action OnChange;

  private PrefsString prefsData;

  private void Awake()
  {
    EventDelegate.Set(input.onChange, () => { SetName(input.value); });
  }


  public string GetName()
  {
    return input.value;
  }

  private void SetName(string newName)
  {
    if (prefsData == null)
    {
      return;
    }

    newName = newName.Trim();
    prefsData.SetValue(newName);

    CheckMyName();
    Friends.SetPlayerInfo(prefsData);

    if (OnChange != null) OnChange();
  }

  public void SetPrefsKey(string newPrefKey)
  {
    prefsData = new PrefsString(newPrefKey, string.Empty);
    CheckMyName();

    SetNameValue(prefsData.ToString());
  }

  private void SetNameValue(string newName)
  {
    input.value = newName;
  }

  private void CheckMyName()
  {
    if ((string) prefsData == string.Empty)
    {
      var myName = string.Empty;
      if (Friends.GetMyInfo() != null)
      {
        myName = Friends.GetMyInfo().GetFullName();
      }

      if (!string.IsNullOrEmpty(myName))
      {
        SetNameValue(myName);
        return;
      }

      var regionName = LanguageUtils.GenerateMyName();
      if (!string.IsNullOrEmpty(regionName))
      {
        SetNameValue(regionName);
        return;
      }

      // Integer Random.Range excludes its maximum, so this yields Player0 to Player998.
      SetNameValue("Player" + Random.Range(0, 999));
    }
  }
}
