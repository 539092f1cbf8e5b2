using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class responsible for loading resources once and small object helpers.
/// </summary>
public static class ObjectManager
{
    #region Variables
    /// <summary>
    /// Loaded resources by their path under Resources.
    /// </summary>
    private static Dictionary<string, Object> mResources = new Dictionary<string, Object>();
    #endregion

    #region Methods
    /// <summary>
    /// Loads the resource folder + name, or returns the copy already loaded.
    /// </summary>
    /// <param name="folder">The folder, with its trailing slash.</param>
    /// <param name="name">The name.</param>
    /// <returns>The resource, or null when there is none.</returns>
    public static Object LoadResource(string folder, string name)
    {
        Object resource;
        if (!mResources.TryGetValue(folder + name, out resource) || resource == null)
        {
            resource = Resources.Load(folder + name);
            mResources[folder + name] = resource;
        }
        return resource;
    }

    /// <summary>
    /// Forgets every loaded resource.
    /// </summary>
    public static void ClearResources()
    {
        mResources.Clear();
    }

    /// <summary>
    /// Sets the object active or inactive.
    /// </summary>
    public static void Set_Active(GameObject obj, bool state)
    {
        if (obj != null)
            obj.SetActive(state);
    }

    /// <summary>
    /// Gets the child count.
    /// </summary>
    public static int GetChildCount(Transform parent)
    {
        return parent.childCount;
    }
    #endregion
}
