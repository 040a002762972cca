/*
 * As soon as it is created, this full-screen overlay detaches itself, persists across scene loads
 * and fades its background in from transparent over 0.3 seconds.
 */
using UnityEngine;

public class PermanentBanScreen : MonoBehaviour
{
    public UIWidget Background;

    private void Awake()
    {
        StartAnimation();
    }

    public void StartAnimation()
    {
        transform.parent = null;
        DontDestroyOnLoad(transform.gameObject);
        transform.localPosition = new Vector3(20000, 20000, 20000);
        float openAnimationTime = 0.3f;
        TweenAlpha animBackground = TweenAlpha.Begin(Background.gameObject, openAnimationTime, 1);
        animBackground.from = 0f;
    }
}
