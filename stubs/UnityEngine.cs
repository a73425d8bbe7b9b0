// Stands in for the Unity engine, which is the host and is not rebuilt: the members that src/ calls, and a
// frame loop (Engine.Frame) that the example drives in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(N.Quaternion q) => (x, y, z, w) = (q.X, q.Y, q.Z, q.W);
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        // Yaw-pitch-roll turns about z, then x, then y: Unity's order.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var p = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), new N.Quaternion(r.x, r.y, r.z, r.w));
            return new Vector3(p.X, p.Y, p.Z);
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Only GameObjects can be destroyed in this stub; passing a component throws
        /// InvalidCastException, unlike Unity, which removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Components are shallow copies, so their reference fields still point where the
            // original's did, and no children are copied; Unity clones the whole hierarchy and
            // remaps references inside it.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new();
        public GameObject(string name) { this.name = name; transform.gameObject = this; Engine.objects.Add(this); }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// The transform is kept out of components, so GetComponent&lt;Transform&gt;() gives null
        /// here, unlike Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently, unlike Unity, whose default
            // options log an error when no receiver is found.
            foreach (var c in components.ToArray()) c.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal void Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, due = Engine.now + time, repeat = repeatRate, method = methodName });
        public void StartCoroutine(IEnumerator routine)
        {
            var t = new Engine.Timer { owner = this, routine = routine };
            Engine.timers.Add(t);
            Engine.Step(t);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// There is no parenting, so localPosition is always the world position, unlike Unity for
        /// child objects.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Rigidbody : Component { public Vector3 velocity; }
    public class Renderer : Component { public Material material; }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class Collision { public GameObject gameObject; }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    // Stands in for the sound device: prints what it would play.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Next(), Next(), Next()); while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
        static float Next() => (float)random.NextDouble() * 2 - 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape, KeypadEnter }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new(), pressed = new();
        public static readonly Dictionary<string, float> axes = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class LayerMask
    {
        static string[] layers;
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.StartsWith("  -"))
                .Select(l => l.Substring(3).Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        public static readonly Dictionary<int, Action> scenes = new();
        internal class Timer { public MonoBehaviour owner; public double due; public float repeat; public string method; public IEnumerator routine; }
        internal static readonly List<Timer> timers = new();
        internal static readonly HashSet<GameObject> doomed = new();
        internal static int? nextScene;
        internal static double now;

        public static void Load(int scene)
        {
            objects.Clear();
            timers.Clear();
            nextScene = null;
            scenes[scene]();
        }

        // One frame of the given length: Start where due, Update, then the invokes and coroutines that are due.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var c in live.Where(c => !c.started))
            {
                c.started = true;
                c.Call("Start");
            }
            foreach (var c in live) c.Call("Update");
            foreach (var t in timers.ToArray())
            {
                if (t.due > now || !timers.Contains(t)) continue;
                if (t.routine != null) Step(t);
                else
                {
                    if (t.repeat < 0) timers.Remove(t);
                    else t.due += t.repeat;
                    t.owner.Call(t.method);
                }
            }
            foreach (var o in doomed)
            {
                objects.Remove(o);
                timers.RemoveAll(t => t.owner.gameObject == o);
            }
            doomed.Clear();
            Input.pressed.Clear();
            if (nextScene is int scene) Load(scene);
        }

        internal static void Step(Timer t)
        {
            if (t.routine.MoveNext()) t.due = now + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            else timers.Remove(t);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}
