using UnityEngine;

/// <summary>
/// Class responsible for an easy way to pass a int value as a paramater to a method.
/// </summary>
[AddComponentMenu("Utils/Parameter/IntParameter")]
public class IntParameter : MonoBehaviour
{
    // Set in the Unity Editor or Code
    public int number = 0;
}
