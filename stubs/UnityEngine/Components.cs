// Stand-in for Unity's engine, not Unity's code: sound, navigation, lights, renderers and UI parts that hold what
// the scripts set.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// <summary>Play makes isPlaying true until Stop; clip lengths are not modelled.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class AudioListener : Component
    {
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new() => new T[0];
    }

    public class Light : Component
    {
    }

    public class Canvas : Component
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions { get; private set; } = new Vector3[0];
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPositions(Vector3[] positions) => this.positions = positions.ToArray();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public Vector3 destination { get; set; }
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Slider : Component
    {
        public float value { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

// Namespaces the scripts name and use nothing from; a type makes each one reach them.
namespace UnityEngine.InputSystem { internal class Unused { } }
namespace UnityEngine.SceneManagement { internal class Unused { } }
namespace Unity.VisualScripting { internal class Unused { } }
namespace Unity.VisualScripting.Antlr3.Runtime { internal class Unused { } }
