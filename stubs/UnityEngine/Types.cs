// Stand-in for the Unity engine (not Unity itself): value types, assets and the audio source.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 one = new Vector3(1f, 1f, 1f), zero = new Vector3(0f, 0f, 0f);
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
    }

    public struct Rect
    {
        public float width, height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color red = new Color(1f, 0f, 0f, 1f), white = new Color(1f, 1f, 1f, 1f);
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>Stands for the speaker: each play is printed.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop is called; in Unity isPlaying turns false again once the clip
            // has finished.
            isPlaying = true;
            Debug.Log("[" + gameObject.name + "] plays " + clip?.name + " at volume " + volume);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("[" + gameObject.name + "] plays once " + oneShot.name + " at volume " + volume); }
    }
}
