/*
 * At Awake, gets or creates the game manager and runs its Awake. When loadState is LoadMenu, it
 * then additively loads the menu scene.
 */
using UnityEngine;

[AddComponentMenu("Utils/Other/GameStarter")]
public class GameStarter : MonoBehaviour
{
    public enum LoadState
    {
        None,
        LoadMenu
    }

    public LoadState loadState = LoadState.LoadMenu;

    void Awake()
    {        
        GMBase.InstanceBase.Awake();

        switch (loadState)
        {
            case LoadState.None:
				//Do Nothing
                break;

            case LoadState.LoadMenu:
                GMBase.InstanceBase.LoadScene(GMBase.MENU);
                break;
        }
    }
}
