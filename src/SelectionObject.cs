using UnityEngine;

// the frame shown over the selected candy (its sprite can be overridden, see TextureOverride)
public class SelectionObject : MonoBehaviour
{
}
