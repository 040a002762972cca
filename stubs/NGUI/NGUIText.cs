// Stands in for NGUI's NGUIText (text helpers; here reading colours written as hex RRGGBB).
using System.Globalization;
using UnityEngine;

public static class NGUIText
{
    // The colour of the six hex digits RRGGBB at offset of text, opaque.
    public static Color ParseColor(string text, int offset)
    {
        // Characters that are not hex digits throw here, unlike NGUI, which reads each of them as
        // F.
        int rgb = int.Parse(text.Substring(offset, 6), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1f);
    }
}
