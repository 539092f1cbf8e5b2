// Stand-in for the EZGUI sprite and UI library: sprites, texts, buttons, panels, a scroll list and
// a progress bar, holding the state that the menus set. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;

    public void SetColor(Color c) { color = c; }

    /// <summary>The alpha alone changes.</summary>
    public void SetColor(float alpha) { color.a = alpha; }
}

public class ManualSprite : SpriteRoot
{
    public Rect uvRect;
    public Vector2 lowerLeftPixel, pixelDimensions;

    public void SetUVsFromPixelCoords(Rect pxCoords) { uvRect = pxCoords; }
    public void SetLowerLeftPixel(Vector2 lowerLeft) { lowerLeftPixel = lowerLeft; }
    public void SetPixelDimensions(Vector2 size) { pixelDimensions = size; }
}

public class SpriteText : SpriteRoot
{
    public string Text = string.Empty;
}

public class UIButton : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = string.Empty;
    public bool controlIsEnabled = true;

    /// <summary>The pointer's tap: runs the bound method while the control is enabled.</summary>
    public void Tap()
    {
        if (controlIsEnabled && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
    }
}

/// <summary>Its panels are its child objects; one is shown at a time, with no transition.</summary>
public class UIPanelManager : MonoBehaviour
{
    private GameObject current;

    private void Awake()
    {
        foreach (Transform t in transform.children) t.gameObject.SetActive(false);
    }

    public void BringIn(string panel) { BringInImmediate(panel); }

    public void BringInImmediate(string panel)
    {
        GameObject next = transform.children.Find(t => t.name == panel).gameObject;
        if (current != null && current != next) current.SetActive(false);
        next.SetActive(true);
        current = next;
    }

    public void DismissImmediate()
    {
        if (current != null) current.SetActive(false);
        current = null;
    }
}

/// <summary>Items one under another, a unit apart; the scroll position moves them up.</summary>
public class UIScrollList : MonoBehaviour
{
    public GameObject[] sceneItems;
    private List<GameObject> items = new List<GameObject>();
    private float position;

    public float ScrollPosition
    {
        get { return position; }
        set
        {
            position = System.Math.Min(1f, System.Math.Max(0f, value));
            for (int i = 0; i < items.Count; i++)
                items[i].transform.localPosition = new Vector3(0, position * items.Count - i, 0);
        }
    }

    public void AddItem(GameObject item) { items.Add(item); }

    public void OnEnable() { ScrollPosition = position; }
}

public class UIProgressBar : MonoBehaviour
{
    private float mValue;

    public float Value
    {
        get { return mValue; }
        set { mValue = System.Math.Min(1f, System.Math.Max(0f, value)); }
    }
}
