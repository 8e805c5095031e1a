// Stand-in for the iTween animation library: a component added to the animated GameObject that
// moves, rotates, scales or colours it, or feeds a value to an "onupdate" method, over "time"
// seconds, then sends "oncomplete". Arguments come as in the library, a Hashtable of named values.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCubic, easeInOutQuint }

    enum Kind { Move, Rotate, Scale, Color, Value }

    Kind kind;
    Hashtable args;
    float time = 1f, elapsed;
    /// <summary>
    /// This is the ease used when none is given, whereas iTween's own default is easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.easeInOutCubic;
    object from, to;
    bool isLocal;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    public static void Stop()
    {
        foreach (iTween t in FindObjectsOfType<iTween>()) Destroy(t);
    }
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
    }

    /// <summary>
    /// Only time, easetype and islocal are read here, with the target keys and callbacks read
    /// later. Keys such as delay, speed and looptype are ignored, so a tween starts at once and
    /// runs one time.
    /// </summary>
    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
        // Only an EaseType value is read. iTween also accepts the ease's name as a string, which
        // this stub ignores.
        if (args["easetype"] is EaseType e) t.ease = e;
        t.isLocal = args["islocal"] is bool b && b;
    }

    object Current()
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move: return isLocal ? tr.localPosition : tr.position;
            case Kind.Rotate: return isLocal ? tr.localEulerAngles : tr.eulerAngles;
            case Kind.Scale: return tr.localScale;
            case Kind.Color: { Renderer r = GetComponent<Renderer>(); return r != null ? r.material.color : Color.white; }
            default: return args["from"];
        }
    }

    object Target(object start)
    {
        string key = kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : kind == Kind.Scale ? "scale" : kind == Kind.Color ? "color" : "to";
        object end = args[key];
        if (end is Transform tr) end = kind == Kind.Move ? tr.position : kind == Kind.Rotate ? tr.eulerAngles : tr.localScale;
        if (end == null && start is Vector3 v)
        {
            if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
            if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
            end = v;
        }
        return end ?? start;
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
            default: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
        }
    }

    static object Lerp(object a, object b, float t)
    {
        if (a is Vector3 va && b is Vector3 vb) return Vector3.LerpUnclamped(va, vb, t);
        if (a is Color ca && b is Color cb) return ca + (cb - ca) * t;
        if (a is Color32 c32a && b is Color32 c32b) return Lerp((Color)c32a, (Color)c32b, t);
        if (a is Color32 c32 && b is Color cc) return Lerp((Color)c32, cc, t);
        if (a is Color ca2 && b is Color32 cb32) return Lerp(ca2, (Color)cb32, t);
        if (a != null && b != null && a is IConvertible && b is IConvertible)
        {
            float fa = Convert.ToSingle(a), fb = Convert.ToSingle(b);
            return fa + (fb - fa) * t;
        }
        return t >= 1f ? b : a;
    }

    void Apply(object value)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move: if (isLocal) tr.localPosition = (Vector3)value; else tr.position = (Vector3)value; break;
            case Kind.Rotate: if (isLocal) tr.localEulerAngles = (Vector3)value; else tr.eulerAngles = (Vector3)value; break;
            case Kind.Scale: tr.localScale = (Vector3)value; break;
            case Kind.Color:
                foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.material.color = value is Color c ? c : (Color)(Color32)value;
                break;
        }
        // Every kind passes its current value to onupdate, so onupdateparams is never sent. In
        // iTween only ValueTo passes the value, and other tweens pass onupdateparams.
        Send("onupdate", value);
    }

    void Send(string key, object value)
    {
        if (!(args[key] is string method)) return;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        if (value == null && args.ContainsKey(key + "params")) value = args[key + "params"];
        receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if (from == null) { from = Current(); to = Target(from); }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        // "from" sets the start for a tween from a given value; the others start where the object is.
        Apply(Lerp(kind == Kind.Value ? args["from"] : from, to, Ease(ease, t)));
        if (t < 1f) return;
        Send("oncomplete", null);
        Destroy(this);
    }
}
