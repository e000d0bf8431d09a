// Stand-in for the iTween animation library (a small replacement written from the game's calls, not
// iTween): a tween is a component on the object it moves, so it advances on game time only while
// the object is active. Easing is linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Value }

    Kind _kind;
    Hashtable _args;
    bool _by, _running, _forward = true;
    Vector3 _from, _to, _applied;
    float _fromValue, _toValue, _elapsed, _time;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

    /// <summary>Ends every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
    }

    /// <summary>A new move, scale or rotate tween replaces the one of the same kind; value tweens run side by side.</summary>
    static void Launch(GameObject target, Hashtable args, Kind kind, bool by)
    {
        if (kind != Kind.Value)
        {
            foreach (iTween old in target.GetComponents<iTween>()) if (old._kind == kind) old.End();
        }
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        tween._by = by;
        tween._time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
    }

    void End()
    {
        _running = false;
        enabled = false;
        Destroy(this);
    }

    bool Local => _args.ContainsKey("isLocal") && (bool)_args["isLocal"];

    Vector3 Current
    {
        get
        {
            switch (_kind)
            {
                case Kind.Move: return Local ? transform.localPosition : transform.position;
                case Kind.Scale: return transform.localScale;
                default: return Local ? transform.localEulerAngles : transform.eulerAngles;
            }
        }
    }

    /// <summary>Takes the start values when the tween first runs; MoveBy works in offsets from where the object is.</summary>
    void Start()
    {
        _running = true;
        _from = _by ? Vector3.zero : Current;
        _to = _args.ContainsKey("scale") ? (Vector3)_args["scale"] : _from;
        if (_args.ContainsKey("x")) _to.x = System.Convert.ToSingle(_args["x"]);
        if (_args.ContainsKey("y")) _to.y = System.Convert.ToSingle(_args["y"]);
        if (_args.ContainsKey("z")) _to.z = System.Convert.ToSingle(_args["z"]);
        if (_kind == Kind.Value)
        {
            _fromValue = System.Convert.ToSingle(_args["from"]);
            _toValue = System.Convert.ToSingle(_args["to"]);
        }
    }

    void Update()
    {
        if (!_running) return;
        _elapsed += Time.deltaTime;
        float t = _time <= 0 ? 1 : Mathf.Clamp01(_elapsed / _time);
        Apply(_forward ? t : 1 - t);
        if (t < 1) return;
        var loop = _args.ContainsKey("looptype") ? (LoopType)_args["looptype"] : LoopType.none;
        if (loop == LoopType.none) End();
        else
        {
            _elapsed = 0;
            if (loop == LoopType.pingPong) _forward = !_forward;
        }
        Callback("oncomplete", null);
    }

    void Apply(float t)
    {
        if (_kind == Kind.Value)
        {
            Callback("onupdate", Mathf.Lerp(_fromValue, _toValue, t));
            return;
        }
        Vector3 now = Current, value = Vector3.Lerp(_from, _to, t);
        if (_by)
        {
            // Moves by the change of the offset, so a position set meanwhile is kept.
            Vector3 offset = value;
            value = now + offset - _applied;
            _applied = offset;
        }
        else if (_kind == Kind.Rotate)
        {
            value = new Vector3(Mathf.LerpAngle(_from.x, _to.x, t), Mathf.LerpAngle(_from.y, _to.y, t), Mathf.LerpAngle(_from.z, _to.z, t));
        }
        if (_kind != Kind.Scale && !_by)
        {
            // Only the axes that the tween names change.
            if (!_args.ContainsKey("x")) value.x = now.x;
            if (!_args.ContainsKey("y")) value.y = now.y;
            if (!_args.ContainsKey("z")) value.z = now.z;
        }
        switch (_kind)
        {
            case Kind.Move:
                if (Local) transform.localPosition = value; else transform.position = value;
                break;
            case Kind.Scale:
                transform.localScale = value;
                break;
            default:
                if (Local) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value);
                break;
        }
    }

    void Callback(string key, object value)
    {
        if (!_args.ContainsKey(key)) return;
        object target = _args[key + "target"] ?? gameObject;
        ((GameObject)target).SendMessage((string)_args[key], value, SendMessageOptions.DontRequireReceiver);
    }
}
