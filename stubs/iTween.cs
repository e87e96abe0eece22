// Stand-in for iTween: MoveTo and ValueTo tween linearly on the engine stand-in's frames and send
// their onupdate/oncomplete messages; Stop ends an object's tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeOutQuad, easeInQuad }

    Hashtable args;
    bool move;
    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        var p = target.transform.position;
        t.Setup(args, true, p, new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z)));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().Setup(args, false, new Vector3(Get(args, "from", 0), 0), new Vector3(Get(args, "to", 0), 0));
    }

    public static void Stop(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) Destroy(t);
    }

    static float Get(Hashtable args, string key, float value) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;

    void Setup(Hashtable args, bool move, Vector3 from, Vector3 to)
    {
        this.args = args;
        this.move = move;
        this.from = from;
        this.to = to;
        time = Get(args, "time", 1);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time <= 0 ? 1 : Mathf.Min(elapsed / time, 1f);
        // The value always moves linearly, whatever "easetype" says, unlike iTween, whose default
        // ease is easeOutExpo. Keys such as "delay", "position" and the message target keys are
        // also ignored here.
        var value = from + (to - from) * k;
        if (move) transform.position = value;
        else if (args["onupdate"] is string update) gameObject.SendMessage(update, value.x);
        if (k < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string complete) gameObject.SendMessage(complete);
    }
}
