// Stand-in for the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public enum KeyCode { LeftAlt = 308 }
public struct Vector3 { public static Vector3 zero; }
public struct Quaternion { public static Quaternion identity; }
public class Object { public string name; }
public class Sprite : Object { }
public class MonoBehaviour : Component { }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal void Call(string methodName, params object[] args) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component, IEnumerable
{
    public Transform parent;
    public IEnumerator GetEnumerator() => GameObject.all.Select(o => o.transform).Where(t => t.parent == this).GetEnumerator();
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    /// <summary>
    /// A new object's tag is null in this stub, unlike Unity, where it starts as "Untagged".
    /// </summary>
    public string tag;
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
    internal static List<Component> AllComponents() => all.SelectMany(o => o.components).ToList();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public static class Application
{
    private static readonly HashSet<Component> started = new HashSet<Component>();

    /// <summary>
    /// This stub calls OnApplicationQuit and then ends the process at once, whereas the Unity
    /// editor ignores Quit.
    /// </summary>
    public static void Quit()
    {
        GameObject.AllComponents().ForEach(c => c.Call("OnApplicationQuit"));
        Environment.Exit(0);
    }

    public static void RunFrame()
    {
        List<Component> components = GameObject.AllComponents();
        components.Where(started.Add).ToList().ForEach(c => c.Call("Start"));
        components.ForEach(c => c.Call("Update"));
        components.ForEach(c => c.Call("OnGUI"));
    }
}
