/*
 * Adds its own GameObject to the game manager's scene list when it starts.
 */
using UnityEngine;

[AddComponentMenu("Utils/Other/AddSceneOnLoad")]
public class AddSceneOnLoad : MonoBehaviour 
{
	#region Methods

    void Start()
    {
        GMBase.InstanceBase.AddScene(gameObject);
    }

    #endregion
}
