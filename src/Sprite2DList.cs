/*
 * Swaps the sprite shown by an NGUI UI2DSprite by name, looking it up in a dictionary built from
 * the sprites list. Awake builds the dictionary when it is empty and the list is not, so SetSprite
 * relies on Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Sprite2DList : MonoBehaviour 
{
    internal void SetSprite(string newSpriteName)
    {
        // Without a target widget the call does nothing, and the name is not stored.
        if (sprite2d != null)
        {
            Sprite target = null;
            spriteName = newSpriteName;
            // An unknown name leaves target null, so the widget is cleared instead of keeping its
            // old sprite.
            spritesDics.TryGetValue(spriteName, out target);
            sprite2d.sprite2D = target;
        }
    }

    void Awake()
    {
        CheckAtlas();
    }


    internal void CheckAtlas()
    {
        if (rebuildAtlas || (spritesDics.Count == 0 && sprites.Count > 0))
        {
            CreateAtlas();
        }
    }
    private void CreateAtlas()
    {
        spritesDics.Clear();

        foreach (var sprite in sprites)
        {
            if (sprite != null)
            {
                string key = sprite.name;
                // When names repeat, the first sprite is kept and each later one only logs an
                // error.
                if (!spritesDics.ContainsKey(key))
                {
                    spritesDics.Add(key, sprite);
                }
                else
                {
                    Debug.LogError("Atlas 2d already contains sprite:" + key);
                }
            }
        }
    }

    private string spriteName;

    private bool rebuildAtlas = false;
    public UI2DSprite sprite2d;

    public List<Sprite> sprites = new List<Sprite>();
    private Dictionary<string, Sprite> spritesDics = new Dictionary<string, Sprite>();
}
