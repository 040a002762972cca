/*
 * MonoBehaviour whose self-typed fields exercise the Required and RequireAnyOf markers.
 */
using UnityEngine;

/// <summary>
/// Each array element is one group string, so "group1A, group1B" is a single entry containing a
/// comma.
/// </summary>
[RequireAnyOf(groups = new string[] { "group1A, group1B", "group2" })]
[RequireAnyOf(groups = new string[] { "group3A, group3B", "group4CanFail" })]
public class IntegrityTest : MonoBehaviour
{
    public IntegrityTest _default;

    [Required]
    public IntegrityTest requiredOk;

    [Required]
    public IntegrityTest requiredItIsOkToFail;

    public IntegrityTest group1A;
    public IntegrityTest group1B;

    public IntegrityTest group2;

    public IntegrityTest group3A, group3B, group4CanFail;

}
