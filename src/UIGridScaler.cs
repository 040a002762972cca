using UnityEngine;

/// <summary>
/// The grid of a popup's friend buttons.
/// </summary>
public class UIGridScaler : MonoBehaviour
{
}
