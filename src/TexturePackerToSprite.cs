/*
 * Sets a ManualSprite's UVs and pixel rectangle from an entry in a TexturePacker text file.
 * SetSprite gets the file by name, loading it from the Files/ resources and caching it in
 * textFiles the first time. It then takes the line two below the sprite's quoted .png name and
 * parses x, y, width and height from it. The stored y is the frame's y plus its height.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class responsible for an easy way to set a ManualSprite from a texturepacker.
/// </summary>
[AddComponentMenu("Utils/UI/TexturePackerToSprite")]
public class TexturePackerToSprite : MonoBehaviour
{
    private ManualSprite sprite;

    public string spriteName = string.Empty;
    public string fileName = string.Empty;

    private List<TextAsset> textFiles = new List<TextAsset>();

    private string rectInfo = string.Empty;

    public void SetSprite()
    { 
        sprite = gameObject.GetComponent<ManualSprite>();
        GetSpriteInfo();

        Rect r = GetRect();
        Debug.Log("Updating Sprite: " + gameObject.name + ", Atlas Sprite: " + spriteName +
                "\nInfo: x: " + r.x + ", y: " + r.y + ", w: " + r.width + ", h: " + r.height);

        Vector2 lowerLeftPixel = new Vector2(r.x, r.y);
        Vector2 pixLength = new Vector2(r.width, r.height);

        // The rectangle is read and logged even without a ManualSprite; only applying it needs
        // one.
        if (sprite != null)
        {
            sprite.SetUVsFromPixelCoords(r);
            sprite.SetLowerLeftPixel(lowerLeftPixel);
            sprite.SetPixelDimensions(pixLength);
        }
    }

    private void GetSpriteInfo()
    {
        TextAsset file = GetFile(fileName);
        // Expects a TexturePacker text file: the frame rectangle sits two lines below the line
        // with "name.png" in quotes. If several lines match, the last one wins.
        string[] lines = file.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Contains("\"" + spriteName + ".png\""))
            {
                // When no line matches, rectInfo keeps whatever it held from an earlier call.
                rectInfo = lines[i + 2];
            }
        }
    }

    private Rect GetRect()
    {
        Rect r = new Rect(0, 0, 0, 0);
        // For a line shaped like "frame": {"x":10,"y":20,"w":32,"h":16}, splitting on , : { and }
        // puts x, y, w and h at indices 3, 5, 7 and 9.
        string[] words = rectInfo.Split(',', ':', '{', '}');

        for (int i = 0; i < words.Length; i++)
        {
            r.x = float.Parse(words[3]);
            // The stored y is the frame's y plus its height: with y 20 and h 16, r.y becomes 36.
            r.y = (float.Parse(words[5]) + float.Parse(words[9]));
            r.width = float.Parse(words[7]);
            r.height = float.Parse(words[9]);
        }

        return r;
    }

    /// <summary>
    /// Searches the cache by asset name, and the last match wins. If nothing matches, the file is
    /// loaded from Files/ and added to the cache.
    /// </summary>
    private TextAsset GetFile(string fileName)
    {
        TextAsset f = null;
        bool found = false;

        for (int i = 0; i < textFiles.Count; i++)
        {
            TextAsset o = textFiles[i];
            if (o != null && o.name == fileName)
            {
                f = o;
                found = true;
            }
        }

        if (!found)
        {
            f = ObjectManager.LoadResource("Files/", fileName) as TextAsset;
            textFiles.Add(f);
        }

        return f;
    }
}
