/*
 * Runs in edit mode but declares no fields or methods, so it does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameObjectsAlphaNumericSort : MonoBehaviour
{
}
