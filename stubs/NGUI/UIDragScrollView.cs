// Stands in for NGUI's UIDragScrollView (lets a drag on its object scroll a list; here only a marker that items keep).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
