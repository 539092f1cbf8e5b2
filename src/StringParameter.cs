using UnityEngine;

/// <summary>
/// Class responsible for an easy way to pass a string value as a paramater to a method.
/// </summary>
[AddComponentMenu("Utils/Parameter/StringParameter")]
public class StringParameter : MonoBehaviour 
{
    // Set in the Unity Editor or Code
    public string text = string.Empty;
}
