// Stands in for the iTween plug-in (animations of a transform over time; here ScaleTo and Stop, as the game calls them).
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    bool stopped;

    // Scales target to scale over time seconds (of scaled time), evenly, ending exactly at scale.
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = scale;
        tween.time = time;
    }

    // Ends every animation of target where it stands.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t < 1f) return;
        stopped = true;
        Destroy(this);
    }
}
