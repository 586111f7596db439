/*
 * Carries one snapshot as either a sprite or a texture with an optional file path; each
 * constructor sets only its own fields.
 */
using UnityEngine;

public class CamareSnapPicture
{
    public Texture2D Tex;
    public string Path;
    public Sprite SpriteTexture;
    public CamareSnapPicture(Sprite sprite)
    {
        this.SpriteTexture = sprite;
    }

    public CamareSnapPicture(Texture2D tex)
    {
        Tex = tex;
    }

    public CamareSnapPicture(Texture2D tex,string FilePath)
    {
        Tex = tex;
        Path = FilePath;
    }
}
