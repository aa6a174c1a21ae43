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

        /// <summary>Leaves an object "One shot audio" at the point, playing the clip.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject oneShot = new GameObject("One shot audio");
            oneShot.transform.position = position;
            AudioSource source = oneShot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public class AudioListener : Component
    {
    }

    public static class Resources
    {
        /// <summary>One asset per file in Resources/path beside the program, named by the file; none when the folder is missing.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder).OrderBy(file => file).Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray()
                : new T[0];
        }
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
    /// <summary>Moves its object straight toward the destination in x and z; there is no path finding.</summary>
    public class NavMeshAgent : Component
    {
        Vector3 target;
        bool going;
        float currentSpeed;

        public Vector3 destination { get => target; set { target = value; going = true; } }
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8;

        /// <summary>Speeds up by acceleration per second up to speed, and stops on arrival.</summary>
        internal void Move(float seconds)
        {
            Vector3 position = transform.position, way = new Vector3(target.x - position.x, 0, target.z - position.z);
            currentSpeed = going ? Math.Min(speed, currentSpeed + acceleration * seconds) : 0;
            if (way.magnitude <= currentSpeed * seconds)
            {
                transform.position = new Vector3(target.x, position.y, target.z);
                going = false;
                currentSpeed = 0;
            }
            else
            {
                transform.position = position + way.normalized * (currentSpeed * seconds);
            }
        }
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
