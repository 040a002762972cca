using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A screen that covers a scene change: it comes in (_StartAnimation), and once it covers the screen (LoadStarted)
/// the next scene is loaded under it; when that scene is there, it goes away (_EndAnimation, LoadFinished).
/// </summary>
public abstract class PreloadScreen : MonoBehaviour
{
    private static PreloadScreen shown;

    private int sceneToLoad;

    void Awake()
    {
        LoaderPreloadScreen.instance = this;
    }

    // Moves to the scene under the scene's preload screen, or at once where the scene has none.
    public static void LoadScene(Scenes scene)
    {
        if (LoaderPreloadScreen.instance != null && !IsShown())
        {
            LoaderPreloadScreen.instance.StartAnimation(scene);
        }
        else
        {
            SceneManager.LoadScene((int)scene);
        }
    }

    // True while a preload screen covers a scene change.
    public static bool IsShown()
    {
        return shown != null;
    }

    public void StartAnimation(Scenes scene)
    {
        shown = this;
        sceneToLoad = (int)scene;
        _StartAnimation();
    }

    public void EndAnimation()
    {
        _EndAnimation();
    }

    public void SetProgress(float progress)
    {
        _SetProgress(progress);
    }

    protected void LoadStarted()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene(sceneToLoad);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SetProgress(1f);
        EndAnimation();
    }

    protected void LoadFinished()
    {
        if (shown == this)
        {
            shown = null;
        }
        Destroy(gameObject);
    }

    protected abstract void _StartAnimation();

    protected abstract void _EndAnimation();

    protected abstract void _SetProgress(float progress);
}
