// Stand-in for the Unity engine's camera, sprite, animation and sound components: there is no
// screen, sound or animation here, so they keep what the scripts set.
namespace UnityEngine
{
    /// <summary>Maps pixels of a fixed 800x600 screen through its position and orthographicSize.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public int pixelWidth => 800;
        public int pixelHeight => 600;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unit, centre.y + (position.y - pixelHeight / 2f) * unit, centre.z + position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX;

        public Bounds bounds => new Bounds { size = new Vector3(1, 1, 0) };
    }

    /// <summary>Keeps the parameters set; a trigger reads as a set bool.</summary>
    public class Animator : Component
    {
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;

        /// <summary>Plays nothing: there is no sound here.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }
}
