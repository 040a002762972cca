/*
 * Lets a slider pick one of the allowed quality levels and shows its localized name. A separate
 * toggle turns automatic quality tuning on or off. Slider positions map to allowed levels through
 * step indices in the order the levels are listed. A moved slider only records the choice. It is
 * applied when the component is disabled or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualitySlider : MonoBehaviour
{
  public UIProgressBar slider;
  public UIToggle AutoDetectCheckbox;
  public UILabel QualityLabel;
  /// <summary>
  /// Keyed by the quality enum's integer value and holding the localized name shown in the label.
  /// </summary>
  private Dictionary<int, string> qualityNames = new Dictionary<int, string>();
  /// <summary>
  /// Maps a zero-based slider step index to a quality integer; the next map is its inverse, keyed
  /// by the enum.
  /// </summary>
  private Dictionary<int, int> qualityNamesNumbToQualityMap = new Dictionary<int, int>();
  private Dictionary<Quality, int> qualityNamesQualityToNumbMap = new Dictionary<Quality, int>();
  private int selectedQualityLevel;

  // Use this for initialization
  private void Awake()
  {
    if (slider == null)
    {
      slider = GetComponent<UIProgressBar>();
    }

    if (slider == null)
    {
      Debug.LogError("No slider found!");
      return;
    }

    // Starts at the current level, so leaving without moving the slider applies nothing.
    selectedQualityLevel = QualityDetection.GetLevel();

    var i = 0;
    foreach (var v in QualityDetection.GetAllowedQualityLevels())
    {
      qualityNames.Add((int) v, QualityDetection.Localize(v));
      qualityNamesNumbToQualityMap.Add(i, (int) v);
      qualityNamesQualityToNumbMap.Add(v, i);
      i++;
    }

    var qualityCount = qualityNames.Count;
    slider.numberOfSteps = qualityCount;
    // The current level must be one of the allowed levels for this lookup to find a name.
    QualityLabel.text = string.Format(Localization.Get("QualityName"), qualityNames[QualityDetection.GetLevel()]);
    EventDelegate.Set(slider.onChange, OnQualityChange);
    EventDelegate.Set(AutoDetectCheckbox.onChange, ToggleAutoDetect);
    SetAutoddetectQualityValue();
    SetQualityValue();
  }

  // Use this for cleaning up
  private void OnDisable()
  {
    Debug.Log("On destroy");
    ApplyQualityLevel();
  }

  private void OnDestroy()
  {
    Debug.Log("On destroy");
    ApplyQualityLevel();
  }

  private void SetQualityValue()
  {
    slider.value = ConvertQualityIntoToSliderValue(QualityDetection.GetQualityLevel());
  }

  private void SetAutoddetectQualityValue()
  {
    var value = QualityDetection.IsAutotuneQuality();
    AutoDetectCheckbox.value = value;
  }

  public void ToggleAutoDetect()
  {
    // UIToggle.current is the toggle whose change is being dispatched; this takes effect at once,
    // unlike the slider choice.
    QualityDetection.SetAutotuneQuality(UIToggle.current.value);
  }


  public void OnQualityChange()
  {
    selectedQualityLevel = ConvertSliderValueToQualityInt(UIProgressBar.current.value);
    UpdateQualityLevelName();
  }

  private int ConvertSliderValueToQualityInt(float value)
  {
    var qualityCount = qualityNames.Count - 1; //last value is exclusive
    // With four allowed levels, a value of 0.66 gives round(3 × 0.66 = 1.98) = 2, and that step's
    // quality is returned.
    var rawQualityNumber = Mathf.RoundToInt(qualityCount * value);
    return qualityNamesNumbToQualityMap[rawQualityNumber];
  }

  private float ConvertQualityIntoToSliderValue(Quality value)
  {
    var qualityCount = qualityNames.Count - 1;
    var numberFromEnum = qualityNamesQualityToNumbMap[value];
    // This is the inverse of the slider mapping: step 2 of four levels gives 2 / 3 ≈ 0.667.
    return numberFromEnum * 1.0f / qualityCount;
  }

  private void UpdateQualityLevelName()
  {
    var qualityName = qualityNames[selectedQualityLevel];
    QualityLabel.text = string.Format(Localization.Get("QualityName"), qualityName);
  }

  private void ApplyQualityLevel()
  {
    var currentActualQuality = QualityDetection.GetLevel();
    // Runs from both OnDisable and OnDestroy; SetQuality is called only when the choice differs
    // from what GetLevel reports.
    if (currentActualQuality != selectedQualityLevel)
    {
      QualityDetection.SetQuality(selectedQualityLevel, false, true);
    }
  }
}
