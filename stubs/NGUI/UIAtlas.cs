// Stands in for NGUI's UIAtlas (a texture of named sprites; here only a reference that sprites keep).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
