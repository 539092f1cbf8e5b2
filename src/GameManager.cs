using UnityEngine;

/// <summary>
/// Class responsible for this game's manager: the GMBase singleton with the menu it drives.
/// </summary>
[AddComponentMenu("Utils/Management/GameManager")]
public class GameManager : GMBase
{
    #region Constants
    /// <summary>
    /// Scene name passed to LoadScene; it must match the scene name in the build.
    /// </summary>
    public static string LEVEL_01 = "Level_01";
    #endregion

    #region Variables
    public MenuController controller;
    #endregion

    #region Properties
    /// <summary>
    /// Gets the instance, found or made through GMBase's lookup.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return (GameManager)InstanceBase;
        }
    }
    #endregion
}
