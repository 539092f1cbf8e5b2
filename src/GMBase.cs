using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class responsible for the base functionality for all unique managers.
/// </summary>
[AddComponentMenu("Utils/Management/GMBase")]
public class GMBase : MonoBehaviour
{    
    #region Constants
    /// <summary>
    /// Scene names passed to LoadScene; they must match the scene names in the build.
    /// </summary>
    public static string MENU = "Menu";
    public static string END = "End";
    #endregion

    #region Variables

    /// <summary>
    /// Cached singleton; Awake overwrites it, so the last instance to wake becomes the one
    /// returned.
    /// </summary>
    private static GMBase mInstanceBase;
    public AudioListener listener;
    public Camera bgCamera;
    public bool skipMenuIntro = false;
    public bool overRideButtonColour = false;
    public bool canQuit = true;
    public Color cActiveButton = Color.white;

    /// <summary>
    /// Root objects of the scenes loaded additively, in the order they registered through AddScene.
    /// </summary>
    private List<GameObject> mScenes = new List<GameObject>();
    private string mVersion = "0.0.0";

    #endregion

    #region Properties

    /// <summary>
    /// Gets the instance base.
    /// </summary>
    public static GMBase InstanceBase
    {
        get
        {
            // Lookup order: cached field, then an object named "_GameManager", then a fresh copy
            // of the GameManager prefab renamed to that name so later lookups find it.
            if (mInstanceBase == null)
            {
                GameObject obj = GameObject.Find("_GameManager");

                if (obj == null)
                {
                    GameObject clone = Instantiate(ObjectManager.LoadResource("Prefabs/", "GameManager")) as GameObject;
                    clone.name = "_GameManager";
                    mInstanceBase = clone.GetComponent<GMBase>();
                }
                else
                {
                    mInstanceBase = obj.GetComponent<GMBase>();
                }
            }
            return mInstanceBase;
        }
    }

    /// <summary>
    /// Gets the scenes.
    /// </summary>
    /// <value>
    /// The scenes.
    /// </value>
    public List<GameObject> scenes
    {
        get
        {
            return mScenes;
        }
    }

    /// <summary>
    /// Gets the current scene.
    /// </summary>
    /// <value>
    /// The current scene.
    /// </value>
    public string CurrentScene
    {
        get
        {
            // Throws while no scene has registered; index 0 is the first scene added, not the most
            // recent one.
            return mScenes[0].name;
        }
    }

    /// <summary>
    /// Gets or sets the version.
    /// </summary>
    public string Version
    {
        get
        {
            return mVersion; 
        }

        set
        {
            mVersion = value ; 
        }
    }
    #endregion

    #region Methods
    public void Awake()
    {    
        mInstanceBase = this;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected virtual void Update()
    {
        // Escape is checked first; the controller quit only runs when Escape was not pressed this
        // frame, so one frame never quits twice.
        if (canQuit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                QuitToMainMenu();
            }
            else if (ControlsManager.Instance.ControllerQuit())
            {
                QuitToMainMenu();
            }
        }
    }

    /// <summary>
    /// Loads the main menu.
    /// </summary>
    protected virtual void QuitToMainMenu()
    {
        // Sounds are cleared and every tracked scene is destroyed before the menu loads, so the
        // menu starts with nothing left over.
        SoundManager.Instance.ClearAllSources();
        // The menu reads this flag to skip its intro when the player comes back from a game.
        skipMenuIntro = true;
        DeleteAll();        
        LoadScene(MENU);
    }
    
	/// <summary>
	/// Loads the scene.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public void LoadScene(string name)
	{
        // Additive load keeps the current scenes alive; any removal has to go through DeleteScene,
        // DeleteAll or DeleteAllExcept.
        Application.LoadLevelAdditive(name);
	}

    /// <summary>
    /// Loads the and delete.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="toDelete">To delete.</param>
    public void LoadAndDelete(string name, string toDelete)
    {
        // The old scene is removed before the new one loads, so a scene loaded under the same name
        // is never destroyed.
        DeleteScene(toDelete);
        LoadScene(name);
    }

    /// <summary>
    /// Adds the scene game object.
    /// </summary>
    /// <param name="scene">The scene.</param>
    public void AddScene(GameObject scene)
    {
        mScenes.Add(scene);
    }

    /// <summary>
    /// Deletes the Scene.
    /// </summary>
    /// <param name='name'>
    /// Name.
    /// </param>
    public void DeleteScene(string name)
    {
        // Removes every entry with this name, not just the first one; i-- re-checks the slot that
        // RemoveAt has shifted down.
        for (int i = 0; i < mScenes.Count; i++)
        {
            GameObject o = mScenes[i];
            if (o != null && (name == o.name))
            {
                Destroy(o);
                mScenes.RemoveAt(i);
                i--;
            }
        }
    }

	/// <summary>
	/// Deletes all scenes.
	/// </summary>
	public void DeleteAll()
    {
		for(int i = 0; i < mScenes.Count; i++)
        {
            GameObject o = mScenes[i];
            // Null entries are left in the list, so after this Count can still be above zero.
            if (o != null)
            {
                Destroy(o);
                mScenes.RemoveAt(i);
                i--;
            }
		}
	}

	/// <summary>
	/// Deletes all scenes except.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void DeleteAllExcept(string scene)
	{
		for(int i = 0; i < mScenes.Count; i++)
        {
            GameObject o = mScenes[i];
            // Every scene named differently from the argument is destroyed, including several
            // copies of the same scene.
            if (o != null && o.name != scene)
            {
                Destroy(o);
                mScenes.RemoveAt(i);
                i--;
            }
		}
	}

    /// <summary>
    /// Reloads the scene.
    /// </summary>
    /// <param name="name">The name.</param>
    public void ReloadScene(string name)
    {
        DeleteScene(name);
        LoadScene(name);
    }

    /// <summary>
    /// Sets the button method.
    /// </summary>
    /// <param name="button">The button.</param>
    /// <param name="script">The script.</param>
    /// <param name="method">The method.</param>
    public void SetButtonMethod(UIButton button, MonoBehaviour script, string method)
    {
        if (button != null)
        {
            button.scriptWithMethodToInvoke = script;
            button.methodToInvoke = method;
        }
    }

    /// <summary>
    /// Sets the menu button state.
    /// </summary>
    /// <param name="button">The button.</param>
    /// <param name="state">if set to <c>true</c> [state].</param>
    public void SetMenuButtonState(UIButton button, bool state)
    {
        if (button != null)
        {
            Color active = Color.white;
            // Enabled text takes cActiveButton only when overRideButtonColour is set; otherwise it
            // stays white.
            Color colour = overRideButtonColour ? cActiveButton : Color.white;
            Color disabled = new Color(0.51f, 0.51f, 0.51f, 1f);
            Color disabled2 = new Color(0.25f, 0.25f, 0.25f, 1f);

            ManualSprite controllerSprite = null;
            ManualSprite keyboardSprite = null;
            SpriteText text = button.GetComponentInChildren<SpriteText>();
            ManualSprite[] sprites = button.GetComponentsInChildren<ManualSprite>();
            // Finds the child sprites named Btn_Controller and Btn_Keyboard; if several share a
            // name, the last one found wins.
            for (int k = 0; sprites.Length > 0 && k < sprites.Length; k++)
            {
                if (sprites[k] != null)
                {
                    if (sprites[k].name == "Btn_Controller")
                        controllerSprite = sprites[k];

                    if (sprites[k].name == "Btn_Keyboard")
                        keyboardSprite = sprites[k];
                }
            }

            // While any controller is connected the keyboard prompt is hidden and the controller
            // prompt is tinted; otherwise the other way round.
            if (ControlsBase.InstanceBase.AnyControllerConnected)
            {
                if (keyboardSprite != null)
                    ObjectManager.Set_Active(keyboardSprite.gameObject, false);

                if (controllerSprite!= null && text != null)
                {
                    if (state)
                    {
                        controllerSprite.SetColor(active);
                        text.SetColor(colour);
                    }
                    else
                    {
                        controllerSprite.SetColor(disabled);
                        text.SetColor(disabled2);
                    }
                }
            }
            else
            {
                if (controllerSprite != null)
                    ObjectManager.Set_Active(controllerSprite.gameObject, false);

                if (keyboardSprite!= null && text != null)
                {
                    if (state)
                    {
                        keyboardSprite.SetColor(active);
                        text.SetColor(colour);
                    }
                    else
                    {
                        keyboardSprite.SetColor(disabled);
                        text.SetColor(disabled2);
                    }
                }
            }          

            // Input is switched on or off even when neither prompt sprite or the label is found.
            button.controlIsEnabled = state;
        }
    }

    /// <summary>
    /// Gets the int.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public static int GetInt(object[] parameters)
    {
        return GetInt(parameters, 0);
    }

    /// <summary>
    /// Gets the int.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public static int GetInt(object[] parameters, int index)
    {
        // A null or empty array gives the default; an index past the end or an element of the
        // wrong type throws.
        if (parameters == null || parameters.Length == 0) return 0;

        return ((IntParameter)parameters[index]).number;
    }

    /// <summary>
    /// Gets the float.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public static float GetFloat(object[] parameters)
    {
        return GetFloat(parameters, 0);
    }

    /// <summary>
    /// Gets the float.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public static float GetFloat(object[] parameters, int index)
    {
        if (parameters == null || parameters.Length == 0) return 0f;

        return ((FloatParameter)parameters[index]).number;
    }

    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public static string GetString(object[] parameters)
    {
        return GetString(parameters, 0);
    }

    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public static string GetString(object[] parameters, int index)
    {
        if (parameters == null || parameters.Length == 0) return string.Empty;

        return ((StringParameter)parameters[index]).text;
    }

    /// <summary>
    /// Gets the boolean.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public static bool GetBool(object[] parameters)
    {
        return GetBool(parameters, 0);
    }

    /// <summary>
    /// Gets the boolean.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public static bool GetBool(object[] parameters, int index)
    {
        if (parameters == null || parameters.Length == 0) return false;

        return ((BoolParameter)parameters[index]).state;
    }

    private void OnDestroy()
    {
        // DeleteAll runs after resources are cleared, so every scene still tracked is destroyed
        // together with this manager.
        ObjectManager.ClearResources();
        DeleteAll();
    }
#endregion
}
