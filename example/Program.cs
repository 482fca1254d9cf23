using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part. It builds each scene as it loads (Scenes), then reads command
/// lines from standard input, echoes each and runs it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) return;
            }
            catch (Exception e)
            {
                Host.Report(e.InnerException ?? e);
            }
        }
    }

    static bool Run(string[] a)
    {
        switch (a.FirstOrDefault())
        {
            case null: break;
            case "click": Click(Find(a[1]), a[2], a.ElementAtOrDefault(3)); break;
            case "set": Set(Find(a[1]), a[2], a[3]); break;
            case "wait": Scenes.Wait(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
            case "key": Host.Press(Enum.Parse<KeyCode>(a[1])); break;
            case "hit": Hit(Find(a[1]), Find(a[2])); break;
            case "show": Show(); break;
            case "quit": Host.Quit(); return false;
            default: Console.WriteLine("commands: click, set, wait, key, hit, show, quit"); break;
        }
        return true;
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static object Value(Type type, string text) =>
        type == typeof(GameObject) ? Find(text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    // A public method of a component, as a UI button or a scene event calls it.
    static void Click(GameObject g, string method, string arg)
    {
        foreach (var c in g.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            var result = m.Invoke(c, arg == null ? null : new[] { Value(m.GetParameters()[0].ParameterType, arg) });
            if (result is IEnumerator routine) c.StartCoroutine(routine);
            return;
        }
        throw new ArgumentException($"no method {method} on {g.name}");
    }

    // A public field, as the Inspector or outside code sets it.
    static void Set(GameObject g, string field, string value)
    {
        var c = g.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(field) != null) ?? throw new ArgumentException($"no field {field} on {g.name}");
        var f = c.GetType().GetField(field);
        f.SetValue(c, Value(f.FieldType, value));
    }

    // A and B touch: each gets the contact messages that it has, with the other.
    public static void Hit(GameObject a, GameObject b)
    {
        Touch(a, b);
        Touch(b, a);
    }

    static void Touch(GameObject g, GameObject other)
    {
        var c = other.GetComponent<Collider>();
        if (c) g.SendMessage("OnTriggerEnter", c);
        g.SendMessage("OnCollisionEnter", new Collision { collider = c, rigidbody = other.GetComponent<Rigidbody>(), gameObject = other });
        g.SendMessage("OnParticleCollision", other);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Host.objects.Where(g => g.activeInHierarchy))
            Console.WriteLine($"  {g.name}: {string.Join(", ", g.components)}");
        Console.WriteLine("  PlayerPrefs: " + string.Join(", ", PlayerPrefs.Values.OrderBy(p => p.Key).Select(p => p.Key + " " + p.Value)));
    }
}
