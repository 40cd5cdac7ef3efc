// A plain stand-in for the Unity engine, not the engine: only what the scripts and the start call.
// The host builds the scene, fills Time and Input, and sends the engine's messages.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static implicit operator bool(Object o) => o != null;

    // Copies the object with copies of its components; children are not copied.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    // Every object made, in order: the host clears it for a new scene and sends messages over it.
    public static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeSelf);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    // Calls the method of that name, private ones too, on each component that has it.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components.ToArray())
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Collider2D : Behaviour
{
}

public class Transform : Component
{
    readonly List<Transform> children = new List<Transform>();
    public Vector3 position;
    public Quaternion rotation;

    // The callers set it once, on an object that has no parent yet.
    public Transform parent
    {
        set
        {
            value.children.Add(this);
        }
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];
}

public class Camera : Behaviour
{
    // Set by the host.
    public static Camera main;
    public int pixelWidth, pixelHeight;
    public float orthographicSize;

    // Orthographic: the screen's height spans twice orthographicSize world units, centred on
    // the camera; z is the distance in front of it.
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        var unitsPerPixel = 2 * orthographicSize / pixelHeight;
        var centre = transform.position;
        return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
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

    public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion
{
}

public struct Color
{
    public float r, g, b, a;

    public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Color32
{
    public byte r, g, b, a;

    public Color32(byte r, byte g, byte b, byte a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
}

public static class Mathf
{
    public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
}

// Set by the host before each frame.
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
    public TouchPhase phase;
    public Vector2 position;
}

public static class Input
{
    // The touches of this frame, filled by the host.
    public static readonly List<Touch> touches = new List<Touch>();
    public static int touchCount => touches.Count;

    public static Touch GetTouch(int index) => touches[index];
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

// The renderer's stand-in: it draws nothing and logs what it would draw.
public static class Gizmos
{
    public static Color color;

    public static void DrawSphere(Vector3 center, float radius) => Debug.Log(string.Format("Gizmos.DrawSphere center {0} radius {1} color {2}", center, radius, color));
}

// Kept in memory for the run, not on disk.
public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static void SetInt(string key, int value) => ints[key] = value;

    public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
}
