// Plain stand-in for the Unity engine: objects, components and the scene they live in.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only GameObjects can be destroyed here: a component fails the cast and throws, where Unity
    /// would remove just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Engine.time + t));
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> parts = new();
    public string name, tag;
    public int layer;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        parts.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
    public bool CompareTag(string t) => tag == t;
    public static GameObject Find(string n) => all.Find(g => g.name == n);
    public static GameObject FindGameObjectWithTag(string t) => all.Find(g => g.tag == t);
    public static GameObject[] FindGameObjectsWithTag(string t) => all.FindAll(g => g.tag == t).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
    public T[] GetComponentsInChildren<T>() where T : Component => gameObject.parts.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    public bool CompareTag(string t) => gameObject.CompareTag(t);
}

public class Transform : Component
{
    internal Transform parent;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public int childCount => children.Count;
    public Transform GetChild(int i) => children[i];

    public Vector3 position
    {
        // Ignores parent rotation and scale, which Unity's world position includes.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    /// <summary>
    /// Unlike Unity, the object keeps its local rather than its world position and stays in its old
    /// parent's children.
    /// </summary>
    public void SetParent(Transform p)
    {
        parent = p;
        p?.children.Add(this);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void Invoke(string m, float t) => InvokeRepeating(m, t, -1);
    public void InvokeRepeating(string m, float t, float rate) => Engine.calls.Add((this, m, Engine.time + t, rate));
    public void CancelInvoke(string m) => Engine.calls.RemoveAll(c => c.b == this && c.m == m);
}

public class Animator : Behaviour
{
    Dictionary<string, float> values = new();
    public void SetBool(string n, bool b) => values[n] = b ? 1 : 0;
    public bool GetBool(string n) => GetFloat(n) != 0;
    public void SetFloat(string n, float v) => values[n] = v;
    public float GetFloat(string n) => values.GetValueOrDefault(n);
    public void SetTrigger(string n) => SetBool(n, true);
}

public class LineRenderer : Component
{
    Vector3[] points = new Vector3[0];
    public void SetPosition(int i, Vector3 p) => points[i] = p;
    public Vector3 GetPosition(int i) => points[i];

    public int positionCount
    {
        get => points.Length;
        set => System.Array.Resize(ref points, value);
    }
}

public class SpriteRenderer : Behaviour
{
    public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
}

public class Camera : Behaviour
{
    public float orthographicSize;
}

public class SerializeField : System.Attribute
{
}
