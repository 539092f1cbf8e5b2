// Stand-in for Unity's assets and built-in components: TextAsset, AudioClip, AudioSource,
// AudioListener, Camera, Renderer and Material, Rigidbody, Collider. Nothing is drawn or heard.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private float start;

        /// <summary>Playing until Stop, or until the clip has run out when it does not loop.</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - start < clip.length); }
        }

        public void Play()
        {
            playing = true;
            start = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }
}
