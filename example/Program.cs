// The start: does the engine's part. It makes the scene, runs the frames and reads commands, one a
// line, from standard input (see README.md): wait, send, set, touch, land, show, pause, resume, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Run(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                if (!Command(words)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
            }
        }
    }

    /// <summary>Runs one command; false once the app quits.</summary>
    public static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "send": Send(Find(w[1]), w[2], w.Skip(3).Select(Arg).ToArray()); break;
            case "set":
                var c = Find(w[1]).GetComponents<Component>().First(x => x.GetType().GetField(w[2]) != null);
                var f = c.GetType().GetField(w[2]);
                f.SetValue(c, f.FieldType == typeof(bool) ? bool.Parse(w[3]) : Convert.ChangeType(w[3], f.FieldType, CultureInfo.InvariantCulture));
                break;
            case "touch": Contact(Find(w[1]), w[2], "OnTriggerEnter2D"); break;
            case "land": Contact(Find(w[1]), "Untagged", "OnCollisionEnter2D"); break;
            case "show": Show(Find(w[1]).transform, ""); break;
            case "pause": Engine.SendToAll("OnApplicationPause", true); break;
            case "resume": Engine.SendToAll("OnApplicationPause", false); break;
            case "quit": Engine.SendToAll("OnApplicationQuit"); return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return true;
    }

    static GameObject Find(string path) => GameObject.Find(path) ?? FindAny(path) ?? throw new ArgumentException("no object at " + path);

    // Inactive objects too, as a scene reference reaches them.
    static GameObject FindAny(string path)
    {
        var parts = path.Split('/', 2);
        var root = GameObject.Find(parts[0]);
        return root == null || parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
    }

    static object Arg(string s) =>
        int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i
        : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : (object)s;

    // One argument goes as SendMessage does; several go straight to the method, as a shop's button would.
    static void Send(GameObject target, string method, object[] args)
    {
        if (args.Length <= 1) { if (args.Length == 0) target.SendMessage(method); else target.SendMessage(method, args[0]); return; }
        foreach (var b in target.GetComponents<MonoBehaviour>())
        {
            var m = b.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
            if (m != null) { Console.WriteLine("-> " + m.Invoke(b, args)); return; }
        }
        Console.WriteLine("no method " + method + " takes " + args.Length + " arguments");
    }

    static void Contact(GameObject target, string tag, string message)
    {
        var other = new GameObject("Contact") { tag = tag };
        other.transform.position = target.transform.position;
        object arg = message == "OnCollisionEnter2D" ? new Collision2D(other) : other.AddComponent<BoxCollider2D>();
        foreach (var b in target.GetComponents<MonoBehaviour>())
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, new[] { arg });
        UnityEngine.Object.Destroy(other);
    }

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        var parts = g.GetComponents<Component>().Select(c => c switch
        {
            UISprite s => "sprite=" + s.spriteName,
            UILabel l => "text=" + l.text,
            _ => string.Join(" ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => c.GetType().Assembly != typeof(GameObject).Assembly && (f.FieldType == typeof(int) || f.FieldType == typeof(bool)))
                .Select(f => f.Name + "=" + f.GetValue(c)))
        }).Where(s => s.Length > 0);
        Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (off)") + " " + string.Join(" ", parts));
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
