using UnityEngine;

/// <summary>
/// Class responsible for an easy way to pass a Boolean value as a paramater to a method.
/// </summary>
[AddComponentMenu("Utils/Parameter/BoolParameter")]
public class BoolParameter : MonoBehaviour
{
    // Set in the Unity Editor or Code
    public bool state = false;
}
