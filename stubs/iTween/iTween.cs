// Stand-in for iTween: MoveTo, ValueTo (its onupdate called by SendMessage with each value) and
// RotateBy (z in whole turns, looping as the loop type says), run frame by frame on game time by
// a component on the target, as iTween does. Easing is linear. A new tween of the same kind on an
// object replaces the old one; Stop removes them all.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeInOutSine
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    string kind;
    float time = 1f;
    float elapsed;
    bool forward = true;
    LoopType loopType;
    Vector3 fromPosition;
    Vector3 toPosition;
    Quaternion fromRotation;
    float turn;
    float fromValue;
    float toValue;
    string onupdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    static object Arg(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
        {
            if (string.Equals(entry.Key.ToString(), key, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return null;
    }

    static iTween Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind == kind)
            {
                old.enabled = false;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // Only time and looptype are read from the hash; iTween also honours keys such as delay,
        // easetype and speed, which this stub ignores.
        object time = Arg(args, "time");
        tween.time = time == null ? 1f : Convert.ToSingle(time);
        object loop = Arg(args, "looptype");
        tween.loopType = loop == null ? LoopType.none : loop is LoopType ? (LoopType)loop : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
        return tween;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = Launch(target, "move", Hash("time", time));
        tween.fromPosition = target.transform.position;
        tween.toPosition = position;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "value", args);
        tween.fromValue = Convert.ToSingle(Arg(args, "from"));
        tween.toValue = Convert.ToSingle(Arg(args, "to"));
        tween.onupdate = (string)Arg(args, "onupdate");
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "rotate", args);
        tween.fromRotation = target.transform.localRotation;
        object z = Arg(args, "z");
        tween.turn = z == null ? 0f : Convert.ToSingle(z) * 360f;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp01(elapsed / time);
        Apply(forward ? p : 1f - p);
        if (elapsed < time)
        {
            return;
        }
        if (loopType == LoopType.none)
        {
            enabled = false;
            Destroy(this);
            return;
        }
        elapsed = 0f;
        if (loopType == LoopType.pingPong)
        {
            forward = !forward;
        }
    }

    void Apply(float p)
    {
        switch (kind)
        {
            case "move":
                transform.position = Vector3.Lerp(fromPosition, toPosition, p);
                break;
            case "value":
                gameObject.SendMessage(onupdate, Mathf.Lerp(fromValue, toValue, p));
                break;
            case "rotate":
                transform.localRotation = fromRotation * Quaternion.AngleAxis(turn * p, Vector3.forward);
                break;
        }
    }
}
