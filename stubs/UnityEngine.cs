// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: only the members that
// the game's scripts, the start and the tests call, plus Host.Frame, the host's call that runs one
// frame (Awake, OnEnable, Start, Update, then coroutines), as the engine's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object o)
    {
        return o != null && !o.destroyed;
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        return Host.Components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray<Object>();
    }
}

public class GameObject : Object
{
    private readonly List<Component> _components = new List<Component>();
    private bool _active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; private set; }
    public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    public bool activeSelf { get { return _active; } }

    internal bool activeInHierarchy
    {
        get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's scripts
    /// when its activity changes.
    /// </summary>
    public void SetActive(bool value)
    {
        _active = value;
    }

    /// <summary>
    /// Unity runs Awake and OnEnable at once when a script is added to an active object; here both
    /// wait for the next Host.Frame.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        _components.Add(component);
        Host.Components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return _components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>() where T : Component
    {
        return Host.Components.OfType<T>()
            .Where(c => c.transform.IsChildOf(transform) && c.gameObject.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// Unity's SendMessage logs an error when no script has the method; this one then does nothing.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (MonoBehaviour script in _components.OfType<MonoBehaviour>())
            Host.Send(script, methodName);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>() where T : Component
    {
        return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>() where T : Component
    {
        return gameObject.GetComponentsInChildren<T>();
    }
}

public class Transform : Component
{
    /// <summary>
    /// These are plain fields here. Setting forward stores the vector as given, where Unity turns
    /// the rotation and normalises it, and a parent's position does not move its children.
    /// </summary>
    public Vector3 position;
    public Vector3 forward = new Vector3(0, 0, 1);
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;

    internal bool IsChildOf(Transform ancestor)
    {
        return this == ancestor || (parent != null && parent.IsChildOf(ancestor));
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Behaviour : Component
{
    private bool _enabled = true;
    internal bool awake;
    internal bool started;

    public bool enabled
    {
        get { return _enabled; }
        set
        {
            if (_enabled == value)
                return;
            _enabled = value;
            if (awake && gameObject.activeInHierarchy)
                Host.Send(this, value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine)
    {
        Host.Routine coroutine = new Host.Routine { steps = routine };
        if (coroutine.Step())
            Host.Routines.Add(coroutine);
    }
}

public class GUITexture : Behaviour
{
    public Rect pixelInset;

    public bool HitTest(Vector2 screenPosition)
    {
        return pixelInset.Contains(screenPosition);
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

public static class Host
{
    internal static readonly List<Component> Components = new List<Component>();
    internal static readonly List<Routine> Routines = new List<Routine>();

    internal class Routine
    {
        public IEnumerator steps;
        public float wait;

        public bool Step()
        {
            if (!steps.MoveNext())
                return false;
            WaitForSeconds waitForSeconds = steps.Current as WaitForSeconds;
            wait = waitForSeconds != null ? waitForSeconds.seconds : 0;
            return true;
        }
    }

    // One frame: added behaviours get Awake and OnEnable, as at scene load; Start comes before
    // a behaviour's first Update; coroutines started in this frame wait for the next.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<Routine> waiting = Routines.ToList();
        List<MonoBehaviour> scripts = Components.OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour script in scripts.Where(s => !s.awake && s.gameObject.activeInHierarchy))
        {
            script.awake = true;
            Send(script, "Awake");
            if (script.enabled)
                Send(script, "OnEnable");
        }
        foreach (MonoBehaviour script in scripts.Where(s => Runs(s) && !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        foreach (MonoBehaviour script in scripts.Where(s => Runs(s) && s.started))
            Send(script, "Update");
        foreach (Routine routine in waiting.Where(Routines.Contains))
        {
            routine.wait -= deltaTime;
            if (routine.wait <= 0 && !routine.Step())
                Routines.Remove(routine);
        }
        Input.touches = new Touch[0];
    }

    private static bool Runs(Behaviour behaviour)
    {
        return !behaviour.destroyed && behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }

    internal static void Send(object target, string message)
    {
        MethodInfo method = target.GetType().GetMethod(message,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method != null)
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    internal static void Unload()
    {
        foreach (MonoBehaviour script in Components.OfType<MonoBehaviour>().Where(Runs).ToList())
            Send(script, "OnDisable");
        foreach (Component component in Components)
        {
            component.destroyed = true;
            component.gameObject.destroyed = true;
        }
        Components.Clear();
        Routines.Clear();
    }
}

public struct Vector2
{
    public float x, y;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

    public static float Angle(Vector3 from, Vector3 to)
    {
        double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
        return (float)(Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI);
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z).magnitude;
    }
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(Vector2 point)
    {
        return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
}

public static class Mathf
{
    public static float Abs(float f)
    {
        return Math.Abs(f);
    }

    public static float MoveTowards(float current, float target, float maxDelta)
    {
        return current < target ? Math.Min(current + maxDelta, target) : Math.Max(current - maxDelta, target);
    }
}

public static class Time
{
    public static float deltaTime;
}

public enum TouchPhase
{
    Began
}

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public static class Input
{
    public static Touch[] touches = new Touch[0];

    public static int touchCount { get { return touches.Length; } }

    public static Touch GetTouch(int index)
    {
        return touches[index];
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }

    public static void LogError(object message)
    {
        Console.WriteLine("Error: " + message);
    }
}

public enum RuntimePlatform
{
    LinuxPlayer, Android
}

public static class Application
{
    public static string absoluteURL = "";
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string openedURL;
    public static string loadedLevelName;

    /// <summary>
    /// Unity opens the address in a browser; this only logs it and keeps it in openedURL.
    /// </summary>
    public static void OpenURL(string url)
    {
        Debug.Log("OpenURL: " + url);
        openedURL = url;
    }

    /// <summary>
    /// No scene is built. Unity would load the named scene's objects, while this only unloads the
    /// current ones and records the name.
    /// </summary>
    public static void LoadLevel(string name)
    {
        Host.Unload();
        loadedLevelName = name;
    }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for the process, where Unity keeps PlayerPrefs on disk between
    /// runs.
    /// </summary>
    private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return Ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        Ints[key] = value;
    }

    public static void DeleteAll()
    {
        Ints.Clear();
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip)
    {
    }
}

public class UnityException : Exception
{
    public UnityException(string message) : base(message)
    {
    }
}

public class AndroidJavaObject : IDisposable
{
    /// <summary>
    /// Every constructor throws here, as if no Java VM existed; on an Android device Unity creates
    /// the Java object.
    /// </summary>
    public AndroidJavaObject(string className)
    {
        throw new UnityException("No Java VM to create " + className);
    }

    public T CallStatic<T>(string methodName)
    {
        throw new UnityException("No Java VM to call " + methodName);
    }

    public void Dispose()
    {
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className)
    {
    }
}
