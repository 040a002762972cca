// Stands in for NGUI's UIButtonScale (a button's press animation; nothing to show here, so only a marker buttons keep).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
