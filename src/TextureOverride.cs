/*
 * Replaces in-game sprites with PNG files from disk at run time. F6 shows or hides the toggle
 * object. F5, or setting loadTexture directly, starts one coroutine per texture file on the next
 * Update, and the flag is then cleared so each request loads once. Each coroutine reads its file
 * through GetWWW and passes a received texture to a setter. The setter finds every matching scene
 * object and gives it a new sprite, or stretches the background quad to the camera. Errors and
 * null textures are only logged.
 */
using System;
using System.Collections;
using UnityEngine;

public class TextureOverride : MonoBehaviour
{

    public Boolean loadTexture;
    public GameObject background;
    public GameObject toggle;

    void Update()
    {
        if (Utils.GetKeyDown(KeyCode.F6))
        {
            NGUITools.SetActive(toggle.gameObject, !NGUITools.GetActive(toggle.gameObject));
        }

        if (Utils.GetKeyDown(KeyCode.F5))
        {
            loadTexture = true;
        }

        // All coroutines start in the same frame and finish independently, so sprites change in
        // whatever order their files finish loading.
        if (loadTexture)
        {
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalGreen0"), ColorKind.Green0));
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalRed1"), ColorKind.Red1));
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalYellow2"), ColorKind.Yellow2));
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalViolet3"), ColorKind.Violet3));
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalOrange4"), ColorKind.Orange4));
            StartCoroutine(DownloadTexture(SetNormalTexture, GetTextureFilename("NormalBlue5"), ColorKind.Blue5));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalGreen0"), ColorKind.Green0));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalRed1"), ColorKind.Red1));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalYellow2"), ColorKind.Yellow2));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalViolet3"), ColorKind.Violet3));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalOrange4"), ColorKind.Orange4));
            StartCoroutine(DownloadTexture(SetHorizontalTexture, GetTextureFilename("LineHorizontalBlue5"), ColorKind.Blue5));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalGreen0"), ColorKind.Green0));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalRed1"), ColorKind.Red1));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalYellow2"), ColorKind.Yellow2));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalViolet3"), ColorKind.Violet3));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalOrange4"), ColorKind.Orange4));
            StartCoroutine(DownloadTexture(SetVerticalTexture, GetTextureFilename("LineVerticalBlue5"), ColorKind.Blue5));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikGreen0"), ColorKind.Green0));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikRed1"), ColorKind.Red1));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikYellow2"), ColorKind.Yellow2));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikViolet3"), ColorKind.Violet3));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikOrange4"), ColorKind.Orange4));
            StartCoroutine(DownloadTexture(SetFantikTexture, GetTextureFilename("FantikBlue5"), ColorKind.Blue5));
            StartCoroutine(DownloadTexture(SetSelectionTexture, GetTextureFilename("Highlight")));
            StartCoroutine(DownloadTexture(SetJokerTexture, GetTextureFilename("Joker")));
            StartCoroutine(DownloadTexture(SetMegaTexture, GetTextureFilename("Mega")));
            StartCoroutine(DownloadTexture(SetPlaygroundBackTexture, GetTextureFilename("Block")));
            StartCoroutine(DownloadTexture(SetBackgroundTexture, GetTextureFilename("Background")));
            loadTexture = false;
        }
    }

    /// <summary>
    /// Overload for images shared by every color: the highlight, joker, mega, block and background
    /// images.
    /// </summary>
    IEnumerator DownloadTexture(Action<Texture2D> complete, String url)
    {
        Debug.Log("Start Downloading texsture: " + url);
        GetWWW www = new GetWWW(url);
        yield return www.Get();
        Debug.Log("Finish Downloading: " + url);
        // On error the setter is not called and the existing sprites stay as they were.
        if (www.error != null)
        {
            Debug.Log("Downloading error:" + www.error);
        }
        else
        {
            Texture2D mTex = www.texture;
            if (mTex != null)
            {
                complete(mTex);
            }
            else
            {
                Debug.Log("Null texture?");
            }
            www.Dispose();
        }
    }

    /// <summary>
    /// Same flow as the overload above, but it passes color through so the setter changes only
    /// candies of that color.
    /// </summary>
    IEnumerator DownloadTexture(Action<Texture2D, ColorKind> complete, String url, ColorKind color)
    {
        Debug.Log("Start Downloading texsture: " + url);
        GetWWW www = new GetWWW(url);
        yield return www.Get();
        Debug.Log("Finish Downloading: " + url);
        if (www.error != null)
        {
            Debug.Log("Downloading error:" + www.error);
        }
        else
        {
            Texture2D mTex = www.texture;
            if (mTex != null)
            {
                complete(mTex, color);
            }
            else
            {
                Debug.Log("Null texture?");
            }
            www.Dispose();
        }
    }

    void SetPlaygroundBackTexture(Texture2D mTex)
    {
        // Sprite settings used by every sprite setter: the whole texture, a centered pivot, and
        // pixels-per-unit equal to the longer side. That makes the sprite one world unit along its
        // longer side, so a 256x128 image becomes 1 by 0.5 units.
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        // Each setter searches the whole scene when its file finishes loading and builds a
        // separate Sprite for every matching object.
        foreach (PlaygroundBack candy in FindObjectsOfType(typeof(PlaygroundBack)))
        {
            candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
        }
    }

    void SetJokerTexture(Texture2D mTex)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (JokerCandy candy in FindObjectsOfType(typeof(JokerCandy)))
        {
            candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
        }
    }

    void SetSelectionTexture(Texture2D mTex)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (SelectionObject candy in FindObjectsOfType(typeof(SelectionObject)))
        {
            // Selection objects carry the SpriteRenderer on themselves rather than on a child.
            candy.GetComponent<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
        }
    }

    void SetMegaTexture(Texture2D mTex)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (MegaCandy candy in FindObjectsOfType(typeof(MegaCandy)))
        {
            candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
        }
    }

    void SetNormalTexture(Texture2D mTex, ColorKind color)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (NormalCandy candy in FindObjectsOfType(typeof(NormalCandy)))
        {
            if (candy.Color == color)
            {
                candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
            }
        }
    }

    void SetHorizontalTexture(Texture2D mTex, ColorKind color)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (LineCandy candy in FindObjectsOfType(typeof(LineCandy)))
        {
            // Both orientations share the LineCandy type, so orientation and color together decide
            // which candies get this texture.
            if (candy.orientation == LineCandyOrientation.Horizontal && candy.Color == color)
            {
                candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                    Math.Max(mTex.width, mTex.height));
            }
        }
    }

    void SetVerticalTexture(Texture2D mTex, ColorKind color)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (LineCandy candy in FindObjectsOfType(typeof(LineCandy)))
        {
            if (candy.orientation == LineCandyOrientation.Vertical && candy.Color == color)
            {
                candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
            }
        }
    }

    void SetFantikTexture(Texture2D mTex, ColorKind color)
    {
        Rect rec = new Rect(0, 0, mTex.width, mTex.height);
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        foreach (FantikCandy candy in FindObjectsOfType(typeof(FantikCandy)))
        {
            if (candy.Color == color)
            {
                candy.GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(mTex, rec, pivot,
                Math.Max(mTex.width, mTex.height));
            }
        }
    }

    void SetBackgroundTexture(Texture2D mTex)
    {
        // Sets the quad's texture and scales the quad to the camera height while keeping the
        // image's aspect. A camera height of 10 and a 2048x1536 image give a width of about 13.33.
        background.GetComponent<Renderer>().material.mainTexture = mTex;
        float cameraHeight = UIUtils.GetCameraHeight();
        float cameraWidth = cameraHeight / mTex.height * mTex.width;
        background.transform.localScale = new Vector3(cameraWidth, cameraHeight, 1);
    }

    static String GetTextureFilename(String fileToReplace)
    {
        String fileToLoad;
        // Players step up from the data folder, two levels on macOS and one on Windows, to reach
        // the folder around the application. Other platforms use the data path unchanged.
        String path = Application.dataPath;
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            path += "/../../";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            path += "/../";
        }

        // The editor reads from a folder under the project's data path, and players read from a
        // Samples folder. Both build a file URL to a PNG named after the argument.
        if (Application.isEditor)
        {
            fileToLoad = "file://" + path + "/Games/Ocean/" + fileToReplace + ".png";
        }
        else
        {
            fileToLoad = "file://" + path + "/Samples/" + fileToReplace + ".png";
        }

        Debug.Log("LogoScene texture: " + fileToLoad);
        return fileToLoad;
    }
}
