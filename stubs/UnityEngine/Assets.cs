// Stand-in for Unity's assets, renderers and sound. Assets are blank placeholders with a name; the sound
// device is replaced by printing the name of each clip that starts.
namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class RuntimeAnimatorController : Object { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color yellow { get { return new Color(1, 1, 0, 1); } }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only prints the clip's name and sets isPlaying, which nothing here clears; Unity plays
        /// the clip, and isPlaying turns false when it ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            System.Console.WriteLine("sound: " + oneShot.name);
        }
    }
}
