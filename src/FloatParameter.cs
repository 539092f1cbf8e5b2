using UnityEngine;

/// <summary>
/// Class responsible for an easy way to pass a float value as a paramater to a method.
/// </summary>
[AddComponentMenu("Utils/Parameter/FloatParameter")]
public class FloatParameter : MonoBehaviour
{
    // Set in the Unity Editor or Code
    public float number = 0;
}
