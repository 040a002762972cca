// Stands in for NGUI's UIRoot (the top of a GUI: works out the GUI's height in pixels from its scaling rule and the Screen, and scales itself to it).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    // Flexible: the screen's height kept between minimumHeight and maximumHeight; Constrained (and on a phone ConstrainedOnMobiles): manualHeight.
    public int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Constrained || (scalingStyle == Scaling.ConstrainedOnMobiles && Application.isMobilePlatform)) return manualHeight;
            return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
        }
    }

    void Start() { Update(); }

    // A GUI of activeHeight pixels fits a camera two units high.
    void Update()
    {
        float size = 2f / activeHeight;
        transform.localScale = new Vector3(size, size, size);
    }
}
