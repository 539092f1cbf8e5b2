/*
 * Makes sure the game manager holds one audio listener. A listener on this object is registered if
 * the manager has none yet. If neither has one, a listener is added here and registered.
 */
using UnityEngine;

[AddComponentMenu("Utils/Other/AudioListenerHandler")]
public class AudioListenerHandler : MonoBehaviour
{
    private AudioListener listener;

    void Start()
    {
        listener = gameObject.GetComponent<AudioListener>();

        if (listener != null && GMBase.InstanceBase.listener == null)
        {
            GMBase.InstanceBase.listener = listener;
        }

        if (GMBase.InstanceBase.listener == null && listener == null)
        {
			listener = gameObject.AddComponent<AudioListener>();
            GMBase.InstanceBase.listener = listener;
        }
    }

}
