/*
 * Marks its GameObject to survive scene loads, repeating the call every frame.
 */
using UnityEngine;

[AddComponentMenu("Utils/Other/MakePersistent")]
public class MakePersistent : MonoBehaviour 
{
    void Update()
    {
        DontDestroyOnLoad(gameObject);
    }
}
