// Plain stand-in for the Unity engine: the frame loop that the host calls, time, input, log and random numbers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static float time;
    internal static List<(MonoBehaviour b, string m, float at, float rate)> calls = new();
    internal static List<(GameObject o, float at)> doomed = new();
    static HashSet<(Collider2D a, Collider2D b, bool trigger)> contacts = new();

    public static void Frame(float deltaTime, params KeyCode[] held)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        Input.last = Input.keys;
        Input.keys = new HashSet<KeyCode>(held);
        foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        var cs = Colliders().ToList();
        // Unlike Unity, which needs a Rigidbody2D on at least one side, any two enabled colliders
        // whose boxes overlap or touch make a contact here.
        var now = (from i in Enumerable.Range(0, cs.Count) from j in Enumerable.Range(i + 1, cs.Count - i - 1) where cs[i].bounds.Intersects(cs[j].bounds) select (cs[i], cs[j], cs[i].isTrigger || cs[j].isTrigger)).ToHashSet();
        var gone = contacts.Except(now).ToList();
        var come = now.Except(contacts).ToList();
        contacts = now;
        gone.ForEach(p => Touch(p, "Exit2D"));
        come.ForEach(p => Touch(p, "Enter2D"));
        // Update also reaches behaviours whose enabled is false, which Unity skips.
        foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
        {
            Send(b, "Update");
        }
        calls.RemoveAll(c => !GameObject.all.Contains(c.b.gameObject));
        foreach (var c in calls.FindAll(c => c.at <= time))
        {
            if (calls.Remove(c))
            {
                if (c.rate >= 0)
                {
                    calls.Add((c.b, c.m, c.at + c.rate, c.rate));
                }
                Send(c.b, c.m);
            }
        }
        foreach (var d in doomed.FindAll(d => d.at <= time))
        {
            doomed.Remove(d);
            Drop(d.o.transform);
        }
    }

    internal static void Clear()
    {
        GameObject.all.Clear();
        calls.Clear();
        doomed.Clear();
        contacts.Clear();
    }

    internal static IEnumerable<Collider2D> Colliders() => GameObject.all.SelectMany(g => g.parts).OfType<Collider2D>().Where(c => c.enabled);

    static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();

    static void Send(MonoBehaviour b, string m, params object[] args) => b.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

    static void Touch((Collider2D a, Collider2D b, bool trigger) p, string when)
    {
        foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
        {
            foreach (MonoBehaviour b in self.gameObject.parts.OfType<MonoBehaviour>())
            {
                // Messages go only to scripts on the collider's own object. Unity also sends them
                // to the object that holds the attached Rigidbody2D.
                Send(b, (p.trigger ? "OnTrigger" : "OnCollision") + when, p.trigger ? other : new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    static void Drop(Transform t)
    {
        GameObject.all.Remove(t.gameObject);
        t.children.ForEach(Drop);
    }
}

public static class Time
{
    public static float deltaTime;
}

public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    internal static HashSet<KeyCode> keys = new(), last = new();
    public static bool anyKey => keys.Count > 0;
    public static bool anyKeyDown => keys.Any(GetKeyDown);
    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !last.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0, 1);
}

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
