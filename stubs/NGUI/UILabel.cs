// Stands in for NGUI's UILabel (a text widget: the text and its shadow offset are kept; nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public Vector2 effectDistance = Vector2.one;

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
