using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class responsible for playing the named sounds under Resources/Sounds, each on a source of its own.
/// </summary>
[AddComponentMenu("Utils/Management/SoundManager")]
public class SoundManager : MonoBehaviour
{
    #region Variables
    private static SoundManager mInstance;
    private Dictionary<string, AudioSource> mSources = new Dictionary<string, AudioSource>();
    #endregion

    #region Properties
    /// <summary>
    /// Gets the instance: the object named "_SoundManager", else a renamed copy of the prefab.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = GameObject.Find("_SoundManager");

                if (obj == null)
                {
                    obj = Instantiate(ObjectManager.LoadResource("Prefabs/", "SoundManager")) as GameObject;
                    obj.name = "_SoundManager";
                }
                mInstance = obj.GetComponent<SoundManager>();
            }
            return mInstance;
        }
    }
    #endregion

    #region Methods
    public void Play(string name)
    {
        Play(name, false);
    }

    /// <summary>
    /// Plays the sound, unless it is playing already.
    /// </summary>
    public void Play(string name, bool loop)
    {
        AudioSource source;
        if (!mSources.TryGetValue(name, out source))
        {
            AudioClip clip = ObjectManager.LoadResource("Sounds/", name) as AudioClip;
            if (clip == null)
            {
                Debug.LogWarning("Sound not found: " + name);
                return;
            }
            source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            mSources[name] = source;
        }

        if (!source.isPlaying)
        {
            source.loop = loop;
            source.Play();
        }
    }

    public void Stop(string name)
    {
        AudioSource source;
        if (mSources.TryGetValue(name, out source))
            source.Stop();
    }

    /// <summary>
    /// Stops and removes every source.
    /// </summary>
    public void ClearAllSources()
    {
        foreach (AudioSource source in mSources.Values)
        {
            source.Stop();
            Destroy(source);
        }
        mSources.Clear();
    }
    #endregion
}
