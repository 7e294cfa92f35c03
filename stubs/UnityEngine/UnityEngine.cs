// Stand-in for the Unity engine (UnityEngine), which can't be had here: one world of objects and
// components, frames, coroutines, key presses, PlayerPrefs in a text file and the device's Application.
// Only the members that the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keptOnLoad;

        static bool Dead(Object obj)
        {
            return obj is null || obj.destroyed || obj is Component component && component.gameObject.destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || Dead(a) && Dead(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Active objects only.
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.world.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        // Takes the object and its children out of the world.
        public static void Destroy(GameObject obj)
        {
            foreach (Transform t in obj.transform.GetComponentsInChildren<Transform>())
            {
                t.gameObject.destroyed = true;
                Engine.world.Remove(t.gameObject);
            }
            obj.transform.SetParent(null);
        }

        // Scenes never unload here: the mark is all there is to it.
        public static void DontDestroyOnLoad(Object target)
        {
            target.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.world.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method on every script of the object, the value converted to the parameter's type.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // The object's and all its descendants'.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = gameObject.components.OfType<T>().ToList();
            foreach (Transform child in transform)
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        // A child by name.
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to the first yield at once, then a step a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        // Calls a message method as Unity does, private ones too; false when there is none.
        internal bool Call(string method, object value)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null)
                {
                    object[] args = m.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return true;
                }
            }
            return false;
        }
    }

    // Stand-in only, for the host and the tests: the engine's player loop.
    public static class Engine
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly List<(IEnumerator steps, float resumeAt)> routines = new List<(IEnumerator, float)>();
        static float time;

        public static bool CoroutinesWaiting
        {
            get { return routines.Count > 0; }
        }

        // Input.GetKeyDown is true for the next frame.
        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        // One frame: pending Starts, every active Update, then the coroutines; game time moves on by step.
        public static void RunFrame(float step)
        {
            time += step;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            List<MonoBehaviour> scripts = world.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                script.Call("Start", null);
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && s.gameObject.activeInHierarchy))
            {
                script.Call("Update", null);
            }
            foreach (var routine in routines.Where(r => r.resumeAt <= time).ToList())
            {
                routines.Remove(routine);
                Resume(routine.steps);
            }
        }

        // Runs a coroutine to its next yield; a WaitForSeconds holds it back that much game time.
        internal static void Resume(IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                routines.Add((steps, time + ((steps.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        T
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero
        {
            get { return new Vector3(); }
        }
    }

    // Keeps the angles it is made from: there is no renderer to rotate anything.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public static class Resources
    {
        // Inactive objects as well as active ones.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Engine.world.SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
        }
    }

    // Kept in a plain key=value text file in the working directory, so that they last between launches.
    public static class PlayerPrefs
    {
        const string PrefsFile = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(PrefsFile)
                        ? File.ReadAllLines(PrefsFile).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1])
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Prefs.TryGetValue(key, out string value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }

        static void Set(string key, object value)
        {
            Prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(PrefsFile, Prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    // The device: what it would open or show is printed.
    public static class Application
    {
        // Set by the host, as the game's player settings would.
        public static string identifier { get; set; }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }

        // No renderer here: the shot is an empty placeholder file.
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            File.WriteAllBytes(filename, new byte[0]);
            Console.WriteLine("Screenshot written: " + filename);
        }
    }
}
