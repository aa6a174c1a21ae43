// Stand-in for Unity's engine, not Unity's code: the host side that plays frames and prints the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.AI;
using static System.FormattableString;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject gameObject, double at)> doomed = new List<(GameObject, double)>();
        static double time, fixedTime;

        public static int frame { get; private set; }

        /// <summary>Empties the scene and sets time, input, the target frame rate and the cursor back to their start.</summary>
        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            frame = 0;
            time = fixedTime = 0;
            Time.time = 0;
            Input.Next(new string[0], new Dictionary<string, float>());
            Application.targetFrameRate = -1;
            Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>The first object in the scene with this name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => !o.prefab && o.name == name);

        /// <summary>Plays one frame with these held names and axis values.</summary>
        public static void Frame(IEnumerable<string> held, IDictionary<string, float> axes)
        {
            frame++;
            // Unity takes deltaTime from real elapsed time. This stub steps a fixed
            // 1/targetFrameRate, or 1/60 when no positive rate is set, so every run plays
            // identical times.
            Time.deltaTime = Time.unscaledDeltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;
            time += Time.deltaTime;
            Time.time = (float)time;
            Input.Next(held, axes);
            // Only Start is sent when a behaviour is first live and active. Unity also sends Awake
            // and OnEnable, which this loop does not.
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy && started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            while (fixedTime + Physics.step <= time + 1e-6)
            {
                fixedTime += Physics.step;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Broadcast("Update");
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move(Time.deltaTime);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && time >= routine.until - 1e-6)
                {
                    Advance(routine);
                }
            }
            foreach (var due in doomed.Where(d => time >= d.at - 1e-6).ToList())
            {
                doomed.Remove(due);
                Remove(due.gameObject);
            }
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (started.Contains(behaviour) && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>Calls the message method of that name, whatever its access, if the component has one.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            routine.frame = frame;
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds delays a routine in this stub. Any other yielded value, such as
            // a nested coroutine or WaitForFixedUpdate, resumes it on the next frame. Unity would
            // instead wait for that coroutine or for the next physics step.
            routine.until = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Destroy(GameObject gameObject, float t) => doomed.Add((gameObject, time + t));

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>
        /// Copies the object of the original with its children and components; references to parts of the
        /// original point to the copy's own parts. Returns the copy of what was passed.
        /// </summary>
        internal static T Copy<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original as GameObject ?? (original as Component).gameObject, copies);
            copy.name += "(Clone)";
            copy.SetActive(true);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(AnyField))
                    {
                        if (field.GetValue(component) is Object part && copies.TryGetValue(part, out Object own))
                        {
                            field.SetValue(component, own);
                        }
                    }
                }
            }
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            return (T)copies[original];
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component own = (Component)component.MemberwiseCopy();
                own.gameObject = copy;
                copy.components.Add(own);
                copies[component] = own;
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// The scene as text: a header, then each object in creation order with its children under it, and
        /// under each object its components with their fields of simple types.
        /// </summary>
        public static string Print()
        {
            StringBuilder text = new StringBuilder(Invariant($"frame {frame}, time {time:F2}, targetFrameRate {Application.targetFrameRate}, lockState {Cursor.lockState}\n"));
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.prefab))
            {
                Print(root, "", text);
            }
            return text.ToString();
        }

        static void Print(GameObject gameObject, string indent, StringBuilder text)
        {
            Transform transform = gameObject.transform;
            text.Append($"{indent}{gameObject.name} [{gameObject.tag}] {(gameObject.activeSelf ? "active" : "inactive")} at {transform.position} rotation {transform.rotation.eulerAngles}\n");
            foreach (Component component in gameObject.components.Where(c => !(c is Transform)))
            {
                text.Append($"{indent}  {component.GetType().Name}: {string.Join(", ", Fields(component))}\n");
            }
            foreach (Transform child in transform)
            {
                Print(child.gameObject, indent + "    ", text);
            }
        }

        static IEnumerable<string> Fields(Component component)
        {
            for (System.Type type = component.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AnyField))
                {
                    object value = field.GetValue(component);
                    if (value is System.IConvertible || value is Vector3 || value is Color)
                    {
                        string name = field.Name.Replace("<", "").Replace(">k__BackingField", "");
                        yield return name + "=" + (value is System.IFormattable && !(value is System.Enum) ? Invariant($"{value:F2}") : Invariant($"{value}").Replace("\n", "\\n"));
                    }
                }
            }
        }
    }
}
