using UnityEngine;

// the back tile under a cell of the field (its sprite can be overridden, see TextureOverride)
public class PlaygroundBack : MonoBehaviour
{
}
