// Stand-in for the Unity engine (UnityEngine), which cannot run outside Unity: the members that
// src/ calls, plus a frame loop (Engine) that the start and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object a, Object b) =>
        ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destruction takes effect at once here: the object leaves the scene and compares equal to
    /// null before the next line runs. Unity delays the actual destruction until after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            Engine.objects.Remove(go);
            go.components.ForEach(c => { c.destroyed = true; Engine.Call(c, "OnDestroy"); });
        }
        else if (obj is Component c)
            c.gameObject.components.Remove(c);
        obj.destroyed = true;
        Engine.Call(obj, "OnDestroy");
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool active = true;
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public GameObject gameObject => this;
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        Engine.Call(c, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the named method, private ones too, on every component, with the value where it takes one.
    public void SendMessage(string methodName, object value = null)
    {
        // A method that no component has is skipped silently here. Unity's default option for
        // SendMessage logs an error when no receiver exists.
        foreach (var c in components.ToArray())
            Engine.Call(c, methodName, value);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
    /// <summary>
    /// Any tag string is accepted here and at worst gives an empty array. Unity throws for a tag
    /// that is not defined.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
}

public class Transform : Component { public Vector3 position; }
public class Behaviour : Component { public bool enabled = true; }
public class Collider : Component { }
public class Collision { public Collider collider; }
public class SerializeField : Attribute { }

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
}

public class AudioSource : Behaviour
{
    public float volume = 1f;
    public bool isPlaying;

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this process. Unity saves PlayerPrefs to disk.
    /// </summary>
    static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
    public static void SetInt(string key, int value) => values[key] = value;
    public static IEnumerable<string> Keys => values.Keys;
    public static void DeleteAll() => values.Clear();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application
{
    public static event Action quitting;
    public static NetworkReachability internetReachability;
    public static void Quit() => quitting?.Invoke();
}

public static class Time
{
    /// <summary>
    /// Each frame advances time by a fixed 0.02 s here. Unity measures the real interval between
    /// frames.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float time;
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

/// <summary>The engine's part: the objects of the loaded scene and the frame loop.</summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new();

    // Back to a clean engine: no objects, no scene, empty PlayerPrefs, no ads or ad handlers.
    public static void Reset()
    {
        SceneManager.Reset();
        invokes.Clear();
        Time.time = 0;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerPrefs.DeleteAll();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
    }

    // Each frame: Start once before a behaviour's first Update, Update, the Invoke calls due, then a pending load.
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => !b.destroyed && b.enabled && b.gameObject.active))
                Call(b, "Update");
            foreach (var due in invokes.Where(v => v.time <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (!due.target.destroyed)
                    Call(due.target, due.method);
            }
            SceneManager.Apply();
        }
    }

    internal static void Call(object target, string method, object value = null)
    {
        var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
}
